/*
 * Data record for a country with its name, codes, a feet-measurement setting, timestamps and a
 * Deleted flag; the NotMapped attribute keeps ChangeState on the object only, out of mapping.
 */
#region Using Directives

using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

#endregion


namespace DRANEREL.Organization.Entity
{		
	public class Country : IEntityState
	{
		#region Primitive Properties

		public virtual Guid CountryID
		{
			get;
			set;
		}

		public virtual string Name
		{
			get;
			set;
		}

		public virtual bool IsMeasuredInFeet
		{
			get;
			set;
		}

		public virtual string ISOAlphaCode
		{
			get;
			set;
		}

		/// <summary>
		/// Held as a string, so a code with leading zeros such as 004 keeps them.
		/// </summary>
		public virtual string ISONumberCode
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
