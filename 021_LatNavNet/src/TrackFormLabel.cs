using System;

using DRANEREL.Application.Reports;

namespace LatNavNet {
    /// <summary>
    /// Store a clone of a label for this DPR in memory. The upshot is that a new label created in this form will not be stored in the DB yet
    /// so the plot itself won't appear to have a label. Keeping the label in memory maintains this illusion.
    /// </summary>
    internal class TrackFormLabel {
        /// <summary>
        /// Only this track ID ties the in-memory copy to its track; no database key is kept.
        /// </summary>
        public Guid TrackID { get; set; }
        public LabelLocation Location { get; set; }
        public LabelAppearance Appearance { get; set; }
        /// <summary>
        /// Left unset, this stays 0 rather than being marked missing.
        /// </summary>
        public double YValue { get; set; }
    }
}
