/*
 * Describes one report for a well and lateral: name, header and trailer text, frequency,
 * horizontal and vertical axes, layout proportion, ordering, a scheme override, and its tracks and
 * color settings. Computed flags read the axis IDs to tell which axis the report uses and whether
 * it has horizontal or vertical tracks.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{
    public class Report : IEntityState, ICloneable
    {
        #region Entity Properties
        
        public virtual Guid ReportID { get; set; }

        public virtual Guid LateralID { get; set; }
        public virtual Lateral Lateral { get; set; }

        public virtual Guid WellID { get; set; }
        public virtual Well.Entity.Well Well { get; set; }
        
        public virtual string Name { get; set; }
        public virtual string Header { get; set; }
        public virtual string Trailer { get; set; }

        public virtual string ReportFrequency { get; set; }

        public virtual Guid? XAxisID { get; set; }
        public virtual XAxis XAxis { get; set; }

        public virtual Guid? VerticalYAxisID { get; set; }
        /// <summary>
        /// VerticalYAxis is typed as XAxis, so the vertical axis refers to an XAxis record just as
        /// the horizontal axis does.
        /// </summary>
        public virtual XAxis VerticalYAxis { get; set; }
        
        public virtual bool IsVerticalLeft{ get; set; }

        public virtual short HorizontalProportion { get; set; }

        public virtual bool IsDefaultOpen { get; set; }
        public virtual short ReportOrder { get; set; }

        public virtual string SchemeOverride { get; set; }
        
        public virtual ICollection<Track> Tracks { get; set; }

        public virtual ICollection<ColorUserSetting> ColorUserSettings { get; set; }

        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion

        public bool IsMeasureDepth
        {
            get { return XAxisID == XAxis.XAxisMeasureDepthID; }
        }

        public bool IsVerticalSection
        {
            get { return XAxisID == XAxis.XAxisVerticalSectionID; }
        }

        /// <summary>
        /// Track presence comes from the axis IDs alone: with both IDs set a report has both kinds,
        /// and with neither it has none, whatever the Tracks collection holds.
        /// </summary>
        public bool HasVerticalTracks
        {
            get 
            {
                return VerticalYAxisID.HasValue;
            }
        }
        public bool HasHorizontalTracks
        {
            get
            {
                return XAxisID.HasValue;
            }
        }
        /// <summary>
        /// The shallow copy shares the Tracks and ColorUserSettings collections with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
