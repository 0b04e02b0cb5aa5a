/*
 * Link record joining a DirectionalDriller to a Contact through their two ids, with navigation
 * properties for both objects. It carries its own separate id, so nothing in this class stops the
 * same driller and contact pair from appearing in more than one record.
 */
#region Using Directives

using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

#endregion


namespace DRANEREL.Organization.Entity
{		
	public class DirectionalDrillerContact : IEntityState
	{
		#region Primitive Properties

		public virtual Guid DirectionalDrillerContactID
		{
			get;
			set;
		}

		public virtual Guid DirectionalDrillerID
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

		public virtual DirectionalDriller DirectionalDriller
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
