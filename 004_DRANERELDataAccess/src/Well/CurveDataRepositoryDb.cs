using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Transactions;
using DRANEREL.DataAccess.Base;

namespace DRANEREL.DataAccess.Well
{
    /// <summary>
    /// Database-backed store for curve samples; queries are deferred, so each result is evaluated
    /// against the context it was built from when enumerated.
    /// </summary>
    public class CurveDataRepositoryDb : ICurveDataRepository
    {
        #region CurveDatumSearchComparer...
        /// <summary>
        ///   Compare two CurveDatum objects by Depth, using DoubleComparer.
        /// </summary>
        private static readonly ProjectionComparer<CurveDatum, double> CurveDatumSearchComparer =
          new ProjectionComparer<CurveDatum, double>(
            cd => cd.Depth, new DoubleComparer(4));
        #endregion

        /// <summary>
        /// All queries and deletes go through this one repository, so the transaction set below
        /// applies to all of them.
        /// </summary>
        readonly DranerelRepository<CurveDatum> _repository = new DranerelRepository<CurveDatum>();

        #region DbContextTransaction...
        /// <summary>
        /// Write-only: the transaction is handed straight to the repository and is never read back
        /// here.
        /// </summary>
        public DbContextTransaction DbContextTransaction
        {
            set { _repository.DbContextTransaction = value; }
        }
        #endregion
        #region InsertExistingIsOk...
        /// <summary>
        /// Always false for this store, so callers must not insert a sample that already exists;
        /// MergeToExisting is the route for that.
        /// </summary>
        public bool InsertExistingIsOk { get { return false; } }
        #endregion

        #region QueryAll...
        /// <summary>Query all for the specified lateralID</summary>
        /// <param name="lateralID">Query target</param>
        /// <returns>Query result</returns>
        public IEnumerable<CurveDatum> QueryAll(Guid lateralID)
        {
            // Deferred query: nothing runs until the caller enumerates, and Curve.Lateral is
            // loaded with each sample. Plain instances, not proxies: cloning copies them.
            var curveData = _repository
                .GetDbContext(false).Set<CurveDatum>()
                .Include(cd => cd.Curve.Lateral)
                .Where(cd => cd.Curve.LateralID == lateralID);
            return curveData;
        }

        /// <summary>Query all for the specified lateralID and depth range, inclusive</summary>
        /// <param name="lateralID">Query target</param>
        /// <param name="beginDepth">Start depth</param>
        /// <param name="endDepth">End depth</param>
        /// <returns>Query result</returns>
        public IEnumerable<CurveDatum> QueryAll(Guid lateralID, double beginDepth, double endDepth)
        {
            // Both depth bounds are inclusive, so samples at exactly beginDepth or endDepth are
            // returned.
            var curveData = _repository
                .GetDbContext(true).Set<CurveDatum>()
                .Include(cd => cd.Curve.Lateral)
                .Where(cd => cd.Curve.LateralID == lateralID && cd.Depth >= beginDepth && cd.Depth <= endDepth);
            return curveData;
        }

        /// <summary>Query all for the specified curveIds</summary>
        /// <param name="curveIds">Query target</param>
        /// <returns>Query result</returns>
        public IEnumerable<CurveDatum> QueryAll(IEnumerable<Guid> curveIds)
        {
            // curveIds is turned into an IN list when the query runs; an empty list yields no
            // rows.
            var curveData = _repository
                .GetDbContext(true).Set<CurveDatum>()
                .Include(cd => cd.Curve.Lateral)
                .Where(cd => curveIds.Contains(cd.CurveID));
            return curveData;
        }

        /// <summary>Query all for the specified curveIds and the specified depth range, inclusive</summary>
        /// <param name="curveIds">Query target</param>
        /// <param name="beginDepth">Start depth</param>
        /// <param name="endDepth">End depth</param>
        /// <returns>Query result</returns>
        public IEnumerable<CurveDatum> QueryAll(IEnumerable<Guid> curveIds, double beginDepth, double endDepth)
        {
            // Same IN list as above with an inclusive depth range; curves with no samples in the
            // range are simply absent.
            var curveData = _repository
                .GetDbContext(true).Set<CurveDatum>()
                .Include(cd => cd.Curve.Lateral)
                .Where(cd => curveIds.Contains(cd.CurveID) && cd.Depth >= beginDepth && cd.Depth <= endDepth);
            return curveData;
        }
        #endregion

        #region GetMaxMeasureDepths, GetMinMaxMeasureDepths, GetCurveDepthData...
        /// <summary>Query the max depth for the specified curveIds</summary>
        /// <param name="curveIds">Query target</param>
        /// <returns>IEnumerable of Tuples of CurveID and MaxDepth</returns>
        public IEnumerable<Tuple<Guid, double>> GetMaxMeasureDepths(IEnumerable<Guid> curveIds)
        {
            var curveData = _repository
                .GetDbContext(true).Set<CurveDatum>()
                .Where(cd => curveIds.Contains(cd.CurveID))
                .GroupBy(cd => cd.CurveID);
            // The max is computed in the database, then ToList ends the server query so the Tuples
            // are built in memory.
            var result = curveData
                .Select(g => new { g.Key, Max = g.Max(cd => cd.Depth) })
                .ToList()
                .Select(g => new Tuple<Guid, double>(g.Key, g.Max));
            return result;
        }

