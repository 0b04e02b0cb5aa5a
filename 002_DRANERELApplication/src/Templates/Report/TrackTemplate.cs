using System;
using System.Collections.Generic;

namespace DRANEREL.Application.Templates.Report
{
    /// <summary>
    /// Templates for serializing report settings into an xml file.
    /// </summary>
    public class TrackTemplate
    {
        public Guid TrackDefID { get; set; }
        public bool IsVertical { get; set; }
        public float? YOrigin { get; set; }
        public short PositionOnReport { get; set; }
        public short SpacePropotion { get; set; }
        public bool ShowLegend { get; set; }
        public float? XOrigin { get; set; }
        public bool IncludeFormations { get; set; }
        public bool IncludeOffsets { get; set; }
        /// <summary>
        /// Null when the track has no formation label.
        /// </summary>
        public double? FormationLabelYValue { get; set; }// It can be Default (if there is not values for the FormationLabel)
        public int? FormationLabelBorder { get; set; }// It can be Default (if there is not values for the FormationLabel)
        public int? FormationLabelOrientation { get; set; }// It can be Default (if there is not values for the FormationLabel)
        /// <summary>
        /// Null when no offset graph matches the well's primary offset.
        /// </summary>
        public int? PrimaryOffsetColor { get; set; }
        /// <summary>
        /// Null when the track has no non-primary offset graphs.
        /// </summary>
        public int? NonPrimaryOffsetColor { get; set; }
        /// <summary>
        /// Holds graphs that are neither formation nor offset graphs.
        /// </summary>
        public IList<GraphTemplate> GraphTemplates;
    }
}
