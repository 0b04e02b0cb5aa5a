using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{

    /// <summary>
    /// Object to hold track information
    /// </summary>
    public class Track : IEntityState, ICloneable
    {
        /// <summary>
        /// primary key
        /// </summary>
        public virtual System.Guid TrackID { get; set; }
        /// <summary>
        /// foreign key
        /// </summary>
        public virtual System.Guid ReportID { get; set; }
        /// <summary>
        /// navigation property (child of)
        /// </summary>
        public virtual Report Report { get; set; }
        /// <summary>
        /// Foreign key.
        /// </summary>
        public virtual Guid TrackDefinitionID { get; set; }
        /// <summary>
        /// Navigation property to parent
        /// </summary>
        public virtual TrackDefinition TrackDefinition { get; set; }

        /// <summary>
        /// Foreign key to Lateral table lead such that only 1 Lateral
        /// can contribute series
        /// </summary>
        public virtual Guid LateralID { get; set; }
        /// <summary>
        /// Navigation property to parent
        /// </summary>
        public virtual Lateral Lateral { get; set; }
        /// <summary>
        /// Display name of the track on the report.
        /// </summary>
        public virtual string Name { get; set; }
        /// <summary>
        /// 1-5 with being on the left
        /// </summary>
        public virtual short PositionOnReport { get; set; }
        /// <summary>
        /// Optional y-axis range and tick spacing; null values are left for other code to supply.
        /// </summary>
        public virtual float? YScaleLow { get; set; }
        public virtual float? YScaleHigh { get; set; }
        public virtual float? YOrigin { get; set; }
        public virtual float? YScaleMajor { get; set; }
        public virtual float? YScaleMinor { get; set; }
        public virtual bool YInverted { get; set; }

        /// <summary>
        /// Optional x-axis range and tick spacing; null values are left for other code to supply.
        /// </summary>
        public virtual float? XScaleLow { get; set; }
        public virtual float? XScaleHigh { get; set; }
        public virtual float? XOrigin { get; set; }
        public virtual float? XScaleMinor { get; set; }
        public virtual float? XScaleMajor { get; set; }
        public virtual bool XInverted { get; set; }

        /// <summary>
        /// Colour stored as an integer, nullable when the track has no explicit background.
        /// </summary>
        public virtual int? BackgroundColor { get; set; }
        public virtual string Header { get; set; }
        /// <summary>
        /// foreign key
        /// </summary>
        public virtual Guid? YAxisID { get; set; }
        /// <summary>
        /// navigation property (child of)
        /// </summary>
        public virtual YAxis YAxis { get; set; }
        /// <summary>
        /// foreign key
        /// </summary>
        public virtual Guid? VerticalXAxisID { get; set; }
        /// <summary>
        /// navigation property (child of)
        /// </summary>
        public virtual YAxis VerticalXAxis { get; set; }
        /// <summary>
        /// Relative share of report width given to this track compared with the other tracks.
        /// </summary>
        public virtual short SpaceProportion { get; set; }

        public virtual bool ShowLegend { get; set; }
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
        /// navigation property (parent of)
        /// </summary>
        public virtual ICollection<Graph> Graphs { get; set; }
        /// <summary>
        /// navigation property (parent of)
        /// </summary>
        public virtual ICollection<GraphLabel> GraphLabels { get; set; }

        /// <summary>
        /// optional: a property to indicate what state object is in
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }

        /// <summary>
        /// Returns whether this track has a TVD YAxis, taking the YAxisID or falling back to the vertical x axis one
        /// </summary>
        public bool IsTVD => EffectiveYAxisID == YAxis.YAxisTrueVerticalDepthID;

        /// <summary>
        /// Returns a clone of the track
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field shallowly, so the clone keeps the same TrackID,
            // Report, Lateral and the same Graphs and GraphLabels collections; callers that need
            // an independent copy must replace those themselves.
            return MemberwiseClone();
        }
        /// <summary>
        /// Makes sure vertical tracks have the right y axis
        /// </summary>
        [NotMapped]
        public Guid EffectiveYAxisID => YAxisID ?? VerticalXAxisID ?? Guid.Empty;

        /// <summary>
        /// Returns whether this is a vertical track
        /// </summary>
        [NotMapped]
        public bool IsVertical => VerticalXAxisID.HasValue;

        /// <summary>
        /// Returns the xaxis for this track, taken from the report
        /// </summary>
        [NotMapped]
        public Guid EffectiveXAxisID => IsVertical ? Report?.VerticalYAxisID ?? Guid.Empty : Report?.XAxisID ?? Guid.Empty;

        /// <summary>
        /// Retrieves the actual x axis ID to use for this track
        /// </summary>
        public Guid ActualXAxisID => (IsVertical ? VerticalXAxisID : Report?.XAxisID) ?? Guid.Empty;

        /// <summary>
        /// Retrieves the actual y axis ID to use for this track
        /// </summary>
        public Guid ActualYAxisID => (IsVertical ? Report?.VerticalYAxisID : YAxisID) ?? Guid.Empty;
    }
}
