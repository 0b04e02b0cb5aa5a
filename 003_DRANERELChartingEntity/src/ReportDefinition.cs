/*
 * Defines a report template: a title, a maximum track count, the x axis by Guid plus a separate
 * integer ReportXAxisID, and optional initial low, high, major and minor axis values, with audit
 * dates and soft delete.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{
    public class ReportDefinition : IEntityState
    {
        #region Entity Properties

        public virtual Guid ReportDefinitionID { get; set; }

        public virtual string ReportTitle { get; set; }

        public virtual short MaxNumTracks { get; set; }
        public virtual Guid XAxisID { get; set; }

        public virtual XAxis XAxis { get; set; }

        public virtual int ReportXAxisID { get; set; }

        /// <summary>
        /// Because these floats are nullable, each initial axis value can stay unset instead of
        /// defaulting to zero.
        /// </summary>
        public virtual float? InitialXAxisLow { get; set; }
        public virtual float? InitialXAxisHigh { get; set; }
        public virtual float? InitialXAxisMajor { get; set; }
        public virtual float? InitialXAxisMinor { get; set; }

        public virtual DateTime CreateDate { get; set; }

        public virtual DateTime UpdateDate { get; set; }

        public virtual bool Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion

        /// <summary>
        /// A fixed pair of report definition IDs, which can be checked with Contains like the ID
        /// lists on GraphDefinition.
        /// </summary>
        public static readonly Guid[] TSPReportDefIds =
                                    {
                                        Guid.Parse(@"445667d5-de6f-45e4-a2a4-39adbaf8084e"),
                                        Guid.Parse(@"ad0602a3-1010-4811-9bd9-ffa90dc5ce6b")
                                    };        
    }
}
