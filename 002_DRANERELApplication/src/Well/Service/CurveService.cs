using DRANEREL.Application.Transfer.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;


namespace DRANEREL.Application.Well.Service
{
    public class CurveService
    {
        private readonly IEntityRepository<Curve> _curveRepository = new DranerelRepository<Curve>();

        /// <summary>
        /// Gets the user metric curves - these are the user load data metric curves. This does not include Gamma and Offset data.
        /// </summary>
        public IEnumerable<Curve> GetUserCurvesByLateralID(Guid lateralID)
        {
            return _curveRepository.FindAllByPredicate(c => c.LateralID == lateralID && (!c.IsCalculated || c.CurveType == CurveType.FalseGamma));
        }

        public IEnumerable<Curve> GetUserCurvesByOffsetID(Guid offsetID)
        {
            return _curveRepository.FindAllByPredicate(c => c.Lateral.OffsetID == offsetID && (!c.IsCalculated || c.CurveType == CurveType.FalseGamma));
        }

        /// <summary>
        /// Copies the curve data from >from< to >to< for the to.CurveType.
        /// </summary>
        /// <param name="from">The curve to copy the data from</param>
        /// <param name="to">The curve to copy the data to</param>
        /// <param name="startingDepth">The starting depth</param>
        /// <param name="txn"></param>
        public void CopyCurveData(Curve from, Curve to, double startingDepth, DbContextTransaction txn = null)
        {
            // Clears the target's own data of the same type from startingDepth down, so the copied
            // rows do not stack on top of old values.
            DeleteCurveData(to.LateralID, startingDepth, txn, to.CurveType);

            DeleteQueueClientService deleteClient = new DeleteQueueClientService();
            deleteClient.AddItemToDeleteQueue(from.LateralID, DeleteQueueItemType.CurveData, to.CurveID);

            ICurveDataRepository curveDataRepository = CurveDataRepositoryHelper.Get(txn);
            // Reads the source curve's data from startingDepth through int.MaxValue, which takes
            // every datum below the starting depth.
            IEnumerable<CurveDatum> fromCurveData = curveDataRepository.QueryAll(new[] { from.CurveID }, startingDepth, int.MaxValue);

            List<CurveDatum> curveDatumList = new List<CurveDatum>();

            to.Description = from.Description;
            to.Name = from.Name;
            to.ChangeState = ChangeState.Modified;

            // The target curve takes the source's name and description, so afterwards the two
            // share both; UpdateUserDataCurvesFromDataLoad matches curves on exactly that pair.
            new DranerelRepository<Curve> { DbContextTransaction = txn }.Save(to);

            DranerelFactory<CurveDatum> factory = new DranerelFactory<CurveDatum>();
            foreach (CurveDatum cd in fromCurveData)
            {
                // Each copied datum gets a fresh CurveDataID; only depth and value carry over, and
                // CurveID is set to the target.
                CurveDatum curveDatum = factory.CreateForBulkInsert(c => c.CurveDataID = Guid.NewGuid());
                curveDatum.CurveID = to.CurveID;
                curveDatum.Depth = cd.Depth;
                curveDatum.Value = cd.Value;
                curveDatumList.Add(curveDatum);
            }

            // Nothing is written for the data until this single bulk insert; an empty source range
            // inserts an empty list.
            curveDataRepository.BulkInsert(to.LateralID, curveDatumList);
        }

        #region CurveType Lists

        public static IEnumerable<CurveType> GetGammaReadingTableCurveTypes()
        {
            return new List<CurveType> { CurveType.WB_Gamma_Ray, CurveType.WB_VS_Gamma, CurveType.WB_TVD_Gamma, CurveType.WB_Adj_Gamma_Ray, CurveType.Dip, CurveType.Previous_Dip, CurveType.WB_Dip_TSP, CurveType.WB_Dip_Fault_TSP, CurveType.WB_Variance_From_TSP_0, CurveType.Density, CurveType.Resistivity, CurveType.User_Data_1, CurveType.User_Data_2, CurveType.Up_Log, CurveType.Down_Log, CurveType.N_S, CurveType.E_W, CurveType.C_Inclination, CurveType.C_Azimuth };
        }

