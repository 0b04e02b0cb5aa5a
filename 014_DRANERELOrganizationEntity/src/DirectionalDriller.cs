/*
 * Data record for a directional driller: id, name, an optional survey template id, timestamps and
 * a Deleted flag, plus a ChangeState that is excluded from mapping.
 */
#region Using Directives

using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

#endregion


namespace DRANEREL.Organization.Entity
{		
	public class DirectionalDriller : IEntityState
	{
		#region Primitive Properties

		public virtual Guid DirectionalDrillerID
		{
			get;
			set;
		}

		public virtual string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a driller may have no survey template id.
		/// </summary>
		public virtual Guid? SurveyTemplateId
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
