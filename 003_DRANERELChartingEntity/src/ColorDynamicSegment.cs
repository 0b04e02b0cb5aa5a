/*
 * Holds one colored span of a color user setting: a line color between a start and an end measure
 * depth, an index, audit dates and a soft-delete flag.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{
    public class ColorDynamicSegment : IEntityState, ICloneable
    {
        #region Entity Properties

        public virtual Guid ColorDynamicSegmentID { get; set; }
        
        public virtual Guid ColorUserSettingID { get; set; }
        
        public virtual ColorUserSetting ColorUserSetting { get; set; }
        
        public virtual int LineColor { get; set; }
        
        public virtual double StartMeasureDepth { get; set; }
        
        public virtual double EndMeasureDepth { get; set; }

        public virtual int IndexUsed { get; set; }

        public virtual DateTime CreateDate { get; set; }
        
        public virtual DateTime UpdateDate { get; set; }
        
        public virtual bool Deleted { get; set; }
        
        /// <summary>
        /// NotMapped keeps ChangeState out of the persisted columns, so it exists only on the
        /// object in memory.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion

        /// <summary>
        /// The clone is shallow: the copy points at the same ColorUserSetting object as the
        /// original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
