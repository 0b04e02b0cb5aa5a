/*
 * Data record for an operator holding only an id, a name, create and update timestamps and a
 * Deleted flag, plus ChangeState, which the NotMapped attribute keeps out of database mapping.
 */
#region Using Directives

using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

#endregion


namespace DRANEREL.Organization.Entity
{		
	public class Operator : IEntityState
	{
		#region Primitive Properties

		public virtual Guid OperatorID
		{
			get;
			set;
		}

		public virtual string Name
		{
			get;
			set;
		}

		public virtual DateTime CreateDate
		{
			get;
			set;
		}

		public virtual DateTime UpdateDate
		{
			get;
			set;
		}

		public virtual bool Deleted
		{
			get;
			set;
		}
	
		#endregion

		#region IEntityState Membership

		[NotMapped]
		public virtual ChangeState ChangeState
		{
			get;
			set;
		}

		#endregion
	}
}