        public static IEnumerable<CurveType> GetOffsetReadingTableCurvetypes()
        {
            return new List<CurveType> { CurveType.Gamma_Org, CurveType.MD_Plot, CurveType.Gamma_Plot, CurveType.MD_Prev, CurveType.Gamma_Prev };
        }

        #endregion

        /// <summary>
        /// Deletes the curve data, Starting at the given depth only. This DOES NOT delete the Curves themselves.
        /// </summary>
        /// <param name="curveTypes">The Curves to delete</param>
        /// <param name="txn">The database transaction</param>
        /// <param name="lateralID">The lateral ID.</param>
        /// <param name="startingAtDepth">The depth </param>
        public void DeleteCurveData(Guid? lateralID, double startingAtDepth, DbContextTransaction txn, params CurveType[] curveTypes)
        {
            // With no curve types there is nothing to select, so the method returns before opening
            // a session or touching the database.
            if (!curveTypes.Any())
            {
                return; // Come on man, climb off me!!
            }

            DranerelRepository<Curve> repository = new DranerelRepository<Curve> { DbContextTransaction = txn };
            using (DranerelContext context = (DranerelContext) repository.CreateEntitySession(false, true))
            {
                // Curves are loaded untracked and saved through SaveAll with ChangeState set,
                // rather than through change tracking on this context.
                List<Curve> curves =
                    repository
                        .QueryAll(context)
                        .AsNoTracking()
                        .Where(c => c.LateralID == lateralID && curveTypes.Contains(c.CurveType))
                        .ToList();

                foreach (Curve curve in curves)
                {
                    curve.ChangeState = ChangeState.Modified;
                    // Resetting the name to the curve type and the description to "Calculated
                    // Curve" or null drops any user-loaded label, so a cleared curve no longer
                    // matches a data-load curve by name and description.
                    curve.Name = curve.CurveType + "";
                    curve.Description = curve.IsCalculated ? "Calculated Curve" : null;
                }

                repository.SaveAll(curves);

                ICurveDataRepository curveDataRepository = CurveDataRepositoryHelper.Get(txn);
                foreach (Curve curve in curves)
                {
                    // Removes only data at or below startingAtDepth; the Curve rows themselves
                    // stay.
                    curveDataRepository.Delete(curve.CurveID, startingAtDepth, double.MaxValue);
                }
            }
        }

        public void ClearCurveData(Guid? lateralID, double startingAtDepth, DbContextTransaction txn, params CurveType[] curveTypes)
        {
            // Same early return and body as DeleteCurveData.
            if (!curveTypes.Any())
            {
                return; // Come on man, climb off me!!
            }

            DranerelRepository<Curve> repository = new DranerelRepository<Curve> { DbContextTransaction = txn };
            using (DranerelContext context = (DranerelContext)repository.CreateEntitySession(false, true))
            {
                List<Curve> curves =
                    repository
                        .QueryAll(context)
                        .AsNoTracking()
                        .Where(c => c.LateralID == lateralID && curveTypes.Contains(c.CurveType))
                        .ToList();

                foreach (Curve curve in curves)
                {
                    curve.ChangeState = ChangeState.Modified;
                    curve.Name = curve.CurveType + "";
                    curve.Description = curve.IsCalculated ? "Calculated Curve" : null;
                }

                repository.SaveAll(curves);

                ICurveDataRepository curveDataRepository = CurveDataRepositoryHelper.Get(txn);
                foreach (Curve curve in curves)
                {
                    curveDataRepository.Delete(curve.CurveID, startingAtDepth, double.MaxValue);
                }
            }
        }

