/*
 * Supplies the SQL Server text that SqlBulkUpdate<PlanDatum> uses to bulk-update plan data: a
 * temporary staging table definition and a MERGE from that table into dbo.PlanData. Both
 * statements take the table name from GetTempTableNameForBulkUpdate, so the CREATE and the MERGE
 * always name the same table. Staged rows whose PlanDataID already exists update the target row;
 * the rest are inserted as new rows.
 */
using System.Collections.Generic;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;

namespace DRANEREL.DataAccess.Well
{
    public class PlanDataBulkUpdate : SqlBulkUpdate<PlanDatum>
    {
        /// <summary>
        /// Passes the repository and bulk-operation helper straight to the base class; this class
        /// keeps no state of its own.
        /// </summary>
        public PlanDataBulkUpdate(BaseRepository<PlanDatum> repository, ISqlBulkOperation helper) : 
            base(repository, helper)
        {
            // Nothing needed here
        }

        /// <summary>
        /// Rows match on PlanDataID. A matched row gets the new UpdateDate and survey values but
        /// keeps its PlanID, FileProcessorID, MeasureDepth, CreateDate and Deleted flag, so those
        /// can't be changed through this path. An unmatched row is inserted with every column.
        /// There is no WHEN NOT MATCHED BY SOURCE clause, so target rows missing from the staged
        /// set are left as they are.
        /// </summary>
        protected override string GetMergeForBulkUpdate(
            IEnumerable<PlanDatum> entities)
        {
            return "MERGE dbo.PlanData AS Target " +
                "USING " + GetTempTableNameForBulkUpdate() + " AS Source " +
                "ON " +
                "Target.PlanDataID = Source.PlanDataID " +
                "WHEN MATCHED THEN " +
                "UPDATE SET " +
                "target.UpdateDate = source.UpdateDate, " +
                "target.Inclination = source.Inclination, " +
                "target.Azimuth = source.Azimuth, " +
                "target.TrueVerticalDepth = source.TrueVerticalDepth, " +
                "target.NorthSouth = source.NorthSouth, " +
                "target.EastWest = source.EastWest, " +
                "target.VerticalSection = source.VerticalSection, " +
                "target.DogLegSeverity = source.DogLegSeverity, " +
                "target.BuildupRate = source.BuildupRate, " +
                "target.ClosureDistance = source.ClosureDistance, " +
                "target.ClosureDirection = source.ClosureDirection, " +
                "target.InclinationRadians = source.InclinationRadians, " +
                "target.AzimuthRadians = source.AzimuthRadians, " +
                "target.BuildupRateRadians = source.BuildupRateRadians, " +
                "target.PlotAzimuth = source.PlotAzimuth " +
                "WHEN NOT MATCHED BY TARGET THEN INSERT " +
                "( " +
                "PlanDataID, " +
                "PlanID, " +
                "FileProcessorID, " +
                "MeasureDepth, " +
                "Inclination, " +
                "Azimuth, " +
                "TrueVerticalDepth, " +
                "NorthSouth, " +
                "EastWest, " +
                "VerticalSection, " +
                "DogLegSeverity, " +
                "BuildupRate, " +
                "ClosureDistance, " +
                "ClosureDirection, " +
                "UpdateDate, " +
                "CreateDate, " +
                "Deleted, " +
                "InclinationRadians, " +
                "AzimuthRadians, " +
                "BuildupRateRadians, " +
                "PlotAzimuth " +
                ") " +
                "VALUES " +
                "( " +
                    "source.PlanDataID, " +
                    "source.PlanID, " +
                    "source.FileProcessorID, " +
                    "source.MeasureDepth, " +
                    "source.Inclination, " +
                    "source.Azimuth, " +
                    "source.TrueVerticalDepth, " +
                    "source.NorthSouth, " +
                    "source.EastWest, " +
                    "source.VerticalSection, " +
                    "source.DogLegSeverity, " +
                    "source.BuildupRate, " +
                    "source.ClosureDistance, " +
                    "source.ClosureDirection, " +
                    "source.UpdateDate, " +
                    "source.CreateDate, " +
                    "source.Deleted, " +
                    "source.InclinationRadians, " +
                    "source.AzimuthRadians, " +
                    "source.BuildupRateRadians, " +
                    "source.PlotAzimuth " +
                "); ";
        }

        protected override string GetTempTableNameForBulkUpdate()
        {
            // The # prefix makes this a session-local SQL Server temporary table, dropped when its
            // connection closes, so it must be created, filled and merged on one connection.
            return "#PDUPDATE";
        }

        protected override string GetCreateTempTableForBulkUpdate()
        {
            // Its columns are the ones the MERGE reads. Because PlanDataID is the primary key, two
            // entities with the same ID fail when staged instead of reaching the MERGE. The NOT
            // NULL columns (PlanID, MeasureDepth, Inclination, Azimuth, UpdateDate, CreateDate,
            // Deleted) must be set on every entity, or staging fails.
            return "CREATE TABLE " + GetTempTableNameForBulkUpdate() + " (PlanDataID uniqueidentifier PRIMARY KEY, PlanID uniqueidentifier NOT NULL, FileProcessorID uniqueidentifier NULL, MeasureDepth float NOT NULL, Inclination float NOT NULL, Azimuth float NOT NULL, TrueVerticalDepth float NULL, NorthSouth float NULL, EastWest float NULL, VerticalSection float NULL, DogLegSeverity float NULL, BuildupRate float NULL, ClosureDistance float NULL, ClosureDirection float NULL, UpdateDate datetime NOT NULL, CreateDate datetime NOT NULL, Deleted bit NOT NULL, InclinationRadians float NULL, AzimuthRadians float NULL, BuildupRateRadians float NULL, PlotAzimuth float NULL )";
        }
    }
}
