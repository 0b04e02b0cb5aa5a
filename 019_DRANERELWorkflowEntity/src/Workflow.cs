/*
 * Describes a workflow as a stored record: its name, entry and exit URLs, role data, an optional
 * type and the collection of its step definitions, plus bookkeeping dates and a deleted flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Workflow.Entity
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations.Schema;
	using DRANEREL.Infrastructure.Entity;

	[Serializable]
	public class Workflow : IEntityState
	{
		public virtual Guid WorkflowID { get; set; }
		public virtual string WorkflowName { get; set; }
		public virtual string WorkflowStartingUrl { get; set; }
		public virtual string WorkflowStepImage { get; set; }
		public virtual string WorkflowRole { get; set; }
		public virtual bool? IsVisible { get; set; }
		/// <summary>
		/// Nullable key paired with the WorkflowType navigation below, so a workflow may exist
		/// without a type.
		/// </summary>
		public virtual Guid? WorkflowTypeID { get; set; }
		public virtual WorkflowType WorkflowType { get; set; }
		public virtual string WorkflowEndingUrl { get; set; }
		public virtual string NotifyUsersInRoles { get; set; }
		public virtual Guid? StartsWorkflowID { get; set; }
		/// <summary>
		/// Inverse side of UserWorkflowDefinition.Workflow; it is not initialized here, so it is
		/// null on a new instance until assigned.
		/// </summary>
		public virtual ICollection<UserWorkflowDefinition> UserWorkflowDefinitions { get; set; }
		public virtual DateTime CreateDate { get; set; }
		public virtual DateTime UpdateDate { get; set; }
		public virtual bool Deleted { get; set; }
		[NotMapped]
		public virtual ChangeState ChangeState { get; set; }
	}
}
