using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Location data that can be shared by several wells and offsets through the Wells and Offsets
    /// navigations.
    /// </summary>
    public class WellLocation : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique WellLocationID
        /// </summary>
        public virtual Guid WellLocationID { get; set; }

        /// <summary>
        /// Country of the offset
        /// </summary>
        public virtual string Country { get; set; }

        /// <summary>
        /// State or province of the offset
        /// </summary>
        public virtual string State { get; set; }

        /// <summary>
        /// County of the offset
        /// </summary>
        public virtual string County { get; set; }

        /// <summary>
        /// Local field of the offset, if applicable
        /// </summary>
        public virtual string Field { get; set; }

        /// <summary>
        /// Township corresponding to the offset
        /// </summary>
        public virtual string Township { get; set; }

        /// <summary>
        /// Latitude corresponding to the offset
        /// </summary>
        public virtual double? Latitude { get; set; }

        /// <summary>
        /// Longitude corresponding to the offset
        /// </summary>
        public virtual double? Longitude { get; set; }

        /// <summary>
        /// Uses Feet
        /// </summary>
        public virtual bool UsesFeet { get; set; }

        /// <summary>
        /// Section corresponding to the offset
        /// </summary>
        public virtual string Section { get; set; }

        /// <summary>
        /// Range corresponding to the offset
        /// </summary>
        public virtual string Range { get; set; }

        /// <summary>
        /// Depth of the kelly bushing above sea level
        /// </summary>
        public virtual double? KBHeight { get; set; }

        /// <summary>
        /// Surface Northing
        /// </summary>
        public virtual double? SurfaceNorthing { get; set; }

        /// <summary>
        /// Surface Easting
        /// </summary>
        public virtual double? SurfaceEasting { get; set; }

        /// <summary>
        /// Navigation: Well Offsets near the Well Location
        /// </summary>
        public virtual ICollection<Offset> Offsets { get; set; }

        /// <summary>
        /// Navigation: Wells near the Well Location
        /// </summary>
        public virtual ICollection<Well> Wells { get; set; }

        /// <summary>
        /// Record created date.
        /// </summary>
        public virtual DateTime CreateDate { get; set; }

        /// <summary>
        /// Record update date.
        /// </summary>
        public virtual DateTime UpdateDate { get; set; }

        /// <summary>
        /// Deleted
        /// </summary>
        public virtual bool Deleted { get; set; }

        #region Property Not Mapped - Not in Database

        /// <summary>
        /// The change state of the entity. Can be Added, Edited, Deleted, or Unchanged.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }

        #endregion

        #region ICloneable Methods

        /// <summary>
        /// Clone the WellLocation entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone keeps the same WellLocationID and shares the Offsets and
            // Wells collections with the source.
            return MemberwiseClone();
        }

        #endregion
    }
}
