using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{

    /// <summary>
    /// Template that supplies a track's title, its axes and the initial scale and colour values.
    /// </summary>
    public class TrackDefinition : IEntityState
    {
        /// <summary>
        /// Fixed definition IDs grouped by kind so that code can test a definition against the
        /// whole group; they must match rows already in the table.
        /// </summary>
        public static readonly Guid[] GammaTrackDefIds =
        {
            Guid.Parse("12dda6f1-633d-4b64-9797-8b8b32f47b75"),
            Guid.Parse("19f7da4e-e8ac-4ec1-8830-ac237210277a"),
            Guid.Parse("64b9fc83-2ac8-49e0-a682-f74df80a981b")
        };
        /// <summary>
        /// Definition IDs that are treated as wellbore formation tracks.
        /// </summary>
        public static readonly Guid[] WellboreFormationIds =
        {
            Guid.Parse("9d47723b-080d-46c2-94d9-743a30cf88d0"),
            Guid.Parse("329413ff-1f15-4363-ab83-ff991cc96f58")
        };
        /// <summary>
        /// Definition IDs that are treated as dip tracks.
        /// </summary>
        public static readonly Guid[] DipTrackDefIds =
        {
            Guid.Parse("f597d331-75c8-4f7f-afc0-672a203c0a63"),
            Guid.Parse("3b540bd7-108b-4683-a470-ecaff1e91507")
        };

        /// <summary>
        /// primary key
        /// </summary>
        public virtual System.Guid TrackDefinitionID { get; set; }
        /// <summary>
        /// Default title for tracks created from this definition.
        /// </summary>
        public virtual string TrackTitle { get; set; }
        /// <summary>
        /// foreign key
        /// </summary>
        public virtual Guid XAxisID { get; set; }
        /// <summary>
        /// navigation property (child of)
        /// </summary>
        public virtual XAxis XAxis { get; set; }
        /// <summary>
        /// foreign key
        /// </summary>
        public virtual Guid YAxisID { get; set; }
        /// <summary>
        /// navigation property (child of)
        /// </summary>
        public virtual YAxis YAxis { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays separate from false.
        /// </summary>
        public virtual bool? RequiredFlag { get; set; }
        /// <summary>
        /// Starting y-axis range, ticks and background that are given to a new track built from
        /// this definition.
        /// </summary>
        public virtual float? InitialYAxisLow { get; set; }
        public virtual float? InitialYAxisHigh { get; set; }
        public virtual float? InitialYAxisMajor { get; set; }
        public virtual float? InitialYAxisMinor { get; set; }
        public virtual int? InitialBackgroundColor { get; set; }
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
    }
}
