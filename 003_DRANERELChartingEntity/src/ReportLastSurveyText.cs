/*
 * Holds last-survey values for one report and lateral (measure depth, vertical section, true
 * vertical depth, dip, variance from TSP0 and center-line target TVD), plus audit dates and soft
 * delete.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{
    /// <summary>
    /// Unlike most entities in this namespace, this class implements only IEntityState, so it has
    /// no Clone.
    /// </summary>
    public class ReportLastSurveyText : IEntityState
    {
        #region Entity Properties
        
        public virtual Guid ReportLastSurveyTextID { get; set; }
        
        public virtual Guid ReportID { get; set; }
        
        public virtual Report Report { get; set; }
        
        public virtual Guid LateralID { get; set; }
        
        public virtual Lateral Lateral { get; set; }

        /// <summary>
        /// All survey values are nullable, so a value that was never supplied stays null instead of
        /// reading as zero.
        /// </summary>
        public virtual double? MeasureDepth { get; set; }
        public virtual double? VerticalSection { get; set; }
        public virtual double? TrueVerticalDepth { get; set; }

        public virtual double? Dip{ get; set; }
        
        public virtual double? VarianceFromTSP0 { get; set; }

        public virtual double? CenterLineTargetTVD { get; set; }

        public virtual DateTime CreateDate { get; set; }
        
        public virtual DateTime UpdateDate { get; set; }
        
        public virtual bool Deleted { get; set; }
        
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion
    }
}