        /// <summary>Query the min and max depths for the specified curveIds</summary>
        /// <param name="lateralID">Lateral to assign to</param>
        /// <param name="curveIds">Query target</param>
        /// <returns>IEnumerable of CurveDataSummary with CurveID and min depth and max depth</returns>
        public IEnumerable<CurveDataSummary> GetMinMaxMeasureDepths(Guid lateralID, IEnumerable<Guid> curveIds)
        {
            // Curves with no stored samples produce no group, so they are missing from the result
            // rather than reported as zero.
            var curveData = _repository
                .GetDbContext(true).Set<CurveDatum>()
                .Where(cd => curveIds.Contains(cd.CurveID))
                .GroupBy(cd => cd.CurveID);
            // Not materialised: the summaries are built by the database when the caller
            // enumerates.
            var result = curveData
                .Select(g =>
                    new CurveDataSummary
                    {
                        LateralID = lateralID,
                        CurveID = g.Key,
                        MaxDepth = g.Max(cd => cd.Depth),
                        MinDepth = g.Min(cd => cd.Depth)
                    });
            return result;
        }

        /// <summary>Query the max depth for the specified curveIds, where value isn't a hole value</summary>
        /// <param name="curveIds">Query target</param>
        /// <param name="nullValue">A value to represent null in addtiona to null</param>
        /// <returns>IEnumerable of Tuples of CurveID and MaxDepth</returns>
        public IEnumerable<Tuple<Guid, double>> GetMaxMeasureDepths(IEnumerable<Guid> curveIds, double nullValue)
        {
            var du = new DoubleUtility();
            // All samples of the curves are loaded before filtering, because IsHoleValue cannot
            // run in SQL; a curve whose samples are all null or hole values drops out.
            var curveData = _repository
                .GetDbContext(true).Set<CurveDatum>()
                .Where(cd => curveIds.Contains(cd.CurveID))
                .ToList()
                .Where(cd => cd.Value.HasValue && !du.IsHoleValue(cd.Value, nullValue))
                .GroupBy(cd => cd.CurveID);
            var result = curveData
                .Select(g => new Tuple<Guid, double>(g.Key, g.Max(cd => cd.Depth)));
            return result;
        }

        /// <summary>Query the depth data for the specified lateralID</summary>
        /// <param name="lateralID">Lateral to assign to, in case none found</param>
        /// <param name="nullValue">Value that may be present in addition to null to indicate no value</param>
        /// <returns>Query result</returns>
        public IEnumerable<CurveDataSummary> GetCurveDataSummary(Guid lateralID, double? nullValue = null)
        {
            // Loads every sample of the lateral into memory before grouping.
            var cds = QueryAll(lateralID).ToList();
            var du = new DoubleUtility();
            // MaxDepthNonNull uses Max over a possibly empty sequence, so a curve whose values are
            // all null or equal to nullValue gets the default depth of 0. With nullValue null, no
            // sample is filtered out.
            var query = cds
                .GroupBy(cd => cd.CurveID)
                .Select(group => new CurveDataSummary
                {
                    LateralID = lateralID,
                    CurveID = group.Key,
                    MinDepth = group.Min(cd => cd.Depth),
                    MaxDepth = group.Max(cd => cd.Depth),
                    MaxDepthNonNull = group
                        .Where(cd => !nullValue.HasValue || (cd.Value.HasValue && !du.AreEqual(cd.Value, nullValue)))
                        .Select(cd => cd.Depth)
                        .DefaultIfEmpty()
                        .Max()
                });
            return query;
        }
        #endregion

        #region BulkInsert, BulkUpdate, Delete, Purge, MergeToExisting...
        /// <summary>Bulk insert data</summary>
        /// <param name="lateralID">Lateral targeted by curveData</param>
        /// <param name="curveData">Data to bulk insert</param>
        public void BulkInsert(Guid lateralID, IEnumerable<CurveDatum> curveData)
        {
            _repository.BulkInsert(curveData);
        }

        /// <summary>Bulk update data</summary>
        /// <param name="lateralID">Lateral targeted for curveData</param>
        /// <param name="curveData">Data to bulk update</param>
        public void BulkUpdate(Guid lateralID, IEnumerable<CurveDatum> curveData)
        {
            _repository.BulkUpdate(curveData);
        }

