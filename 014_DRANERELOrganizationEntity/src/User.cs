/*
 * Data record for a user in a company, with two computed display names built from FirstName and
 * LastName that are not mapped to storage.
 */
#region Using Directives

using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

#endregion


namespace DRANEREL.Organization.Entity
{
	[Serializable]
	public class User : IEntityState
	{
		#region Primitive Properties

		public virtual Guid UserID
		{
			get;
			set;
		}

		public virtual Guid CompanyID
		{
			get;
			set;
		}

		public virtual string FirstName
		{
			get;
			set;
		}

		public virtual string LastName
		{
			get;
			set;
		}

		public virtual string EmailAddress
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable int, so null is a state distinct from zero.
		/// </summary>
		public virtual int? UserStateFlag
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

		public virtual Company Company
		{
			get;
			set;
		}

		#endregion

		[NotMapped]
		public ChangeState ChangeState
		{
			get;
			set;
		}

		[NotMapped]
		public string FullName
		{
			// Yields last name, comma, first name: LastName "Y" and FirstName "X" give "Y, X"; a
			// null part formats as empty, giving ", X".
			get { return string.Format("{0}, {1}", LastName, FirstName); }
		}

		[NotMapped]
		public string FullNameFirst
		{
			get { return string.Format("{0} {1}", FirstName, LastName); }
		}
	}
}
