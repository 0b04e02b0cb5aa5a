/*
 * Deletes depth-ranged rows for a well with raw SQL, and reloads a well's master data from a REST
 * service into the local database. Each delete helper opens its own context through ExecuteSql, so
 * every statement runs on its own and none shares a transaction with another. The two curve-data
 * deletes also clear color segments from the same start depth. DeleteOffsetAsync and
 * RefreshWellAsync instead open one context and one transaction, do all their database writes
 * inside it, and commit once.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using DRANEREL.Application.Rest;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataMapper.Well;
using DRANEREL.DataMapper;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;

namespace LatNavNet
{
    public static class ClientCommands
    {
        /// <summary>
        /// Opens a new DranerelContext for each call and disposes it after the statement. Entity
        /// Framework's ExecuteSqlCommand binds placeholders such as {0} in sql to the matching
        /// values in parameters rather than splicing them into the text.
        /// </summary>
        private static void ExecuteSql(string sql, params object[] parameters)
        {
            using (var ctx = (DranerelContext)new DranerelRepository<DRANEREL.Well.Entity.Well>().CreateEntitySession(false, true))
            {
                ctx.Database.ExecuteSqlCommand(sql, parameters);
            }
        }

        /// <summary>
        /// Removes points of calculated curves only (IsCalculated = 1) at or below startDepth
        /// across all laterals of the well, then the color segments from that depth. For example,
        /// startDepth 5000 keeps a point at 4999.9 and removes those from 5000 onward.
        /// </summary>
        public static void DeleteCalculatedCurveData(Guid wellID, double startDepth)
        {
            ExecuteSql("DELETE FROM CurveData cd WHERE cd.CurveID IN " +
                              "(SELECT c.CurveID FROM Curves c INNER JOIN Laterals l ON c.LateralID = l.LateralID " +
                              "WHERE l.WellID = {0} " +
                              "AND c.IsCalculated = 1) " +
                              "AND cd.Depth >= {1}", wellID, startDepth);

            DeleteColorSegments(wellID, startDepth);
        }

        /// <summary>
        /// Same as DeleteCalculatedCurveData but without the IsCalculated filter, so measured and
        /// calculated curve points from startDepth on are all removed.
        /// </summary>
        public static void DeleteAllCurveData(Guid wellID, double startDepth)
        {
            ExecuteSql("DELETE FROM CurveData WHERE CurveID IN (SELECT c.CurveID FROM Curves c INNER JOIN Laterals l ON c.LateralID = l.LateralID WHERE l.WellID = {0}) AND Depth >= {1}", wellID, startDepth);

            DeleteColorSegments(wellID, startDepth);
        }

        public static void DeleteSurveyData(Guid wellID, double startDepth)
        {
            ExecuteSql("DELETE FROM SurveyData " +
                              "WHERE LateralID IN (SELECT l.LateralID FROM Laterals l WHERE l.WellID = {0}) AND MeasureDepth >= {1}", wellID, startDepth);
        }

        /// <summary>
        /// A segment is removed when either its start or its end depth reaches depth, so a segment
        /// from 4800 to 5200 is dropped whole for depth 5000 rather than trimmed. {1} appears twice
        /// and binds to the same value.
        /// </summary>
        private static void DeleteColorSegments(Guid wellid, double depth)
        {
            var sql = "DELETE FROM ColorDynamicSegments ";
            sql += "WHERE ColorUserSettingID IN (SELECT cus.ColorUserSettingID FROM ColorUserSettings cus ";
            sql += "INNER JOIN Laterals l on cus.LateralID = l.LateralID ";
            sql += "WHERE l.WellID = {0}) AND (StartMeasureDepth >= {1} OR EndMeasureDepth >= {1})";

            ExecuteSql(sql, wellid, depth);
        }

        public static void DeleteCurve(Guid curveID, double start, double end)
        {
            // Both bounds are inclusive, and unlike the well-level deletes this leaves color
            // segments alone.
            ExecuteSql("DELETE FROM CurveData WHERE CurveID = {0}" + " AND Depth >= {1}" + " AND Depth <= {2}", curveID, start, end);
        }

        public static void DeleteFaults(Guid wellID, double startDepth)
        {
            ExecuteSql("DELETE FROM Faults " +
                              "WHERE LateralID in (SELECT LateralID FROM Laterals l WHERE l.WellID = {0}) AND MeasureDepth >= {1}", wellID, startDepth);
        }

        /// <summary>
        /// The offset's database rows are purged inside one transaction and committed before any
        /// blob is deleted. If the purge or the commit throws, PurgeBlobs is never reached, so
        /// blobs are removed only for rows already gone from the database.
        /// </summary>
        public static async Task DeleteOffsetAsync(IBlobStore blobStore, Guid offsetID)
        {
            using (var ctx = (DranerelContext)new DranerelRepository<DRANEREL.Well.Entity.Offset>().CreateEntitySession(false, true))
            using (var txn = ctx.BeginTransaction())
            {
                var blobIDs = await new PurgeService().PurgeOffsetFromDBAsync(offsetID, false, txn);
                txn.Commit();

                new PurgeService().PurgeBlobs(blobStore, blobIDs);
            }
        }

        /// <summary>
        /// Fetches the well, its two contact links and its lateral over REST before opening the
        /// database. It then upserts them in one transaction, parents first: contacts, operator,
        /// directional driller, the two link rows, location, well, lateral.
        /// </summary>
        public static async Task RefreshWellAsync(Guid wellID)
        {
            using (var loader = new RestData(PublicDef.BasicAuthToken))
            {
                var wellRest = await loader.GetEntityAsync<DRANEREL.Well.Entity.Well, DRANEREL.Rest.Model.Well.Well>("api/v1/wells/{0}",
                    new WellMapper(), wellID);

                var wellLocationRest = wellRest.WellLocation;
                // WellLocation is detached from the well and saved through its own repository, so
                // the well upsert below does not carry the location with it.
                wellRest.WellLocation = null;

                var directionalDrillerContactRest = await loader.GetAsync<DirectionalDrillerContact>("api/v1/wells/{0}/directionaldrillercontacts", wellID);
                var operatorContactRest = await loader.GetAsync<OperatorContact>("api/v1/wells/{0}/operatorcontacts", wellID);
                var lateralRest = await loader.GetEntityAsync<DRANEREL.Well.Entity.Lateral, DRANEREL.Rest.Model.Well.Lateral>("api/v1/wells/{0}/lateral",
                    new LateralMapper(), wellID);

                var wellRepo = new DranerelRepository<DRANEREL.Well.Entity.Well>();

                using (var ctx = (DranerelContext)wellRepo.CreateEntitySession(false, true))
                {
                    using (var txn = ctx.BeginTransaction())
                    {
                        // Every repository below is given this transaction, so all upserts are
                        // committed or abandoned together.
                        wellRepo.DbContextTransaction = txn;

                        var contactRepo = new DranerelRepository<Contact>();
                        contactRepo.DbContextTransaction = txn;
                        // DistinctBy keeps one copy when both links point to the same ContactID,
                        // so that contact is upserted once.
                        contactRepo.InsertOrUpdateAll(new[] { directionalDrillerContactRest.Contact, operatorContactRest.Contact }.DistinctBy(c => c.ContactID), c => c.ContactID);

                        var operatorRepo = new DranerelRepository<Operator>();
                        operatorRepo.DbContextTransaction = txn;
                        operatorRepo.InsertOrUpdateAll(new[] { operatorContactRest.Operator }, o => o.OperatorID);

                        var driverRepo = new DranerelRepository<DirectionalDriller>();
                        driverRepo.DbContextTransaction = txn;
                        driverRepo.InsertOrUpdateAll(new[] { directionalDrillerContactRest.DirectionalDriller }, d => d.DirectionalDrillerID);

                        // Navigation properties are cleared after their targets were upserted,
                        // leaving only the link row and its keys for this repository.
                        operatorContactRest.Operator = null;
                        operatorContactRest.Contact = null;
                        var operatorContactRepo = new DranerelRepository<OperatorContact>();
                        operatorContactRepo.DbContextTransaction = txn;
                        operatorContactRepo.InsertOrUpdateAll(new[] { operatorContactRest }, c => c.OperatorContactID);

                        directionalDrillerContactRest.DirectionalDriller = null;
                        directionalDrillerContactRest.Contact = null;
                        var drillerContactRepo = new DranerelRepository<DirectionalDrillerContact>();
                        drillerContactRepo.DbContextTransaction = txn;
                        drillerContactRepo.InsertOrUpdateAll(new[] { directionalDrillerContactRest }, dc => dc.DirectionalDrillerContactID);

                        var locationRepo = new DranerelRepository<WellLocation>();
                        locationRepo.DbContextTransaction = txn;
                        locationRepo.InsertOrUpdateAll(new[] { wellLocationRest }, wl => wl.WellLocationID);

                        wellRepo.InsertOrUpdateAll(new[] {wellRest}, w => w.WellID);

                        var latRepo = new DranerelRepository<DRANEREL.Well.Entity.Lateral>();
                        latRepo.DbContextTransaction = txn;
                        latRepo.InsertOrUpdateAll(new[] {lateralRest}, l => l.LateralID);

                        ctx.Commit();
                    }
                }
            }
        }
    }
}