        /// <summary>Delete all curve data in db for the specified curveID</summary>
        /// <param name="curveID">CurveID to delete all data from</param>
        /// <param name="beginDepth">Delete from depth</param>
        /// <param name="endDepth">Delete to depth</param>
        public void Delete(Guid curveID, double beginDepth, double endDepth)
        {
            // Only the table name is formatted into the SQL; the curve and depth bounds stay
            // parameters.
            using (var context = _repository.GetDbContext(true))
            {
                // First get table name
                var tableName = _repository.GetTableName();
                var sql = string.Format(
                    "DELETE FROM {0} WHERE CurveID = @p0 AND Depth BETWEEN @p1 AND @p2",
                    tableName);
                // BETWEEN is inclusive at both ends, so samples exactly at beginDepth or endDepth
                // are deleted.
                context.Database.ExecuteSqlCommand(sql, curveID.ToString(), beginDepth, endDepth);
            }
        }

        /// <summary>Delete all data for lateral</summary>
        /// <param name="lateralID">LateralID to delete all data from</param>
        /// <param name="startDepth">Starting MD for deleting curve data</param>
        public void Delete(Guid lateralID, double startDepth)
        {
            using (var context = _repository.GetDbContext(true))
            {
                // First get table name
                var tableName = _repository.GetTableName();
                // Deletes through a subquery on Curves, so only curves of this lateral are
                // touched, from startDepth down with no upper bound.
                var sql = string.Format(
                    "DELETE FROM {0} WHERE CurveID IN (SELECT CurveID FROM Curves c WHERE c.LateralID = @p0) AND Depth >= @p1",
                    tableName);
                context.Database.ExecuteSqlCommand(sql, lateralID.ToString(), startDepth);
            }
        }

        /// <summary>
        /// Exact match on CreateDate to the millisecond, so only samples written with that same
        /// timestamp are found.
        /// </summary>
        public IQueryable<CurveDatum> QueryAll(Guid lateralID, DateTime createDate)
        {
            var objectContext = ((IObjectContextAdapter)_repository.GetDbContext(true)).ObjectContext;
            // FFF drops trailing zeros of the fraction; a time of 10:05:03.120 renders as
            // "10:05:03.12".
            var createDateFilter = string.Format("it.CreateDate = DATETIME'{0:yyyy-MM-dd HH:mm:ss.FFF}'", createDate);
            var curveData = objectContext
                .CreateObjectSet<CurveDatum>()
                .Where(createDateFilter)
                .Where(cd => cd.Curve.LateralID == lateralID);
            return curveData;
        }

        /// <summary>
        ///   Deletes all existing curve data for the lateral.
        /// </summary>
        /// <remarks>The OO way? would be to add OverwriteExisting to CurveDatum class, then call Merge() on Repository</remarks>
        /// <param name="lateralId">all existing curve data for this lateral will be deleted</param>
        public void Purge(Guid lateralId)
        {
            // double.MinValue as start depth makes Depth >= @p1 true for every sample, so all data
            // of the lateral is removed.
            Delete(lateralId, double.MinValue);
        }

        /// <summary>use this to replace any existing Curve Data</summary>
        /// <param name="lateralID">Lateral to Update</param>
        /// <param name="curveData">new Data</param>
        public IEnumerable<CurveDatum> MergeToExisting(Guid lateralID, IEnumerable<CurveDatum> curveData)
        {
            // Nothing is saved here; the caller gets back the list to persist, with stored samples
            // reused wherever a depth already exists.
            var insertList = new List<CurveDatum>();
            using (var entitySession = _repository.CreateEntitySession())
            {
                // Per curve, existing samples are sorted by depth because BinarySearch below needs
                // ascending order.
                var existingCurveData = _repository.QueryAll(entitySession)
                  .Where(cd => cd.Curve.LateralID == lateralID)
                  .GroupBy(cd => cd.CurveID)
                  .ToDictionary(g => g.Key, g => g.OrderBy(cd => cd.Depth).ToList());

                foreach (var c in curveData)
                {
                    // A curve with no stored samples takes the incoming sample as is.
                    if (!existingCurveData.ContainsKey(c.CurveID))
                    {
                        insertList.Add(c);
                        continue;
                    }

                    var list = existingCurveData[c.CurveID];
                    // Depth match uses DoubleComparer(4), so depths that differ only beyond that
                    // tolerance count as the same sample.
                    var index = list.BinarySearch(c, CurveDatumSearchComparer);
                    if (index >= 0)
                    {
                        // Update the value & times
                        var ecd = list[index];
                        // Only Value, UpdateDate and FileProcessorID move onto the stored sample;
                        // its key and CreateDate are kept.
                        ecd.Value = c.Value;
                        ecd.UpdateDate = c.UpdateDate;
                        ecd.FileProcessorID = c.FileProcessorID;
                        // The CurveDatum nav prop has the new LateralID
                        // which throws off EF. So we add the existing CurveDatum
                        // which has the correct LateralID
                        insertList.Add(ecd);
                    }
                    else
                    {
                        // No stored sample at this depth, so the incoming one is added; it is not
                        // put into the sorted list, so a later duplicate depth in curveData is
                        // added twice.
                        insertList.Add(c);
                    }
                }
            }
            return insertList;
        }
        #endregion
    }
}