        /// <summary>
        /// Updates the user data curves, with the data from the data load.
        /// 
        /// User Data Curves are:
        /// - CurveType.User_Data_1
        /// - CurveType.User_Data_2
        /// - CurveType.Resistivity
        /// - CurveType.Density
        /// 
        /// </summary>
        /// <param name="lateralIDs">The lateral IDs to apply the update to</param>
        /// <param name="startingDepth">The starting depth for the data</param>
        /// <param name="txn"></param>
        public void UpdateUserDataCurvesFromDataLoad(IEnumerable<Guid> lateralIDs, double startingDepth, DbContextTransaction txn)
        {
            IEnumerable<CurveType> userCurveTypes = GetUserDataCurveTypes();

            DranerelRepository<Curve> curveRepository = new DranerelRepository<Curve> { DbContextTransaction = txn };

            foreach (Guid id in lateralIDs)
            {
                // All of the lateral's curves are loaded once, so both the user curves and their
                // matching source curves come from this one list.
                List<Curve> curves = curveRepository.FindAllByPredicate(c => c.LateralID == id).ToList();


                // For each of the user curves, we need to find a matching non-user curve and update the user curve data to match
                foreach (Curve userDataCurve in curves.Where(c => userCurveTypes.Contains(c.CurveType)))
                {
                    // A source is another curve on the same lateral with the same name and
                    // description but a different type; the first match wins, and user curves
                    // without one are left unchanged.
                    Curve matchingCurve = curves.FirstOrDefault(c => c.Name == userDataCurve.Name && c.Description == userDataCurve.Description && c.CurveType != userDataCurve.CurveType);

                    if (matchingCurve != null)
                    {
                        // Each copy runs under the same txn, so all laterals commit or roll back
                        // together when a transaction is passed.
                        CopyCurveData(matchingCurve, userDataCurve, startingDepth, txn);
                    }
                }
            }
        }

        
        /// <summary>
        /// These are the curves we can use for the User Data Curves - so if we are going to update the curves we know we can use
        /// HighPPM
        /// Low PPM
        /// NumberOfShots
        /// Porosity
        /// </summary>
        public IEnumerable<CurveType> GetUserDataCurveTypes()
        {
            return new List<CurveType> { CurveType.User_Data_1, CurveType.User_Data_2, CurveType.Resistivity, CurveType.Density };
        }

        /// <summary>
        /// The gamma-name counts below are cached for five minutes per CurveService instance;
        /// starting at DateTime.Now leaves it to the null check to force the first query.
        /// </summary>
        private DateTime _lastCommonQuery = DateTime.Now;
        private IEnumerable<CommonCurveScore> _commonGRCurves;

        /// <summary>
        /// Picks the best gamma curve.
        /// </summary>
        public Curve PickGammaCurve(IEnumerable<Curve> curves)
        {
            // Base it on the most curves

            if (_commonGRCurves == null || _lastCommonQuery.AddMinutes(5) < DateTime.Now)
            {
                using (IEntitySession session = _curveRepository.CreateEntitySession(false, true))
                {
                    // Counts RawGamma curves by name across every lateral, e.g. names "GR" x12 and
                    // "GR_RAW" x3 give two scores.
                    _commonGRCurves =
                        _curveRepository.QueryAll(session).Where(c => c.CurveType == CurveType.WB_Gamma_Ray)
                            .GroupBy(c => c.Name)
                            .Select(g => new CommonCurveScore { CurveName = g.Key, Count = g.Count() }).ToList();
                    _lastCommonQuery = DateTime.Now;
                }
            }

            int maxScore = 0;
            Curve retCurve = null;

            foreach (Curve c in curves)
            {
                // A curve scores when its name starts with a common name, ignoring case, and only
                // if that count beats the best so far; with scores GR=12 and GR_RAW=3, "GR_RAW_2"
                // matches GR first and scores 12.
                CommonCurveScore score = _commonGRCurves.FirstOrDefault(com => c.Name.ToUpper().StartsWith(com.CurveName.ToUpper()) && com.Count > maxScore);
                if (score != null)
                {
                    retCurve = c;
                    maxScore = score.Count;
                }
            }

            // Null when the input is empty or no curve name starts with a known RawGamma name.
            return retCurve;
        }
    }
}
