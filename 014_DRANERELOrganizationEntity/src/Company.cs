/*
 * Data record for a company: identity, name, address, phone, a few settings, create and update
 * timestamps and a Deleted flag, with a reference to a primary Contact. All members are plain
 * auto-properties with no checks, so every value is whatever the caller last set.
 */
#region Using Directives

using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

#endregion


namespace DRANEREL.Organization.Entity
{		
	[Serializable]
	public class Company : IEntityState
	{
		#region Primitive Properties

		public virtual Guid CompanyID
		{
			get;
			set;
		}

		public virtual string Name
		{
			get;
			set;
		}

		public virtual string Address1
		{
			get;
			set;
		}

		public virtual string Address2
		{
			get;
			set;
		}

		public virtual string City
		{
			get;
			set;
		}

		public virtual string StateProv
		{
			get;
			set;
		}

		public virtual string Country
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a company can exist with no primary contact id; PrimaryContact below can
		/// hold the Contact object itself.
		/// </summary>
		public virtual Guid? PrimaryContactID
		{
			get;
			set;
		}

		public virtual string PhoneNumber
		{
			get;
			set;
		}

		public virtual bool ManageWellFeet
		{
			get;
			set;
		}

		public virtual int Feet
		{
			get;
			set;
		}

		public virtual bool? RealTimeDataMonitoring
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

		public virtual Contact PrimaryContact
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
