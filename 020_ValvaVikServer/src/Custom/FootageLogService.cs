using DRANEREL.Infrastructure;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Logging.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DRANEREL.Application;
using DRANEREL.DataAccess.Base;
using DRANEREL.Well.Entity;
using LinqKit;
using System.Data.Entity;
using DRANEREL.Organization.Entity;

namespace ValvaVik.Server.Custom
{
    public class FootageLogService
    {
        #region Static Methods
        /// <summary>
        /// Returns one row per lateral, user and exact creation time within the range, with the
        /// lateral name filled in.
        /// </summary>
        public static IEnumerable<FootageLogSummary> GetFootageLogSummary(
            Guid lateralID, DateTime startDate, DateTime endDate)
        {
            var footageLogRepository = new LnnRepository<FootageLog>(); //use lnn here for data no change at all
            IList<FootageLogSummary> footageLogSummaries;
            using (var entitySession = footageLogRepository.CreateEntitySession())
            {
                // Groups split on the exact CreateDate value, so two entries by the same user at
                // different times give two summary rows. Both date bounds are inclusive. An
                // endDate at midnight leaves out later entries that day.
                footageLogSummaries = footageLogRepository.QueryAll(entitySession)
                    .Where(fl => fl.LateralID == lateralID &&
                                 fl.CreateDate >= startDate &&
                                 fl.CreateDate <= endDate)
                    .GroupBy(fl => new
                                    {
                                        fl.LateralID,
                                        fl.UserID,
                                        fl.User.FirstName,
                                        fl.User.LastName,
                                        fl.CreateDate
                                    })
                    .Select(g => new FootageLogSummary
                    {
                        LateralID = g.Key.LateralID,
                        UserID = g.Key.UserID,
                        UserName = g.Key.LastName + ", " + g.Key.FirstName,
                        TotalFootage = g.Sum(fl => fl.MaxDepth - fl.MinDepth)
                    })
                    .ToList();
            }

            // Every row shares the requested lateralID, so this holds at most one value. If no
            // logs match, it is empty, and the method returns an empty list after still querying
            // laterals.
            var lateralIDs = footageLogSummaries.Select(l => l.LateralID).Distinct();
            var lateralRepository = new DranerelRepository<Lateral>();
            using (var entitySession = lateralRepository.CreateEntitySession())
            {
                // Well is loaded eagerly because its name is read after the query has been
                // materialised.
                var laterals = lateralRepository.QueryAll(entitySession)
                    .Include(l => l.Well)
                    .Where(l => lateralIDs.Contains(l.LateralID))
                    .ToList(); 
            
                // First throws if the lateral row for an ID is missing, so every summarised
                // lateral must exist in the lateral repository. Names take the form "Well :
                // Lateral".
                footageLogSummaries.ForEach(l => l.LateralName = laterals
                    .Select(lat => new { LateralID = lat.LateralID, Name = lat.Well.Name + " : " + lat.Name })
                    .First(lat => lat.LateralID == l.LateralID)
                    .Name);
            }

            // Rows come back in whatever order the grouping produced, since no ordering is
            // applied.
            return footageLogSummaries;
        }

        /// <summary>
        /// Contains data about a batch of footage logs that have been imported.
        /// </summary>
        public class FootageLogSummary
        {
            /// <summary>
            /// Gets or sets the lateralID.
            /// </summary>
            public Guid LateralID { get; set; }

            /// <summary>
            /// Gets or sets the lateral name.
            /// </summary>
            public string LateralName { get; set; }

            /// <summary>
            /// Gets or sets the userID.
            /// </summary>
            public Guid UserID { get; set; }

            /// <summary>
            /// Gets or sets the user name.
            /// </summary>
            public string UserName { get; set; }  
 
            /// <summary>
            /// Gets or sets the total footage.
            /// </summary>
            public double TotalFootage { get; set; }
        }
        #endregion
    }

    /// <summary>
    /// Represents a curve to be imported from a file.
    /// </summary>
    [Serializable]
    public class ImportCurve
    {
        #region Properties
        /// <summary>
        /// Gets or sets the index of the curve
        /// in the file.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the type of the curve
        /// being imported.
        /// </summary>
        public CurveType CurveType { get; set; }
        #endregion
    }

    /// <summary>
    /// Class that defines the results of
    /// an import process.
    /// </summary>
    public class ImportResult
    {
        #region Properties
        /// <summary>
        /// Gets or sets whether or not
        /// the import was successful.
        /// </summary>
        public bool Successful { get; set; }

        /// <summary>
        /// Gets or sets the time it took
        /// for the file to be processed.
        /// </summary>
        public double ProcessTime { get; set; }

        /// <summary>
        /// The number of records processed.
        /// </summary>
        public Int32 RecordsProcessed { get; set; }
        #endregion
    }
}
