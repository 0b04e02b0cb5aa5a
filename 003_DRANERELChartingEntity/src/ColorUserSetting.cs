/*
 * Groups color segments for one report and lateral, optionally narrowed to a track and a graph,
 * with audit dates, a soft-delete flag and an unpersisted ChangeState.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{
    public class ColorUserSetting : IEntityState, ICloneable
    {
        #region Entity Properties

        public virtual Guid ColorUserSettingID { get; set; }

        public virtual Guid ReportID { get; set; }
        
        public virtual Report Report { get; set; }

        public virtual Guid LateralID { get; set; }
        
        public virtual Lateral Lateral { get; set; }
        
        /// <summary>
        /// TrackID and GraphID are nullable, so a setting can exist with no track or graph
        /// attached, while ReportID and LateralID always hold a value.
        /// </summary>
        public virtual Guid? TrackID { get; set; }
        
        public virtual Track Track { get; set; }
        
        public virtual Guid? GraphID { get; set; }
        
        public virtual Graph Graph { get; set; }
        
        public virtual DateTime CreateDate { get; set; }
        
        public virtual DateTime UpdateDate { get; set; }
        
        public virtual bool Deleted { get; set; }
        
        public virtual ICollection<ColorDynamicSegment> ColorDynamicSegments { get; set; }
        
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion

        /// <summary>
        /// The shallow copy shares the ColorDynamicSegments collection instance, so adding a
        /// segment through the copy also changes the original's collection.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
