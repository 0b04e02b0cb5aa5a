/*
 * Copies offset data for a set of laterals from the REST service into the local database under a
 * caller-supplied transaction. Formations, formation penetrations, curves and curve variables are
 * fetched per lateral, and any formation that is referenced but not yet loaded is then fetched by
 * ID. A second pass pulls the datum rows for every gathered curve. The entities are saved in a
 * fixed order on the shared transaction, ending with curve data written in bulk per lateral, while
 * progress is reported between progressStart and progressEnd.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DRANEREL.Application.Rest;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Well;
using DRANEREL.DataMapper.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;
using System.Data.Entity;
using DRANEREL.Infrastructure;

namespace LatNavNet.DataProxy
{
	public class Operations
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(Operations));
		/// <summary>
		/// backgroundProcess must allow progress reports, since BackgroundWorker.ReportProgress
		/// throws InvalidOperationException when WorkerReportsProgress is false.
		/// </summary>
		public static async Task GetOffsetDataAsync(IEnumerable<Lateral> offsetLaterals,
			DbContextTransaction txn, BackgroundWorker backgroundProcess, int progressStart, int progressEnd)
		{
			try
			{
				#region Load Offsets
				List<Curve> curves = new List<Curve>();
				List<CurveVariable> curveVariables = new List<CurveVariable>();
				List<CurveDatum> curveData = new List<CurveDatum>();
				List<FormationPenetration> formationPenetrations = new List<FormationPenetration>();
				List<Formation> formations = new List<Formation>();
				backgroundProcess.ReportProgress(progressStart, "Getting offset lateral data...");
				using (RestData _loader = new RestData(PublicDef.BasicAuthToken))
				{
					foreach (Lateral lateral in offsetLaterals)
					{
						formationPenetrations.AddRange(await _loader.GetEntitiesAsync<FormationPenetration, DRANEREL.Rest.Model.Well.FormationPenetration>
							("api/v1/laterals/{0}/formationpenetrations", new FormationPenetrationMapper(), lateral.LateralID));
						formations.AddRange(await _loader.GetEntitiesAsync<Formation, DRANEREL.Rest.Model.Well.Formation>
							("api/v1/laterals/{0}/formations", new FormationMapper(), lateral.LateralID));
						curves.AddRange(await _loader.GetEntitiesAsync<Curve, DRANEREL.Rest.Model.Well.Curve>
							("api/v1/laterals/{0}/curves", new CurveMapper(), lateral.LateralID));
						curveVariables.AddRange(await _loader.GetEntitiesAsync<CurveVariable, DRANEREL.Rest.Model.Well.CurveVariable>
							("api/v1/laterals/{0}/curveVariables", new CurveVariableMapper(), lateral.LateralID));

						// The formations list grows across laterals, so formations loaded for
						// earlier laterals also count as found here.
						List<Guid> foundFormIds = formations.Select(f => f.FormationID).ToList();
						// A penetration whose formation did not come back in the list call is
						// queued for a fetch by ID, as is the lateral's stratigraphic datum
						// formation.
						List<Guid> missingFormIds = formationPenetrations.Where(fp => !foundFormIds.Contains(fp.FormationID)).Select(fp => fp.FormationID).ToList();
						if (lateral.StratigraphicDatumID != null && !foundFormIds.Contains(lateral.StratigraphicDatumID.Value))
							missingFormIds.Add(lateral.StratigraphicDatumID.Value);
						// Several penetrations of one formation queue the same ID more than once,
						// so one formation can be fetched repeatedly; the DistinctBy at save time
						// removes these repeats.
						foreach (Guid missingFormId in missingFormIds)
						{
							formations.Add(await _loader.GetEntityAsync<Formation, DRANEREL.Rest.Model.Well.Formation>(
								"api/v1/laterals/{0}/formations/{1}", new FormationMapper(), lateral.LateralID, missingFormId));
						}
					}
				}

				// Integer division over one slot per curve plus two save slots, e.g. start 10, end
				// 50 and 3 curves give 40 / 5 = 8, so the reports land at 18, 26, 34, then 42.
				// With no curves the divisor is still 2.
				int step = (progressEnd - progressStart) / (curves.Count + 2);
				int progress = progressStart;
				using (RestData _loader = new RestData(PublicDef.BasicAuthToken))
				{
					foreach (Curve curve in curves)
					{
						// The += runs before the report, so the first curve already shows
						// progressStart + step.
						backgroundProcess.ReportProgress(progress += step, $"Getting offset curve data for {curve.Name}...");
						var data = (await _loader.GetEntitiesAsync<CurveDatum, DRANEREL.Rest.Model.Well.CurveDatum>
								("api/v1/curves/{0}/curvedatum", new CurveDatumMapper(), curve.CurveID)).ToList();
						data.ForEach(cd => cd.Curve = curve);
						curveData.AddRange(data);
					}
				}
				#endregion

				#region Save Offsets
				backgroundProcess.ReportProgress(progress += step, "Saving offset data...");
				var formationsRepo = new DranerelRepository<Formation>();
				formationsRepo.DbContextTransaction = txn;
				// Formations are written first, followed by penetrations, curves and curve
				// variables, all on the same transaction so a later failure can roll back every
				// insert.
				formationsRepo.InsertOrUpdateAll(formations.DistinctBy(f => f.FormationID), f => f.FormationID);
				var formationPenetrationsRepo = new DranerelRepository<FormationPenetration>();
				formationPenetrationsRepo.DbContextTransaction = txn;
				formationPenetrationsRepo.InsertOrUpdateAll(formationPenetrations, fp => fp.FormationPenetrationID);
				var curvesRepo = new DranerelRepository<Curve>();
				curvesRepo.DbContextTransaction = txn;
				curvesRepo.InsertOrUpdateAll(curves, c => c.CurveID);
				var curveVariablesRepo = new DranerelRepository<CurveVariable>();
				curveVariablesRepo.DbContextTransaction = txn;
				curveVariablesRepo.InsertOrUpdateAll(curveVariables, cv => cv.CurveVariableID);
				backgroundProcess.ReportProgress(progress, "Saving offset curve data...");
				var cdRepo = CurveDataRepositoryHelper.Get(txn);
				// Each datum is linked back to its curve by CurveID; First throws if no curve in
				// the list has that ID.
				curveData.ForEach(cd => cd.Curve = curves.First(c => c.CurveID == cd.CurveID));
				// Curve data is written per lateral because the bulk repository calls take the
				// lateral ID as their key.
				foreach (var group in curveData.GroupBy(cd => cd.Curve.LateralID))
				{
					List<CurveDatum> uploadData = group.ToList();
					CurveDataRepositoryDb repoDb = cdRepo as CurveDataRepositoryDb;
					// Only the database-backed repository merges the downloaded rows with rows
					// already stored for that lateral; other repositories receive the group
					// unchanged.
					if (repoDb != null)
						uploadData = repoDb.MergeToExisting(@group.Key, @group).ToList();
					try
					{
						// Any failure of the bulk insert is logged and the same rows are sent
						// through BulkUpdate instead.
						cdRepo.BulkInsert(@group.Key, uploadData);
					}
					catch (Exception e)
					{
						Logger.Error("Collision detected, switched to insert mode", e);
						cdRepo.BulkUpdate(group.Key, uploadData);
					}
				}
				#endregion
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				// A bare throw keeps the original stack trace after logging.
				throw;
			}
		}
	}
}
