using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{

    /// <summary>
    /// Lookup row for a vertical axis type. Vertical tracks also use it for their horizontal axis
    /// through Track.VerticalXAxis.
    /// </summary>
    public class YAxis : IEntityState
    {
        /// <summary>
        /// Well-known axis row IDs that code compares against. Track.IsTVD depends on
        /// YAxisTrueVerticalDepthID matching the stored row.
        /// </summary>
        public static Guid YAxisMeasureDepthID = Guid.Parse("4b7902c1-d1ef-444c-bee2-cdc07052906c");
        public static Guid YAxisTrueVerticalDepthID = Guid.Parse("95d60989-7766-4cd1-99f8-a738ae5c5e0b");
        public static Guid YAxisDipID = Guid.Parse("85f24491-dc24-48f2-844f-ffc8048f2441");
        public static Guid YAxisGammaID = Guid.Parse("5e850799-e1c9-451c-a43c-c9094989370d");

        /// <summary>
        /// primary key
        /// </summary>
        public virtual System.Guid YAxisID { get; set; }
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
    }
}
