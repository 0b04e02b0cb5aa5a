using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{

    /// <summary>
    /// Lookup row for a horizontal axis type.
    /// </summary>
    public class XAxis : IEntityState
    {
        /// <summary>
        /// Well-known axis row IDs that code compares against; each must match the stored XAxisID.
        /// </summary>
        public static Guid XAxisMeasureDepthID = Guid.Parse("B31FD646-E572-4515-80E9-1E65C9981CD6");
        public static Guid XAxisTspID = Guid.Parse("3900CC34-7FC9-418C-95F5-B086E5A2397E");
        public static Guid XAxisVerticalSectionID = Guid.Parse("62ECF086-82AA-452E-A99C-E940BEF271D1");

        /// <summary>
        /// primary key
        /// </summary>
        public virtual System.Guid XAxisID { get; set; }
        public virtual string Name { get; set; }
        /// <summary>
        /// date and time of row creation
        /// </summary>
        public virtual DateTime CreateDate { get; set; }
        /// <summary>
        /// date and time of last row update
        /// </summary>
        public virtual DateTime UpdateDate { get; set; }
        /// <summary>
        /// flag to mark row as deleted.
        /// </summary>
        public virtual bool Deleted { get; set; }
        /// <summary>
        /// optional: a property to indicate what state object is in
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }

        /// <summary>
        /// Returns the name to display without any appended parenthetical
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Without a name the result is -1, so the name is returned unchanged. For "Depth
                // (ft)" the index is 5 and the result is "Depth ", which keeps the trailing space.
                int index = Name?.IndexOf(" (", StringComparison.CurrentCulture) ?? -1;
                // Substring stops just after the space that comes before the parenthesis.
                return index >= 0 ? Name.Substring(0, index + 1) : Name;
            }
        }
    }
}
