using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.ServiceProcess;
using System.Windows.Forms;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Transfer;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.Well.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Db;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Db;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Service;
using Fault = DRANEREL.Well.Entity.Fault;
using Offset = DRANEREL.Well.Entity.Offset;
using log4net;
using LatNavNet.Custom.Classes;


namespace LatNavNet
{
    class DbTools
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DbTools));
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();
        #region Private Methods

        /// <summary>
        /// Check for Null Values
        /// These "Null Values" may have been synced down from a server system in which they were "more" null than the default NullValue used locally
        /// </summary>
        public static void InteropNulls()
        {
            // Without a loaded lateral the memory manager has no tables to fix.
            if (PublicDef.gLateralNumber == Guid.Empty)
            {
                return;//if the no lateral is loaded then there's nothing to do
            }

            Lateral gammaLat = modMain.MemoryManager.Lateral;
            Lateral offLat = modMain.MemoryManager.OffsetsManager.Primary.Lateral;

            DataTable gammaDt = modMain.MemoryManager.CurveDataTable;
            DataTable offDt = modMain.MemoryManager.OffsetsManager.Primary.DataTable;

            // If the null value is not set yet, we can't do any null fixing.
            if (gammaLat.NullValue != null)
            {
                // Cells within DoubleUtility tolerance of the lateral's null value are rewritten
                // with the exact value, so later equality tests on it match. DBNull cells are
                // skipped, and every other cell must convert to double.
                foreach (DataRow row in gammaDt.Rows)
                {
                    DataRow r = row;
                    foreach (
                        DataColumn column in
                            gammaDt.Columns.Cast<DataColumn>().Where(c => Convert.IsDBNull(r[c]) == false).Where(c => DoubleUtility.Equals(Convert.ToDouble(r[c]), gammaLat.NullValue.Value)))
                    {
                        row[column] = gammaLat.NullValue;
                    }
                }
            }

            // If the null value is not set yet, we can't do any null fixing.
            if (offLat.NullValue == null)
            {
                // Only the offset half is skipped. The gamma table has already been handled on its
                // own null value.
                return;
            }

            foreach (DataRow row in offDt.Rows)
            {
                DataRow r = row;
                foreach (
                    DataColumn column in
                        offDt.Columns.Cast<DataColumn>().Where(c => Convert.IsDBNull(r[c]) == false).Where(c => DoubleUtility.Equals(Convert.ToDouble(r[c]), offLat.NullValue.Value)))
                {
                    row[column] = offLat.NullValue;
                }
            }


        }

        /// <summary>
        /// This function creates the formatted text that will be saved for a lateral's report.
        /// </summary>
        public static string GenerateReportText(bool includeCl)
        {
            var well = modMain.MemoryManager.Well;
            var lateral = modMain.MemoryManager.Lateral;
            // Last throws if no survey data is loaded.
            var lastSurvey = modMain.MemoryManager.SurveyData.Last();

            var reportString = new StringBuilder();

            #region Well Info

            reportString.AppendLine("Operator:                    \t\t" + well.OperatorContact.Operator.Name);
            reportString.AppendLine("Well:                        \t\t" + well.Name + " " + well.Number);
            reportString.AppendLine("API Code:                    \t\t" + lateral.APICode);
            reportString.AppendLine("Geologist:                   \t\t" + PublicDef.gUserName);
            reportString.AppendLine();

            #endregion

            #region Offsets
            reportString.AppendLine("====================Offset Information".PadRight(60, '='));
            reportString.AppendLine();

            var wos = new WellService().GetWellOffsets(well.WellID).ToList();
            // First throws if the well has no primary offset.
            var primaryOffset = wos.First(wo => wo.IsPrimary).Offset;

            reportString.AppendLine("Primary Offset Correlation Log: " + primaryOffset.QualifiedName);
            //Make sure the primary comes before any alternates
            var offsets = wos.OrderByDescending(wo => wo.IsPrimary).Select(wo => wo.Offset).ToList();

            #region Write Offset Names

            int i = 0;
            var wosTemp = wos.Where(wo => !wo.IsPrimary);
            var alternateLogs = wosTemp.Select(wo => wo.Offset).ToList();
            foreach (var x in alternateLogs)
            {
                reportString.AppendLine("Alternate Offset Correalation Log " + ++i + ": " + x.OperatorName + " - " + x.Name + " " + x.Number + x.QualifiedName );
            }

            reportString.AppendLine();
            #endregion

            var unit = well.WellLocation.UsesFeet ? " ft" : " m";

            reportString.Append("\t" + "Formation Tops".PadRight(20) + "MD(Primary)".PadLeft(12) + unit);

            // One MD(Alt) column per non-primary offset. This matches the row loop only when
            // exactly one offset is primary.
            for (var x = 0; x < offsets.Count - 1; x++)
            {
                reportString.Append("MD(Alt)".PadLeft(12) + unit);
            }

            reportString.Append(Environment.NewLine);

            // Rows follow the primary's first lateral. A top found only on alternates is not
            // listed, and a top missing from an offset prints as 0.00.
            foreach (var form in primaryOffset.Laterals.First().FormationPenetrations.Select(fp => fp.Formation))
            {
                reportString.Append("\t" + form.Name.PadRight(20));

                foreach (var fp in
                    offsets.Select(o => o.Laterals.First()).Select(
                        ol => ol.FormationPenetrations.FirstOrDefault(fp => fp.FormationID == form.FormationID)))
                {
                    reportString.Append((fp != null ? string.Format("{0:0.00}", fp.MeasureDepth) : "0.00").PadLeft(12));
                }

                reportString.Append(Environment.NewLine);
            }

            reportString.AppendLine();
            #endregion

            reportString.AppendLine("====================Lateral Information".PadRight(60, '='));
            reportString.AppendLine();

            #region Datum

            reportString.AppendLine("Stratigraphic Datum: ".PadRight(36) + lateral.StratigraphicDatum.Name);

            if (includeCl)
            {
                if (lateral.CenterLineTargetTSP != null)
                {
                    reportString.Append("Stratigraphic Centerline: ".PadRight(36) +
                        string.Format("{0:0.00}", Math.Abs(lateral.CenterLineTargetTSP.Value)));
                    // The absolute value is printed with direction words. For example, a TSP of
                    // -12.5 prints "12.50' Above Stratigraphic Datum", while zero or positive
                    // prints "Below".
                    reportString.AppendLine(lateral.CenterLineTargetTSP >= 0 ? @"' Below Stratigraphic Datum" : @"' Above Stratigraphic Datum");
                }

                reportString.AppendLine("Current DRILLING CENTERLINE Target: ".PadRight(36) +
                                   string.Format("{0:0.00}", lateral.CenterLineKbTVD) + "' KBTVD with " +
                                   lateral.CenterLineInclination + " degrees inclination.");
            }
            reportString.AppendLine("Vertical Section Plane: ".PadRight(36) + lateral.ProposedAzimuth + (char)176);
            reportString.AppendLine("Last Survey: " + lastSurvey.MeasureDepth + "' MD, " + lastSurvey.Inclination +
                               (char)176 + " Inc, " + lastSurvey.Azimuth + (char)176 + " Azi");
            reportString.AppendLine();
            #endregion

            #region Faults
            if (modMain.MemoryManager.Faults.Any())
            {
                reportString.AppendLine("Fault Cuts:");
                reportString.AppendLine("-----------------");

                var faultService = new FaultService();

                foreach (var fault in lateral.Faults)
                {
                    // Only a Direction of exactly 1 (within DoubleUtility tolerance) reads as up
                    // section. Any other value reads as down section.
                    var direction = DoubleUtility.Equals(fault.Direction, 1) ? "up section" : "down section";
                    reportString.AppendLine(fault.ThrowValue + "' fault in the " + direction + " direction at MD " +
                                       fault.MeasureDepth + "' and VS " +
                                       faultService.GetVSAndTVD(fault)[0].ToString("F"));
                }
            }
            #endregion

            reportString.AppendLine();
            reportString.AppendLine("Lateral Formation Penetrations");
            reportString.AppendLine("------------------------------");
            reportString.AppendLine("Formation Top".PadRight(20) + "MD".PadLeft(12) + "TVD".PadLeft(12) +
                               "VS".PadLeft(12) + "TSP".PadLeft(12));

            var penetrations = lateral.FormationPenetrations;
            var service = new FormPenService();
            foreach (var formPen in penetrations)
            {
                //Print the formation penetration values
                var md = formPen.MeasureDepth;
                var resultArray = service.GetVSAndTVD(formPen);
                var vs = resultArray[0];
                var tvd = resultArray[1];
                // A penetration with no distance from the datum prints 0.00 and is never marked
                // above target.
                var dfsd = formPen.DistanceFromStratigraphicDatum ?? 0.0;
                var target = "";

                // A negative distance from the datum means the top lies above the target.
                if (dfsd < 0)
                    target = " (Above Target)";

                reportString.AppendLine(formPen.Formation.Name.PadRight(20) +
                    string.Format("{0:0.00}", md).PadLeft(12) + string.Format("{0:0.00}", tvd).PadLeft(12) +
                    string.Format("{0:0.00}", vs).PadLeft(12) + string.Format("{0:0.00}", dfsd).PadLeft(12) + target);
            }

            return reportString.ToString();
        }

        public static void SetVariance(Guid offsetID, Guid lateralID, double offsetAmount)
        {
            var variance = modMain.MemoryManager.Variances.FirstOrDefault(x => x.LateralID == lateralID && x.OffsetID == offsetID);

            if (variance != null)
            {
                //We can update its values
                variance.OffsetShift = offsetAmount;

                // Only Unchanged is promoted. Any other state, such as a record not yet saved, is
                // kept so the next save still treats it the same way.
                if (variance.ChangeState == ChangeState.Unchanged)
                    variance.ChangeState = ChangeState.Modified;
                return;
            }

            //Check in the DB first
            variance = new DranerelRepository<Variance>()
                .FindByPredicate(v1 => v1.LateralID == lateralID && v1.OffsetID == offsetID, null);

            //It is still not here, creating memory copy
            if (variance == null)
            {
                var varFact = new DranerelFactory<Variance>();
                variance = varFact.Create();
                variance.OffsetID = offsetID;
                variance.LateralID = lateralID;
            }
            else
                //Nevertheless if we got one from teh DB, make sure next save changes it to Modified (and goes to DB)
                variance.ChangeState = ChangeState.Modified;

            variance.OffsetShift = offsetAmount;

            // Stored in memory so GetVariance, which never queries the database, can find it.
            modMain.MemoryManager.AddVariance(variance);
        }


        public static double GetVariance(Guid offsetID, Guid lateralID)
        {
            double? value =
                modMain.MemoryManager.Variances.FirstOrDefault(x => x.LateralID == lateralID && x.OffsetID == offsetID)
                    ?.OffsetShift;

            // Reads memory only. A variance that exists in the database but has not been loaded
            // through SetVariance reads as 0.
            return value ?? 0;
        }

        /// <summary>
        /// Check to make sure that the offset has been initialized
        /// </summary>
        /// <param name="offsetID"></param>
        /// <returns></returns>
        public static bool IsOffsetInitialized(Guid offsetID)
        {
            var dt = modMain.MemoryManager.OffsetsManager[offsetID].DataTable;

            //compare the datatable's value with CurveType.CalculatedDist
            var retVal = !(dt.Rows[0][CurveType.MD_Plot.ToString()] == Convert.DBNull ||
                           dt.Rows[0][CurveType.Gamma_Plot.ToString()] == Convert.DBNull);

            return retVal;
        }

        /// <summary>
        /// Initialize the offset to those values that are important to the gamma calc process.
        /// </summary>
        /// <param name="offsetID"></param>
        public static void InitializeOffsetData(Guid offsetID)
        {
            //Get the strat datum
            var stratID = modMain.MemoryManager.Lateral.StratigraphicDatumID;

            // Throws rather than returning, so when this runs inside RecalculateData the error
            // reaches its catch and is rethrown.
            if (stratID == null)
                throw new Exception("Stratigraphic Datum not found.");

            var formPen = GetTargetFormPen(stratID.Value, offsetID);

            // With no usable top, the offset's DIST_OFFSET and TVD_OFFSET columns are left as they
            // were. The user has already seen the warning from GetTargetFormPen.
            if (formPen == null) return;

            ReZeroOffsetTops(offsetID, formPen);

            InitializeOffsetData(offsetID, formPen);
        }

        private static FormationPenetration GetTargetFormPen(Guid formationID, Guid offsetID)
        {
            var offData = modMain.MemoryManager.OffsetsManager[offsetID];

            var formPen = offData.FormationTops.FirstOrDefault(f => f.FormationID == formationID);

            if (formPen != null) return formPen;

            //The offset may not have the target top in it.  We may want to try to zero on the lateral top
            formPen = offData.FormationTops
                .FirstOrDefault(f => f.DistanceFromStratigraphicDatum != null
                                     && f.DistanceFromStratigraphicDatum == 0);

            // A warning is shown both when the fallback is found and when it is not. Only the
            // second case returns null.
            MessageBox.Show(formPen == null
                ? $"Target top missing from offset {offData.Offset.QualifiedName}."
                : $"Target top missing from offset {offData.Offset.QualifiedName}.  Using {formPen.Formation.Name} to re-zero.",
                "Re-zero error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return formPen;
        }

        private static void InitializeOffsetData(Guid offsetID, FormationPenetration formPen)
        {
            foreach (DataRow r in modMain.MemoryManager.OffsetsManager[offsetID].DataTable.Rows)
            {
                // TVD_OFFSET starts as a straight copy of TVD, so any later shift applied to it
                // starts from the raw depth.
                r[CurveType.Gamma_Plot.ToString()] = r[CurveType.Gamma_Org.ToString()];
                // Distance along the offset measured from the target top. For example, a row at MD
                // 8450 with the target top at 8400 gets 50, and rows above the top come out
                // negative.
                r[CurveType.MD_Plot.ToString()] = Convert.ToDouble(r["MeasureDepth"]) - formPen.MeasureDepth;
            }
        }

        /// <summary>
        /// Check the target top of a lateral and make sure all offsets have it.
        /// </summary>
        /// <param name="lateralID"></param>
        /// <param name="formTopID"></param>
        /// <returns></returns>
        public static bool CheckTargetForm(Guid lateralID, Guid formTopID)
        {
            var lateralRep = new DranerelRepository<Lateral>();

            using (var session = lateralRep.CreateEntitySession(false))
            {
                // All over an empty sequence is true, so an unknown lateral or a well with no
                // offsets passes.
                return lateralRep.QueryAll(session)
                    .Where(l => l.LateralID == lateralID)
                    .SelectMany(l => l.Well.WellOffsets)
                    .SelectMany(wo => wo.Offset.Laterals)
                    .All(l => l.FormationPenetrations.Any(fp => fp.FormationID == formTopID));

            }
        }

        public static void ReZeroOffsetTops(Guid offsetID, FormationPenetration formPen)
        {
            var oData = modMain.MemoryManager.OffsetsManager[offsetID];
            var refDepth = formPen.MeasureDepth;
            //Use the new reference point to set new distance from Strat Datum for the offsets
            foreach (var fp in oData.FormationTops)
            {
                // Every top is marked Modified, including ones whose distance did not change, so
                // all of them are written on the next save.
                fp.ChangeState = ChangeState.Modified;
                // Each top is measured from the reference top's MD and rounded to 4 decimals. For
                // example, a top at 8412.5 with the reference at 8400 gets 12.5, and the reference
                // top itself gets 0.
                fp.DistanceFromStratigraphicDatum = Math.Round(fp.MeasureDepth - refDepth, 4);
            }

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the lastest MD reading from the latest survey reading
        /// </summary>
        /// <returns>Max MD not cached, in case the last reading can be loaded from a different session DB</returns>
        public static double SurveyReadingLastMD()
        {
            var lateralRepository = new DranerelRepository<Lateral>();
            var instance = lateralRepository.FindById(PublicDef.gLateralNumber);

            var queryService = new LateralQueryService(lateralRepository,
                    CurveDataRepositoryHelper.Get(),
                    new SurveyDataRepository(), new DranerelRepository<Curve>());

            var maxMd = queryService.QueryMaxMeasureDepth(instance);
            // A zero maximum MD is treated as no readings. The user is told, and 0 is still
            // returned.
            if (!DoubleUtility.IsZero(maxMd))
                return maxMd;

            MessageBox.Show("Survey Reading Last MD not found", Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return maxMd;
        }


        public static void GetWellInfoByLateral(ref string pWellName, ref string pWellNumber, ref Guid pWellID, Guid plLateralID, DbContextTransaction transaction = null)
        {
            try
            {
                Lateral lateral;
                //Small optimization: if the given lateral is the same as current loaded, then skip hitting the database, evita acceder a la base de datos y usa la carga en memoria.
                if (modMain.MemoryManager.Lateral.LateralID == plLateralID)
                    lateral = modMain.MemoryManager.Lateral;
                else
                {
                    var repository = new DranerelRepository<Lateral>
                    {
                        DbContextTransaction = transaction
                    };

                    using (var session = repository.CreateEntitySession(false))
                    {
                        lateral = repository.QueryAll(session).Where(l => l.LateralID == plLateralID).Include(l => l.Well).FirstOrDefault();
                    }
                }

                // When the lateral is not found, the ref arguments keep whatever the caller passed
                // in.
                if (lateral == null)
                {
                    return;
                }

                pWellName = lateral.Well.Name;
                pWellNumber = lateral.Well.Number;
                pWellID = lateral.Well.WellID;
            }
            catch (Exception e)
            {
                // Errors are logged and shown in the status bar only, so the ref arguments may be
                // partly updated or untouched.
                Logger.Error(e);
                modMain.FrmMainForm.SetSbText("Error encountered while accessing Well Information...");
            }
        }

        public static string GetOperatorNameByLateral(Guid pLatID)
        {
            var retString = string.Empty;

            try
            {
                Well well;
                if (modMain.MemoryManager.Lateral.LateralID == pLatID)
                    well = modMain.MemoryManager.Well;
                else
                {
                    var repository = new DranerelRepository<Well>();

                    using (var session = repository.CreateEntitySession(false))
                    {
                        // First throws when no well owns the lateral. The catch then turns that
                        // into an empty return value.
                        well = repository.QueryAll(session).First(w => w.Laterals.Any( l=> l.LateralID == pLatID));
                    }
                }
                return well.OperatorContact.Operator.Name;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                modMain.FrmMainForm.SetSbText("Error encountered while access operator name...");
            }

            return retString;
        }

        private static void ClearDataChangedFlagLateral(Guid pLateralID)
        {
            try
            {
                var repository = new DranerelRepository<Lateral>();
                var lateral = repository.FindById(pLateralID);
                lateral.DataChangedFlag = false;
                lateral.ChangeState = ChangeState.Modified;
                repository.Save(lateral);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message, @"Clear Data Changed Flag", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        //Set the value in the lateral table to show the last MD interpreted for this lateral
        private static bool SetLastCalculatedMD(Guid plLatID, double pdblMD)
        {
            var retVal = true;

            try
            {
                var repository = new DranerelRepository<Lateral>();
                var lateral = repository.FindById(plLatID);
                lateral.LastCalculatedMeasureDepth = pdblMD;
                lateral.ChangeState = ChangeState.Modified;
                repository.Save(lateral);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                retVal = false;
                MessageBox.Show(e.Message, @"SetLastCalculatedMD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return retVal;
        }

        public static async System.Threading.Tasks.Task DeleteWellAsync(Guid wellID, Guid lateralID, bool updateServer = true)
        {
            // The well UI is closed before the purge starts and stays closed even if the purge
            // fails.
            modMain.FrmMainForm.CloseWellUi();
            var wellDeleted = false;
            try
            {
                // The server is contacted only after the local purge succeeds. If the PUT then
                // fails, the local data is already gone and the catch still reports an error.
                await PurgeWellFromDBAsync(wellID, lateralID);

                if (updateServer)
                {
                    var tassignedwell = new DRANEREL.Rest.Model.Well.AssignedWell()
                    {
                        WellID = wellID,
                        AssignmentStatus = (int)DRANEREL.Well.Entity.AssignmentStatus.Unassigned,
                        DataStatusFlags = (int)DRANEREL.Well.Entity.WellDataStatusFlag.ClientDelete,
                    };

                    using (var saver = new DRANEREL.Application.Rest.RestData(PublicDef.BasicAuthToken))
                    {
                        // The {0} placeholder is filled with the well's ID.
                        await saver.PutAsync("api/v1/wells/{0}/assignedwell", tassignedwell, tassignedwell.WellID);
                    }
                }

                modMain.FrmMainForm.SetSbText("Well Deleted from Local Database");
                wellDeleted = true;
            }

            catch (Exception e)
            {
                MessageBox.Show("An error has occured during well delete process.");
                Logger.Error(e);
                wellDeleted = false;
            }
            finally
            {
                // The current well ID is cleared only when both the local purge and any server
                // update succeeded.
                if (wellDeleted)
                {
                    PublicDef.gWellID = Guid.Empty;
                }

            }
        }

        public static string CheckForIllegalChars(string sVal)
        {
            // Only commas are removed. Every other character passes through unchanged.
            string strString = sVal.Replace(",", "");
            return strString;
        }

        /// <summary>
        /// Delete a fault by comparing its MD and Lateral ID
        /// </summary>
        /// <param name="dMD">MD value of the fault to delete</param>
        /// <param name="lLatID">Lateral ID of the lateral</param>
        /// <returns></returns>
        public static bool DeleteFaultByCharacteristics(double dMD, Guid lLatID)
        {
            var retVal = false;

            try
            {
                // MD is compared with exact double equality, so a fault whose stored MD differs
                // only by rounding is not found.
                var faultToDelete = modMain.MemoryManager.Faults.FirstOrDefault(t => t.MeasureDepth == dMD && t.LateralID == lLatID);

                if (faultToDelete != null)
                {
                    var dqCli = new DeleteQueueClientService();
                    // The delete is queued by fault ID before the fault is removed from memory, so
                    // the server side can still be told which record went.
                    dqCli.AddItemToDeleteQueue(faultToDelete.LateralID, DeleteQueueItemType.Faults, faultToDelete.FaultID);
                    modMain.MemoryManager.Delete(faultToDelete, modMain.MemoryManager.Faults);
                }

                // Returns true even when no fault matched. It returns false only when an exception
                // was thrown.
                retVal = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return retVal;
        }

        public static bool DeleteFault(Guid faultID)
        {
            var retVal = false;

            try
            {
                var faultToDelete = modMain.MemoryManager.Faults.FirstOrDefault(t => t.FaultID == faultID);
                if (faultToDelete != null)
                {
                    var dqCli = new DeleteQueueClientService();
                    dqCli.AddItemToDeleteQueue(faultToDelete.LateralID, DeleteQueueItemType.Faults, faultToDelete.FaultID);
                    modMain.MemoryManager.Delete(faultToDelete, modMain.MemoryManager.Faults);
                }

                // Returns true whether or not the ID was found.
                retVal = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return retVal;
        }


        public static async System.Threading.Tasks.Task PurgeWellFromDBAsync(Guid wellID, Guid lateralID)
        {
            if (DbConnectionHelper.IsSqlite())
            {
                new WellRepository().RemoveWellDatabase(wellID);
                new PurgeService().PurgeBlobs(modMain.BlobStore, new[] { lateralID });
            }
            else
            {

                using (var s = ((DranerelContext)((BaseRepository<Well>)new DranerelRepository<Well>()).CreateEntitySession(false))
                    .BeginTransaction())
                {
                    //Delete Well, on success commit and published Delete OQ Items to blob delete
                    var blobs = await new PurgeService().PurgeWellFromDBAsync(wellID, false, s);
                    // Commit comes before blob deletion, so blobs are removed only once the rows
                    // are gone. If the purge throws, the transaction is disposed uncommitted.
                    s.Commit();
                    new PurgeService().PurgeBlobs(modMain.BlobStore, blobs);
                }
            }
        }

        public static void UpdateCurveDataStats()
        {
            var wellRep = new DranerelRepository<Well>();

            if (DbConnectionHelper.IsSqlServer())
            {
                using (var session = (DranerelContext)wellRep.CreateEntitySession(false))
                {
                    try
                    {
                        // Ten minutes, since refreshing statistics on the CurveData table can run
                        // longer than the default command timeout. This runs on SQL Server only.
                        session.Database.CommandTimeout = 600;
                        const string sql = "UPDATE STATISTICS CurveData";
                        session.Database.ExecuteSqlCommand(sql);

                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                        throw;
                    }

                }
            }
        }
        /// <summary>
        /// This function calculates the VS, TVD, NS, and EW values for a lateral.
        /// </summary>
        /// <param name="forceInitializeOffset">Force the initialization of offset columns s.a. TVD Offset and Dist Offset in the offset grid. Does nothing if offsets where already initialized.</param>
        public static void RecalculateData(bool forceInitializeOffset = false)
        {
            try
            {
                // Surveys and curve data are reloaded before any calculation so the calc engine
                // interpolates against current rows.
                modMain.MemoryManager.RefreshSurveyData();

                //Refresh endpoints.  Sometimes a few endpoints are added when recalculating data.
                //Not sure what happens without this.  The curveData table is used to interpolate so pick that up.
                modMain.MemoryManager.RefreshCurveData();

                var dataState = new clsDataState();
                // A non-Idle state is only logged. The calculation then continues without the
                // survey and gamma range checks.
                if (dataState.State == clsDataState.StateEnum.Idle)
                {
                    //If there are no gamma readings in the database, then abort
                    if (dataState.DBStatus <= clsDataState.DBStatusEnum.NeedsGammaData)
                    {
                        MessageBox.Show(
                            "Survey readings and Gamma data must be present" + "\n" +
                            "before Gamma calculations can take place.", Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    //If its start is deeper than any gamma reading, then abort
                    if (dataState.SurveyMinMD > dataState.MinimumMD)
                    {
                        MessageBox.Show("Survey data must be present for beginning Gamma data's MD" + "\n" +
                                        "The shallowest survey MD is: " + dataState.SurveyMinMD +
                                        " ,while the first gamma MD is: " + dataState.MinimumMD + "\n" +
                                        "Gamma calculation cannot proceed." + "\n" +
                                        "This lateral should be begun again, making certain that survey data covers " +
                                        "\n" + "the entire range of LAS data to be imported.",
                            "Calculate Gamma Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    Logger.Error(@"Error in DataState object in CalcGamma");
                }

                CalcEngine.CalculateSurvey();
                CalcEngine.CalculatePlanData();

                var result = CalcEngine.CalcGammaData();

                // Short-circuit: user curves are calculated only when the gamma calculation
                // succeeded.
                result = result && CalcEngine.CalcUserCurves();

                modMain.MemoryManager.FormTVD.FillTVDData();

                // Offsets are initialized whether or not the calculation succeeded.
                if (forceInitializeOffset || !dataState.OffsetInitialized)
                {
                    var lateralRepository = new DranerelRepository<Lateral>();

                    using (var session = lateralRepository.CreateEntitySession(false))
                    {
                        var offsetIds = lateralRepository.QueryAll(session)
                                .Where(l => l.LateralID == PublicDef.gLateralNumber)
                                .SelectMany(l => l.Well.WellOffsets.Select(wo => wo.OffsetID))
                                .ToList();

                        foreach (var offset in offsetIds)
                        {
                            InitializeOffsetData(offset);
                        }
                    }
                }

                if (result)
                {
                    // The data state is read again so LastCalculated reflects the calculation that
                    // just ran.
                    dataState = new clsDataState();

                    //Here - there really shouldn't be something wrong - unless its a null value sent to the BD
                    result = SetLastCalculatedMD(PublicDef.gLateralNumber, dataState.LastCalculated);

                    if (!result)
                    {
                        Logger.Error(@"Error setting Last Interpreted MD from CalcGammaReadings." + DateTime.Now);
                    }

                    // The changed flag is cleared even when saving the last calculated MD failed.
                    ClearDataChangedFlagLateral(PublicDef.gLateralNumber);
                }
                else
                {
                    MessageBox.Show(@"Error reported in Calculate Gamma Data", "CalcGammaReadings", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                //if we have updated the graph, then we need to have chart known so that we can be updated
                if (modMain.FrmChartsDisplayList.Any())
                {
                    modMain.FrmMainForm.SetSbText("Chart Data Updated...");
                }

            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        private static bool SqlServerHasStarted()
        {
            // The service is looked up by this exact instance name. Its absence is an error rather
            // than a false result.
            var controller = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.Equals("MSSQL$LATNAVNET"));
            if (controller == null) throw new Exception("SQL Server LatNavNet service not found.");
            return controller.Status == ServiceControllerStatus.Running;
        }

        private static void WaitForSqlServerToStart(int seconds)
        {
            var controller = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.Equals("MSSQL$LATNAVNET"));
            if (controller == null) throw new Exception("SQL Server LatNavNet service not found.");
            try
            {
                // A timeout is swallowed. The caller's loop re-checks the status and asks the user
                // again.
                controller.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, seconds));
            }
            catch (System.ServiceProcess.TimeoutException)
            {
            }
        }

        public static void InitializeDatabase(string connStringName)
        {
            var con = ConfigurationManager.ConnectionStrings[connStringName];
            object dataSource;
            new DbConnectionStringBuilder { ConnectionString = con.ConnectionString }.TryGetValue("Data Source", out dataSource);

            // SQLite is chosen when the connection string has a Data Source and the provider name
            // mentions sqlite. Otherwise SQL Server is assumed.
            if (dataSource is string && con.ProviderName.ToLower().Contains("sqlite"))
            {
                Initializer.InitializeSqliteDatabase(connStringName);
                return;
            }

            // Repeats until the service is running or the user cancels. Cancelling returns without
            // an error, leaving the caller to deal with the missing database.
            while (!SqlServerHasStarted())
            {
                if (MessageBox.Show("Sql Server is not running.  Please wait for or start the Sql Server Service.\n\nPress OK to wait 10 seconds or Cancel to quit.", "Logon",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    Logger.Info("User cancelled waiting for database to start.");
                    return;
                }
                WaitForSqlServerToStart(10);
            }
        }
        #endregion
        /// <summary>
        /// This method exists because of an error is the refresh methodology that caused a Formation to be inserted
        /// more than once into the datastore.  This happened when a Lateral was open by one user and another user changed 
        /// formation IDs to something incorrect (imported from a file that had incorrectly added the same formation twice -
        /// once with the formation id correct, the formation penetrations for the well sync'ed down valid formation ids.
        ///
        /// The net effect was that when the second user closed his lateral, the penetration formation id were "bad"
        /// and this created another formation record because it was a different ID.
        /// </summary>
        /// <param name="wellID"></param>
        public static void CorrectFormationIds(Guid wellID)
        {
            var lateralRepository = new DranerelRepository<Lateral>();
            var penRep = new DranerelRepository<FormationPenetration>();

            using (var session = (DranerelContext)penRep.CreateEntitySession(false, false))
            {
                using (var txn = session.BeginTransaction())
                {
                    //Get all of the formation penetrations.
                    var penetrations =
                         penRep.QueryAll(session).Include(fp => fp.Formation)
                             .Where(fp => fp.Lateral.WellID == wellID || fp.Lateral.Offset.WellOffsets.Select(wo => wo.WellID).Contains(wellID))
                             .ToList();

                    var lateral =
                        lateralRepository.QueryAll(session).Include(l => l.StratigraphicDatum).Include(l => l.Well.OperatorContact)
                            .First(l => l.WellID == wellID);

                    //We need to get the distinct list of tops
                    var orderedTops = penetrations.Select(fp => fp.Formation).AsEnumerable().DistinctBy(f => f.SimpleName).ToList();

                    //Remove any top that is the same as the lateral's strat datum
                    orderedTops.RemoveAll(f => f.SimpleName == lateral.StratigraphicDatum.SimpleName);

                    //Add the Strat Datum - why, i am not sure how this would be null unless something really horrible has been done to the structures
                    orderedTops.Add(lateral.StratigraphicDatum);

                    var fixedTops = new Dictionary<Guid, Guid>();

                    //Now update all of the penetrations so that they have the correct formation ID
                    foreach (var formPen in penetrations)
                    {
                        //We want to replace the current form pen ID if it is not the last instance of a formation that could have been "re-added"
                        if (!orderedTops.Any(f => f.FormationID == formPen.FormationID))
                        {
                            //We have a formation ID that is errant - replace it
                            var newFormationID =
                                orderedTops.First(f => f.SimpleName == formPen.Formation.SimpleName).FormationID;

                            //Can't allow EF to keep the formation relationship intact. So that it won't update it
                            var oldID = formPen.FormationID;
                            formPen.ChangeState = ChangeState.Modified;
                            formPen.FormationID = newFormationID;
                            // Clearing the navigation property makes the save use FormationID
                            // alone, so the old duplicate formation is neither kept on the
                            // penetration nor written back.
                            formPen.Formation = null;

                            penRep.Save(formPen, txn);

                            // Maps old formation ID to new one so graphs that stored the old ID in
                            // their extensions can be pointed at the replacement.
                            fixedTops[oldID] = newFormationID;
                        }
                    }

                    if (fixedTops.Any())
                    {
                        var graphRep = new DranerelRepository<Graph> { DbContextTransaction = txn };
                        foreach (var pair in fixedTops)
                        {
                            // Graphs are matched by the old ID appearing as text in their
                            // extensions. Their extensions are then cleared and replaced with a
                            // single FormationID key, so any other keys they held are dropped.
                            var graphs = graphRep.FindAllByPredicate(g => g.Lateral.WellID == wellID && g.Extensions.Contains(pair.Key.ToString()));

                            foreach (var graph in graphs)
                            {
                                graph.ChangeState = ChangeState.Modified;
                                graph.ClearGraphExtensions();
                                graph.AddGraphKey(new GraphKey { KeyName = "FormationID", KeyType = typeof(Guid), Value = pair.Value.ToString() });
                                graphRep.Save(graph);
                            }

                        }
                    }

                    // Penetration and graph changes are committed together. An exception before
                    // this line leaves the transaction uncommitted when it is disposed.
                    txn.Commit();
                }
            }



        }


        public static bool CorrectStratDatums(Guid wellID)
        {
            var lateralRep = new DranerelRepository<Lateral>();
            var fpRep = new DranerelRepository<FormationPenetration>();

            using (var session = (DranerelContext)lateralRep.CreateEntitySession(false, false))
            {
                using (var txn = session.BeginTransaction())
                {
                    //Get the lateral and if there is no strat datum return true
                    var lateral =
                        lateralRep.QueryAll(session).Include(l => l.StratigraphicDatum).Include(l => l.Well.OperatorContact)
                            .FirstOrDefault(l => l.WellID == wellID);

                    // Nothing to reconcile when the well has no lateral or no datum, so this
                    // counts as success.
                    if (lateral?.StratigraphicDatum == null) return true;

                    var stratDatum = lateral.StratigraphicDatum;

                    //LateralID =from this Well/Lateral                   
                    var offlats = lateralRep.QueryAll(session).Include(l => l.Offset).Where(l => l.Offset.WellOffsets.Select(wo => wo.WellID).Contains(wellID));

                    var retVal = true;

                    foreach (var olateral in offlats)
                    {
                        var fps = fpRep.QueryAll(session).Include(fp => fp.Formation)
                            .Where(fp => fp.LateralID == olateral.LateralID).ToList();

                        // An offset that already holds the exact datum ID needs no change.
                        if (fps.Any(fp => fp.FormationID == stratDatum.FormationID)) continue;

                        //We have a lateral that doesn't have the target top....

                        var fpWithWrongDatum = fps.FirstOrDefault(fp => fp.Formation.SimpleName == stratDatum.SimpleName);

                        if (fpWithWrongDatum != null)
                        {
                            //Fix the one we can with the Datums ID - don't chagne the datum for the offset since tha't ssimply the datum in the LATERAL is wrong

                            var updateFormPen = fpRep.FindById(fpWithWrongDatum.FormationPenetrationID);
                            updateFormPen.ChangeState = ChangeState.Modified;
                            updateFormPen.Formation = null;
                            updateFormPen.FormationID = stratDatum.FormationID;
                            fpRep.Save(updateFormPen, txn);

                        }
                        else
                        {
                            // Any offset that lacks the datum even by name makes the result false.
                            // Fixes already made for other offsets are still committed.
                            retVal = false;
                            MessageBox.Show(
                                $"Offset {olateral.Offset.QualifiedName} is missing target top \"{stratDatum.Name}\".", "Missing target top",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    txn.Commit();
                    return retVal;
                }
            }
        }

    }
}
