/*
 * Deletes data for one well at and below a start depth. Three methods run parameterised SQL
 * through a context created from a Curve repository given the caller's transaction; @p0 binds the
 * well ID and @p1 the depth. The fault and survey deletions then send a client command with the
 * well ID and the depth as invariant-culture text. Curve data is deleted through a separate
 * repository helper, keyed by lateral.
 */
using System;
using System.Globalization;
using DRANEREL.Well.Entity;
using System.Data.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Rest.Model.Notification;
using DRANEREL.Application.Notification.Service;

namespace ValvaVik.Server.Custom
{
    public class ServerCommands
    {
        
        /// <summary>
        /// Used after the fault and survey deletions to tell clients which well and depth were
        /// affected.
        /// </summary>
        private readonly ClientCommandService _clientCommandService = new ClientCommandService();

        public void DeleteFaultData(Guid wellID, double startDepth, DbContextTransaction txn)
        {
            var curveRepository = new DranerelRepository<Curve>();
            curveRepository.DbContextTransaction = txn;
            using (var context = (DranerelContext)curveRepository.CreateEntitySession(false, true))
            {
                // The join on Laterals removes faults from every lateral of the well whose depth
                // is at or past startDepth.
                var sqlstr = "DELETE Faults FROM Faults f INNER JOIN Laterals l ON f.LateralID = l.LateralID WHERE l.WellID = @p0 AND f.MeasureDepth >= @p1";
                context.Database.ExecuteSqlCommand(sqlstr, wellID, startDepth);

                // Invariant culture keeps a period as the decimal separator: 1234.5 is sent as
                // "1234.5" whatever the server's locale.
                _clientCommandService.IssueCommand(ClientCommandType.DeleteFaults, null, wellID, wellID.ToString(), startDepth.ToString(CultureInfo.InvariantCulture));
            }
        }

        public void DeleteAllCurveData(Guid lateralId, double startDepth)
        {
            var dataRepository = CurveDataRepositoryHelper.Get();
            // This method takes a lateral ID, not a well ID, and sends no client command.
            dataRepository.Delete(lateralId, startDepth);
        }

        public void DeleteSurveyData(Guid wellID, double startDepth, DbContextTransaction txn)
        {
            var curveRepository = new DranerelRepository<Curve>();
            curveRepository.DbContextTransaction = txn;
            using (var context = (DranerelContext)curveRepository.CreateEntitySession(false, true))
            {
                var sqlstr = "DELETE SurveyData FROM SurveyData sd JOIN Laterals l ON sd.LateralID = l.LateralID WHERE l.WellID = @p0 AND sd.MeasureDepth >= @p1";
                context.Database.ExecuteSqlCommand(sqlstr, wellID, startDepth);

                _clientCommandService.IssueCommand(ClientCommandType.DeleteSurveyData, null, wellID, wellID.ToString(), startDepth.ToString(CultureInfo.InvariantCulture));
            }
        }

        public void DeleteColorSegments(Guid wellid, double depth, DbContextTransaction txn)
        {
            var curveRepository = new DranerelRepository<Curve>();
            curveRepository.DbContextTransaction = txn;
            using (var context = (DranerelContext)curveRepository.CreateEntitySession(false, true))
            {
                var sqlstr = "DELETE ColorDynamicSegments FROM ColorDynamicSegments cds ";
                sqlstr += "JOIN ColorUserSettings cus on cds.ColorUserSettingID = cus.ColorUserSettingID ";
                sqlstr += "JOIN Laterals l on cus.LateralID = l.LateralID ";
                sqlstr += "JOIN Wells w on l.WellID = w.WellID ";
                // A segment is deleted if either end is at or past the depth, so one that
                // straddles it is removed whole. For example, with depth 1000, a segment from 900
                // to 1100 goes because 1100 >= 1000.
                sqlstr += "WHERE w.WellID = @p0 AND (cds.StartMeasureDepth >= @p1 OR cds.EndMeasureDepth >= @p1)";
                context.Database.ExecuteSqlCommand(sqlstr, wellid, depth);
            }
        }
    }
}
