/*
 * Link record joining an Operator to a Contact by two non-nullable Guid ids, with navigation
 * properties for both objects. Its own OperatorContactID is a separate id, so this class does not
 * stop one operator and contact pair from repeating across records.
 */
#region Using Directives

using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

#endregion


namespace DRANEREL.Organization.Entity
{		
	public class OperatorContact : IEntityState
	{
		#region Primitive Properties

		public virtual Guid OperatorContactID
		{
			get;
			set;
		}

		public virtual Guid OperatorID
		{
			get;
			set;
		}
		
		public virtual Guid ContactID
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

		#region Navigation Properties

		public virtual Operator Operator
		{
			get;
			set;
		}

		public virtual Contact Contact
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
