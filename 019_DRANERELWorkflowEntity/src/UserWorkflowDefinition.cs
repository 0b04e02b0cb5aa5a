/*
 * Holds one workflow step as a stored record. It links to its parent workflow through the
 * WorkflowID key and the Workflow reference, and carries the step's display data and bookkeeping
 * dates.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Workflow.Entity
{
	using System;
	using System.ComponentModel.DataAnnotations.Schema;
	using DRANEREL.Infrastructure.Entity;

	[Serializable]
	public class UserWorkflowDefinition : IEntityState
	{
		public virtual Guid? UserWorkflowDefinitionID { get; set; }
		public virtual Guid WorkflowID { get; set; }
		/// <summary>
		/// Navigation to the owning workflow; its key is kept separately in the non-nullable
		/// WorkflowID, so every step row carries a workflow key.
		/// </summary>
		public virtual Workflow Workflow { get; set; }
		public virtual int? UserWorkflowStep { get; set; }
		public virtual string UserWorkflowStepLink { get; set; }
		public virtual string UserWorkflowStepDescription { get; set; }
		public virtual string UserWorkflowStepIcon { get; set; }
		public virtual int? ParentStep { get; set; }
		public virtual bool? IsExternalLink { get; set; }
		public virtual bool? IsVisible { get; set; }
		public virtual DateTime CreateDate { get; set; }
		public virtual DateTime UpdateDate { get; set; }
		public virtual bool Deleted { get; set; }
		[NotMapped]
		public virtual ChangeState ChangeState { get; set; }
	}
}
