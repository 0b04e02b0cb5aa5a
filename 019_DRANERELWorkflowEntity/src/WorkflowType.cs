/*
 * Defines a category that workflows can reference through Workflow.WorkflowTypeID, with name,
 * description and object type text.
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
	public class WorkflowType : IEntityState
	{
		public virtual Guid WorkflowTypeID { get; set; }
		public virtual string Name { get; set; }
		public virtual string Description { get; set; }
		public virtual string ObjectType { get; set; }
		public virtual DateTime CreateDate { get; set; }
		public virtual DateTime UpdateDate { get; set; }
		public virtual bool Deleted { get; set; }
		/// <summary>
		/// NotMapped keeps ChangeState out of the stored columns, so its value lives only on the
		/// in-memory object.
		/// </summary>
		[NotMapped]
		public virtual ChangeState ChangeState { get; set; }
	}
}
