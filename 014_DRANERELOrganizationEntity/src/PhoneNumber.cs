/*
 * Data record for one phone number with number, extension and type, optionally tied to a Contact
 * through ContactID and the Contact navigation property.
 */
#region Using Directives

using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

#endregion


namespace DRANEREL.Organization.Entity
{		
	[Serializable]
	public class PhoneNumber : IEntityState
	{
		#region Primitive Properties

		public virtual Guid PhoneNumberID
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a number may belong to no contact.
		/// </summary>
		public virtual Guid? ContactID
		{
			get;
			set;
		}

		public virtual string Number
		{
			get;
			set;
		}

		public virtual string Extension
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as the Int16-backed enum; its named values run from 1 to 7, so a default 0
		/// matches none of them.
		/// </summary>
		public virtual Organization.Entity.PhoneNumberType PhoneNumberType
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
