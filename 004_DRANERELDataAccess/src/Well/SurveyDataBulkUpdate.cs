/*
 * Bulk-updates survey data on SQL Server by merging a session temp table into dbo.SurveyData. The
 * repository and helper go to the SqlBulkUpdate base; this class only supplies three pieces of
 * SQL: the temp table's name, its CREATE TABLE statement and the MERGE from it. Both statements
 * take the name from GetTempTableNameForBulkUpdate, and the temp table must have every source
 * column the MERGE reads.
 */
using System.Collections.Generic;
using System.Data.Entity;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;

namespace DRANEREL.DataAccess.Well
{
    public class SurveyDataBulkUpdate : SqlBulkUpdate<SurveyDatum>
    {
        public SurveyDataBulkUpdate(BaseRepository<SurveyDatum> repository, ISqlBulkOperation helper)
            : base(repository, helper)
        { }

        /// <summary>
        /// Rows are matched on SurveyDataID. Target rows absent from the source stay untouched,
        /// since there is no WHEN NOT MATCHED BY SOURCE clause.
        /// </summary>
        protected override string GetMergeForBulkUpdate(IEnumerable<SurveyDatum> entities)
        {
            // On a match only UpdateDate and the computed survey values change; LateralID,
            // FileProcessorID, MeasureDepth, CreateDate and Deleted keep their stored values.
            // Unmatched source rows are inserted with every column, Deleted included.
            var mergeTsql =
                "MERGE dbo.SurveyData AS Target" +
                " USING " + GetTempTableNameForBulkUpdate() + " AS Source ON Target.SurveyDataID = Source.SurveyDataID" +
                " WHEN MATCHED THEN UPDATE SET" +
                "     target.UpdateDate = source.UpdateDate," +
                "     target.Inclination = source.Inclination," +
                "     target.Azimuth = source.Azimuth," +
                "     target.TrueVerticalDepth = source.TrueVerticalDepth," +
                "     target.NorthSouth = source.NorthSouth," +
                "     target.EastWest = source.EastWest," +
                "     target.VerticalSection = source.VerticalSection," +
                "     target.DogLegSeverity = source.DogLegSeverity," +
                "     target.BuildupRate = source.BuildupRate," +
                "     target.ClosureDistance = source.ClosureDistance," +
                "     target.ClosureDirection = source.ClosureDirection," +
                "     target.InclinationRadians = source.InclinationRadians," +
                "     target.AzimuthRadians = source.AzimuthRadians," +
                "     target.BuildupRateRadians = source.BuildupRateRadians," +
                "     target.PlotAzimuth = source.PlotAzimuth" +
                " WHEN NOT MATCHED BY TARGET THEN" +
                " INSERT (" +
                "    SurveyDataID," +
                "     LateralID," +
                "     FileProcessorID," +
                "     MeasureDepth," +
                "     Inclination," +
                "     Azimuth," +
                "     TrueVerticalDepth," +
                "     NorthSouth," +
                "     EastWest," +
                "     VerticalSection," +
                "     DogLegSeverity," +
                "     BuildupRate," +
                "     ClosureDistance," +
                "     ClosureDirection," +
                "     UpdateDate," +
                "     CreateDate," +
                "     Deleted," +
                "     InclinationRadians," +
                "     AzimuthRadians," +
                "     BuildupRateRadians," +
                "     PlotAzimuth" +
                " ) VALUES (" +
                "    source.SurveyDataID," +
                "     source.LateralID," +
                "     source.FileProcessorID," +
                "     source.MeasureDepth," +
                "     source.Inclination," +
                "     source.Azimuth," +
                "     source.TrueVerticalDepth," +
                "     source.NorthSouth," +
                "     source.EastWest," +
                "     source.VerticalSection," +
                "     source.DogLegSeverity," +
                "     source.BuildupRate," +
                "     source.ClosureDistance," +
                "     source.ClosureDirection," +
                "     source.UpdateDate," +
                "     source.CreateDate," +
                "     source.Deleted," +
                "     source.InclinationRadians," +
                "     source.AzimuthRadians," +
                "     source.BuildupRateRadians," +
                "     source.PlotAzimuth" +
                " ); ";
            // The trailing semicolon is kept because SQL Server requires a MERGE statement to be
            // terminated by one.
            return mergeTsql;
        }

        protected override string GetTempTableNameForBulkUpdate()
        {
            // The leading # makes a SQL Server local temporary table, visible only to the
            // connection that created it, so creating, loading and merging must happen on one
            // connection.
            return "#SDUPDATE";
        }

        protected override string GetCreateTempTableForBulkUpdate()
        {
            // SurveyDataID is the primary key, so the temp table rejects a second row with the
            // same ID. Rows lacking LateralID, MeasureDepth, Inclination, Azimuth, either date or
            // Deleted are rejected by the NOT NULL columns.
            var cmd = "CREATE TABLE " + GetTempTableNameForBulkUpdate() +
                      " (SurveyDataID uniqueidentifier PRIMARY KEY, LateralID uniqueidentifier NOT NULL, FileProcessorID uniqueidentifier NULL, MeasureDepth float NOT NULL, Inclination float NOT NULL, Azimuth float NOT NULL, TrueVerticalDepth float NULL, NorthSouth float NULL, EastWest float NULL, VerticalSection float NULL, DogLegSeverity float NULL, BuildupRate float NULL, ClosureDistance float NULL, ClosureDirection float NULL, UpdateDate datetime NOT NULL, CreateDate datetime NOT NULL, Deleted bit NOT NULL, InclinationRadians float NULL, AzimuthRadians float NULL, BuildupRateRadians float NULL, PlotAzimuth float NULL ";
            // Closes the column list opened after the table name.
            cmd += ")";

            return cmd;
        }
    }
}
