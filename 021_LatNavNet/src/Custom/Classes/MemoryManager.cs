/*
 * Keeps one lateral's well, lateral, curves, faults, formation penetrations, survey and plan data,
 * variances, offsets and chart reports in memory, loads them through repositories, and writes them
 * back in a single database transaction. Initialize loads everything in order: entities, a
 * depth-keyed curve DataTable, offsets with the TSP0 depth, then report objects. Edits are
 * recorded through Change, Delete and the Add methods in three tracked lists. Persist saves those
 * lists and the loaded collections on a BackgroundWorker, and Cancel reloads and reverses them. A
 * form must hold the lock from AttemptLock before it calls Persist; the worker then releases the
 * lock and signals a ManualResetEvent that PersistNow and WaitForPersist block on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRANEREL.Application.Well.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.Strings;
using DRANEREL.Well.Entity;
using log4net;
using LatNavNet.Properties;
using DRANEREL.Well.Repository;
using LinqKit;

namespace LatNavNet.Custom.Classes {
  public class MemoryManager : DRANEREL.Application.IMemoryManager {
    private static readonly ILog Logger = LogManager.GetLogger(typeof(MemoryManager));

    /// <summary>
    /// Shared by the static LoadCurveDataTable and SaveCurveDataTable for tolerant comparisons of
    /// depths and curve values.
    /// </summary>
    private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

    /// <summary>
    /// Static references to columns of the current curve table, reassigned by SetDataTableColumns
    /// after every RefreshCurveData; a column whose curve type is not in the table is left null,
    /// because the DataColumnCollection string indexer returns null for an unknown name.
    /// </summary>
    public static class TableColumns {
      public static DataColumn E_W;
      public static DataColumn N_S;
      public static DataColumn WB_TVD_Gamma;
      public static DataColumn WB_VS_Gamma;
      public static DataColumn WB_Dip_TSP;
      public static DataColumn Previous_Dip;
      public static DataColumn Dip;
      public static DataColumn WB_Adj_Gamma_Ray;
      public static DataColumn WB_Dip_Fault_TSP;
      public static DataColumn WB_Variance_From_TSP_0;
      public static DataColumn Up_Log;
      public static DataColumn Down_Log;
      public static DataColumn MeasureDepth;
      public static DataColumn WB_Gamma_Ray;
      public static DataColumn C_Inclination;
      public static DataColumn C_Azimuth;
    }

    /// <summary>
    /// Starts with an empty handler, so raising the event never needs a null check.
    /// </summary>
    public event EventHandler TSPChanged = delegate { };

    private Guid _lateralID;

    /// <summary>
    /// Set to true only at the end of Initialize and never reset here.
    /// </summary>
    private bool _isInit;

    private Well _well;
    private Lateral _lateral;
    private IList<Curve> _curves;
    private IList<Fault> _faults;
    private IList<Formation> _formations;
    private IList<FormationPenetration> _formationPenetrations;
    private DataTable _curveDataTable;
    private IDictionary<string, string> _curveDataNamesToTypes;
    private IList<SurveyDatum> _surveyData;
    /// <summary>
    /// Pending edits: cloned snapshots from Change, objects from Delete and objects from Add. The
    /// persist worker saves them, and Cancel reverses or clears them; each list is emptied after
    /// use.
    /// </summary>
    private readonly IList<ITrackedObject> _changedObjects = new List<ITrackedObject>();
    private readonly IList<ITrackedObject> _deleteObjects = new List<ITrackedObject>();
    private readonly IList<ITrackedObject> _addedObjects = new List<ITrackedObject>();
    private IList<PlanDatum> _planData;
    private double _tsp0;
    private OffsetsManager _offsetsManager;
    private IList<Variance> _variances;
    private FormTVD _formTVD;
    /// <summary>
    /// Runs _persistWorker_DoWork, which performs the actual database write for both the background
    /// and the blocking save paths.
    /// </summary>
    private BackgroundWorker _persistWorker;
    private readonly List<VisualizerReport> _visualizerReports = new List<VisualizerReport>();
    /// <summary>
    /// Reset when a background save starts and set in the worker's finally block, so threads
    /// waiting on it resume whether the save succeeds or throws.
    /// </summary>
    private readonly ManualResetEvent _manualResetEvent= new ManualResetEvent(false);


    /// <summary>
    /// Only wires the save worker; no data exists until Initialize is called.
    /// </summary>
    public MemoryManager() {
      _persistWorker = new BackgroundWorker();
      _persistWorker.DoWork += _persistWorker_DoWork;
      _persistWorker.RunWorkerCompleted += _persistWorker_RunWorkerCompleted;
    }

    /// <summary>
    /// Succeeds when no form holds the lock or when the holder asks again, and returns false if a
    /// different form holds it. GetCallerInfo(6) adds up to six stack frames to the debug log.
    /// </summary>
    public bool AttemptLock(FormBase lockingForm) {
      Logger.DebugFormat("Trying to lock form {0}, at {1}.", lockingForm, string.Join(", ", GetCallerInfo(6)));

      if ((LockingForm != null) && (LockingForm != lockingForm)) {
        Logger.DebugFormat("Unable to lock form {0}.  It is locked by {1}.", lockingForm, LockingForm);

        return false;
      }
      Logger.DebugFormat("Locking form {0}, at {1}.", lockingForm, string.Join(", ", GetCallerInfo(6)));

      LockingForm = lockingForm;

      return true;
    }

    /// <summary>
    /// Clears the lock whoever holds it; used after a save finishes and by Cancel.
    /// </summary>
    private void Unlock() {
      Logger.DebugFormat("Unlocking form at {0}.", string.Join(", ", GetCallerInfo(6)));

      LockingForm = null;
    }

    /// <summary>
    /// Releases only when the given form is the current holder; a null argument or any other form
    /// leaves the lock unchanged.
    /// </summary>
    public void Unlock(FormBase lockingForm) {
      Logger.DebugFormat("Trying to unlock form {0}, at {1}.", lockingForm, string.Join(", ", GetCallerInfo(6)));

      if ((lockingForm != null) && (LockingForm == lockingForm)) {
        Logger.DebugFormat("Unlocking form {0}, at {1}.", lockingForm, string.Join(", ", GetCallerInfo(6)));

        LockingForm = null;
      }
    }

    public FormBase LockingForm { get; private set; }

    /// <summary>
    /// Queues the result of Clone rather than the object passed in, with its entity-typed
    /// properties cleared, so that at save time only the base record of that snapshot is written.
    /// </summary>
    public void Change<T>(T dataObject, ICollection<T> sourceCollection) where T : IEntityState, ICloneable {
      var cloned = (T)dataObject.Clone();
      RemoveEntityAssociations(cloned);
      _changedObjects.Add(new TrackedObject<T>(cloned, sourceCollection));          
    }

    /// <summary>
    /// Sets every public property whose declared type implements IEntityState to null. Properties
    /// of other types, such as collections whose own type does not implement the interface, are
    /// left as they are.
    /// </summary>
    private void RemoveEntityAssociations(IEntityState cloned) {
      // remove associated objects - only going to save base object
      foreach (var pi in cloned.GetType().GetProperties().Where(pi => typeof(IEntityState).IsAssignableFrom(pi.PropertyType))) {
        pi.SetValue(cloned, null);            
      }
    } 

    /// <summary>
    /// The object is recorded before it is removed from its collection, so Cancel can put it back
    /// through AddToSourceCollection.
    /// </summary>
    public void Delete<T>(T dataObject, ICollection<T> sourceCollection) where T : IEntityState {
      _deleteObjects.Add(new TrackedObject<T>(dataObject, sourceCollection));
      sourceCollection.Remove(dataObject);
    } 

    /// <summary>
    /// After the append, _faults is replaced by a new list sorted by MeasureDepth. A reference
    /// taken earlier from Faults keeps the old order and does not include later additions.
    /// </summary>
    public void AddFault(Fault dataObject) {
      _addedObjects.Add(new TrackedObject<Fault>(dataObject, _faults));
      _faults.Add(dataObject);

      _faults = _faults.OrderBy(f => f.MeasureDepth).ToList();
    }

    /// <summary>
    /// Appends without re-sorting; variances are kept in load order.
    /// </summary>
    public void AddVariance(Variance dataObject) {
      _addedObjects.Add(new TrackedObject<Variance>(dataObject, _variances));
      _variances.Add(dataObject); 
    }

    /// <summary>
    /// Re-sorts by DistanceFromStratigraphicDatum into a new list, whereas InitDataObjects orders
    /// penetrations by MeasureDepth.
    /// </summary>
    public void AddFormPen(FormationPenetration dataObject) {
      _addedObjects.Add(new TrackedObject<FormationPenetration>(dataObject, _formationPenetrations));
      _formationPenetrations.Add(dataObject);

      _formationPenetrations = _formationPenetrations.OrderBy(fp => fp.DistanceFromStratigraphicDatum).ToList();
    }

    /// <summary>
    /// Not added to _addedObjects; survey readings are written by the BulkUpdate of the whole list
    /// during a save, and Cancel does not remove them from the collection.
    /// </summary>
    public void AddSurveyDatum(SurveyDatum dataObject) {
      _surveyData.Add(dataObject);

      _surveyData = _surveyData.OrderBy(sd => sd.MeasureDepth).ToList();
    } 

    /// <summary>
    /// Each call queues a tracked entry, but the object is added to the collection only if it is
    /// not already there, so repeating a call does not duplicate the item in the collection.
    /// </summary>
    public void Add<T>(T dataObject, ICollection<T> sourceCollection) where T : IEntityState {
      _addedObjects.Add(new TrackedObject<T>(dataObject, sourceCollection));

      if (!sourceCollection.Contains(dataObject)) {
        sourceCollection.Add(dataObject);
      }
    }     

    /// <summary>
    /// Refills the TVD data before handlers run, so they read updated values; FormTVD must already
    /// exist, which InitReportObjects ensures.
    /// </summary>
    public void OnTSPChanged(MemoryManagerEventArgs e) {
      FormTVD.FillTVDData();
      TSPChanged(this, e);
    }

    public DataTable CurveDataTable {
      get { return _curveDataTable; }
    }

    public IDictionary<string, string> CurveDataNamesToTypes {
      get { return _curveDataNamesToTypes; }
    }

    public IEnumerable<Formation> Formations {
      get { return _formations; }
    }

    public bool IsInit {
      get {
        return _isInit;
      }
    }

    /// <summary>
    /// Normally derived in RefreshOffsets, but callers may overwrite it.
    /// </summary>
    public double Tsp0 {
      set { _tsp0 = value; }
      get { return _tsp0; }
    }

    public Well Well {
      get { return _well; }
    }

    public Lateral Lateral {
      get { return _lateral; }
    }

    public IList<Curve> Curves {
      get { return _curves; }
      // Private, but the static SaveCurveDataTable also assigns it on the shared instance after it
      // creates curves.
      private set { _curves = value; }
    }

    public IList<Fault> Faults {
      get { return _faults; }
    }

    public IList<FormationPenetration> FormationPenetrations {
      get { return _formationPenetrations; }
    }

    public OffsetsManager OffsetsManager {
      get { return _offsetsManager; }
    }

    public IEnumerable<Variance> Variances {
      get { return _variances; }
    }

    public IList<SurveyDatum> SurveyData {
      get { return _surveyData; }
    }

    public IList<PlanDatum> PlanData {
      get { return _planData; }
    }

    public FormTVD FormTVD {
      get { return _formTVD; }
    }

    public List<VisualizerReport> VisualizerReports {
      get { return _visualizerReports; }
    }

    /// <summary>
    /// This method is called to load - or reload - all data from the database.
    /// </summary>
    public void Initialize(Guid lateralID) {
      // The order matters: RefreshCurveData(false) reuses the curves that InitDataObjects just
      // loaded, RefreshOffsets needs _well and the lateral, and InitReportObjects needs the
      // lateral and the offsets when it checks graph names.
      var stopWatch = new Stopwatch();
      stopWatch.Start();

      _lateralID = lateralID;

      InitDataObjects();
      RefreshCurveData(false);

      RefreshOffsets();
      InitReportObjects();

      _isInit = true;


      stopWatch.Stop();

      Logger.Debug("memory manager load time: " + stopWatch.ElapsedMilliseconds + "ms");
    }

    /// <summary>
    /// Loads the report now from memory.  Some objects don't need saved since the memory manager is established here.
    /// </summary>
    public void InitReportObjects(params Guid[] reportIds) {
      // A new FormTVD is built on each call, so OnTSPChanged refills the latest instance.
      _formTVD = new FormTVD();
      _formTVD.FillTVDData();

      // With no IDs every report is reloaded. With IDs, the reloaded reports replace their
      // earlier entries in the list.
      if (!reportIds.Any()) {
        _visualizerReports.Clear();
      } else {
        _visualizerReports.RemoveAll(vr => reportIds.Contains(vr.ReportID));
      }

      // An empty ID array becomes an empty list, which makes GetReports load every report of the
      // lateral.
      foreach (var report in GetReports(_lateralID, reportIds.ToList())) {
        var visualizerReport = new VisualizerReport(report);                                

        _visualizerReports.Add(visualizerReport);
      }

      // Walks a ToList copy of the open chart windows. A window whose report is no longer loaded
      // is closed, and any other window receives its freshly built report object.
      foreach (frmChartsDisplay fcd in modMain.FrmChartsDisplayList.ToList()) {
        var visualizerReport = _visualizerReports.FirstOrDefault(vr => vr.ReportID == fcd.VReport.ReportID);
        
        if (visualizerReport == null) {
          fcd.Close();          
        } else {
          fcd.SetNewReportObject(visualizerReport);
        }
      } 
      
      // May rename graphs and then call InitReportObjects again, which runs this method a second
      // time.
      CheckOffsetCurveNames();

      Logger.Debug("report objects loaded");
    }

    /// <summary>
    /// Loads reports and their tracks with two queries in one session, then attaches tracks to
    /// reports by ReportID. A null or empty reportIds means every report of the lateral, looked up
    /// first through FindAllByPredicate.
    /// </summary>
    public IEnumerable<Report> GetReports(Guid lateralID, List<Guid> reportIds = null) {
      var repRepository = new DranerelRepository<Report>();
      var trackRepository = new DranerelRepository<Track>();

      // Without proxies: a change-tracking proxy's Tracks cannot be replaced by the list below.
      using (var session = repRepository.CreateEntitySession(false, false)) {
        if (reportIds == null || !reportIds.Any()) {
          reportIds = repRepository.FindAllByPredicate(r => r.LateralID == lateralID).Select(r => r.ReportID).ToList();
        }

        var reports = repRepository
          .QueryAll(session)
          .Where(r => reportIds.Contains(r.ReportID))
          .Include(r => r.XAxis)
          .Include(r => r.VerticalYAxis)
          .Include(r => r.Lateral)
          .Include(r => r.ColorUserSettings)
          .Include(r => r.ColorUserSettings.Select(c => c.ColorDynamicSegments)).ToList();

        var tracks = trackRepository
          .QueryAll(session)
          .Where(t => reportIds.Contains(t.ReportID))
          .Include(t => t.YAxis)
          .Include(t => t.VerticalXAxis)
          .Include(t => t.TrackDefinition)
          .Include(t => t.GraphLabels.Select(gl => gl.Graph))
          .Include(t => t.GraphLabels.Select(gl => gl.GraphLabelFormationPenetrations))
          .Include(t => t.Graphs.Select(g => g.GraphDefinition)).ToList();

        // Each report receives only the tracks carrying its ReportID; a report with no tracks
        // receives an empty list.
        foreach (var report in reports) {
          report.Tracks = tracks.Where(t => t.ReportID == report.ReportID).ToList();
        }

        return reports;
      }
    }

    /// <summary>
    /// Fetches the lateral and its related data in one query with includes. First throws if no
    /// lateral has _lateralID, and because the fields are cleared first, they stay null in that
    /// case.
    /// </summary>
    public void InitDataObjects() {
      var lateralRepository = new DranerelRepository<Lateral>();

      using (var session = lateralRepository.CreateEntitySession(false, false)) {
        SetInitMembersToNull();

        var lateral = lateralRepository.QueryAll(session)
                                       .Where(l => l.LateralID == _lateralID)                                       
                                       .Include(l => l.Well.OperatorContact.Operator)
                                       .Include(l => l.Well.WellLocation)
                                       .Include(l => l.StratigraphicDatum)
                                       .Include(l => l.Curves)
                                       .Include(l => l.Faults)
                                       .Include(l => l.FormationPenetrations.Select(fp => fp.Formation))
                                       .Include(l => l.SurveyData)
                                       .Include(l => l.Plans.Select(p => p.PlanData))
                                       .Include(l => l.Variances).First();

        _lateral = lateral;
        _well = lateral.Well;

        _curves = _lateral.Curves.ToList();

        // Faults, penetrations and survey readings are kept as new lists sorted by MeasureDepth;
        // curves and variances keep query order.
        _faults = _lateral.Faults.OrderBy(f => f.MeasureDepth).ToList();
        _formationPenetrations = _lateral.FormationPenetrations.OrderBy(fp => fp.MeasureDepth).ToList();
        // One formation entry per penetration, in penetration order, so a formation met twice
        // appears twice.
        _formations = _formationPenetrations.Select(fp => fp.Formation).ToList();
        _surveyData = _lateral.SurveyData.OrderBy(sd => sd.MeasureDepth).ToList();

        // Only the first plan flagged active is used. Without one, the plan data becomes an empty
        // list rather than null, which the save worker's Any() check relies on.
        var plan = Lateral.Plans.FirstOrDefault(p => p.IsActive);

        _planData = plan == null ? null : plan.PlanData.OrderBy(pd => pd.MeasureDepth).ToList();

        if (_planData == null) {
          _planData = new List<PlanDatum>();
        }

        _variances = _lateral.Variances.ToList();        
      }
    }

    /// <summary>
    /// Loading init members to null will help to make sure proper objects are retrieved from the database.
    /// Also it will avoid a bug with double init.
    /// </summary>
    private void SetInitMembersToNull() {
      _lateral = null;
      _well = null;
      _curves = null;
      _faults = null;
      _formations = null;
      _formationPenetrations = null;
      _surveyData = null;
      _variances = null;
      _planData = null;
    }

    /// <summary>
    /// Reads inside the caller's transaction the points of every active plan of the given lateral,
    /// ordered by MeasureDepth, replacing _planData.
    /// </summary>
    public void LoadPlanData(Guid lateralID, DbContextTransaction txn) {
      var planDataRepository = new PlanDataRepository {DbContextTransaction = txn};
      _planData = planDataRepository.FindAllByPredicate(pd => pd.Plan.LateralID == lateralID && pd.Plan.IsActive)
          .OrderBy(pd => pd.MeasureDepth)
          .ToList();
    }

    /// <summary>
    /// The transaction is optional; with null the repository is given no transaction.
    /// </summary>
    public void RefreshSurveyData(DbContextTransaction txn = null) {           
        var surveyDataRepsitory = new SurveyDataRepository {DbContextTransaction = txn};

        // A reading deleted here but not yet persisted stays out of the reloaded list.
        var deleted = _deleteObjects.Select(to => to.DataObject).OfType<SurveyDatum>().Select(sd => sd.SurveyDataID).ToList();
        // Example: if reading X was passed to Delete and no save has run, the database still holds
        // X, but X is filtered out here by its SurveyDataID.
        _surveyData = surveyDataRepsitory.FindAllByPredicate(sd => sd.LateralID == _lateralID).Where(sd => !deleted.Contains(sd.SurveyDataID)).OrderBy(sd => sd.MeasureDepth).ToList();                
    }

    /// <summary>
    /// By default curves are reloaded for the current lateral; Initialize passes false to reuse the
    /// list that InitDataObjects loaded.
    /// </summary>
    public void RefreshCurveData(bool refreshCurves = true) {
      if (refreshCurves) {
        var curveRepository = new DranerelRepository<Curve>();
        _curves = curveRepository.FindAllByPredicate(c => c.LateralID == _lateral.LateralID).ToList();
      }

      _curveDataNamesToTypes = MapCurveDataColumnsToNames(_curves);
      _curveDataTable = LoadCurveDataTable(_lateralID, CurveService.GetGammaReadingTableCurveTypes(), _curves);
      LoadUserData(_curveDataTable, _curves);  
      // Marks all loaded rows as unchanged, so GetChanges during a save returns only later edits.
      _curveDataTable.AcceptChanges();

      // Must follow the table rebuild, because TableColumns would otherwise still point at columns
      // of the previous table.
      SetDataTableColumns();
    }

    /// <summary>
    /// Maps each curve name to its type name. If names repeat, the first curve wins: two curves
    /// named "GR" of types A and B give "GR" mapped to A.
    /// </summary>
    private IDictionary<string, string> MapCurveDataColumnsToNames(IList<Curve> curves) {
      var curveDataColumnsToNames = new Dictionary<string, string>();

      foreach (var curve in curves) {
        if (!curveDataColumnsToNames.ContainsKey(curve.Name)) {
          curveDataColumnsToNames.Add(curve.Name, curve.CurveType.ToString());
        }
      }

      return curveDataColumnsToNames;
    }

    /// <summary>
    /// TSP0 is the MeasureDepth of the primary offset's formation top matching the lateral's
    /// stratigraphic datum. Failing that, it is the top with DistanceFromStratigraphicDatum exactly
    /// 0.0. If neither exists, _tsp0 keeps its previous value.
    /// </summary>
    public void RefreshOffsets() {
      _offsetsManager = new OffsetsManager(_well.WellID);

      if (Lateral.StratigraphicDatumID != null) {
        var strat = _offsetsManager.Primary.FormationTops.FirstOrDefault(t => t.FormationID == Lateral.StratigraphicDatumID.Value);
        if (strat != null) {
          _tsp0 = strat.MeasureDepth;
          return;
        }
      }

      var zeroAbove = _offsetsManager.Primary.FormationTops.FirstOrDefault(t => t.DistanceFromStratigraphicDatum == 0.0);

      if (zeroAbove != null) {
        _tsp0 = zeroAbove.MeasureDepth;
      }
    }

    /// <summary>
    /// Rethrows an exception raised in DoWork from this completion handler; otherwise it reports
    /// success in the main form's status bar.
    /// </summary>
    void _persistWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      if (e.Error != null) {
        throw e.Error;
      }

      modMain.FrmMainForm.SetSbText("Data Saved...", false);
    }

    /// <summary>
    /// Writes all in-memory data in one context and transaction with a 600-second command timeout.
    /// Lateral and well are saved only when marked Modified. After them come curves, faults,
    /// penetrations, survey and plan bulk updates, variances, formations, curve table changes,
    /// offsets, then the tracked changes, deletions and additions, and finally the commit.
    /// </summary>
    void _persistWorker_DoWork(object sender, DoWorkEventArgs e) {
      var stopWatch = new Stopwatch();
      stopWatch.Start();

      using (DranerelContext context = (DranerelContext) new DranerelRepository<Well>().CreateEntitySession(false, true)) {
        using (DbContextTransaction txn = context.BeginTransaction()) {
          context.Database.CommandTimeout = 600;
          try {
            var lateralRepository = new DranerelRepository<Lateral> {DbContextTransaction = txn};

            if (_lateral.ChangeState == ChangeState.Modified) {
              lateralRepository.Save(_lateral);
            }

            var wellRepository = new DranerelRepository<Well> {DbContextTransaction = txn};

            if (_well.ChangeState == ChangeState.Modified) {
              wellRepository.Save(_well);
            }

            var curveRepository = new DranerelRepository<Curve> { DbContextTransaction = txn };
            curveRepository.SaveAll(_curves);

            var faultRepository = new DranerelRepository<Fault> { DbContextTransaction = txn };
            faultRepository.SaveAll(_faults);

            // remove associations from formations so they fail to save
            _formationPenetrations.Where(fp => fp.Formation != null && fp.Formation.FormationPenetrations != null).
              ForEach(fp => fp.Formation.FormationPenetrations.Clear());

            var formPenRepository = new DranerelRepository<FormationPenetration> { DbContextTransaction = txn };
            formPenRepository.SaveAll(_formationPenetrations);

            var surveyDatumRepository = new SurveyDataRepository {DbContextTransaction = txn};
            // BulkUpdate is skipped for empty lists.
            if (_surveyData.Any()) {
              surveyDatumRepository.BulkUpdate(_surveyData);
            }

            var planDatumRepository = new PlanDataRepository {DbContextTransaction = txn};
            if (_planData.Any()) {
              planDatumRepository.BulkUpdate(_planData);
            }

            var varianceRepository = new DranerelRepository<Variance> { DbContextTransaction = txn };
            varianceRepository.SaveAll(_variances);

            var formationRepository = new DranerelRepository<Formation> { DbContextTransaction = txn };
            formationRepository.SaveAll(_formations);

            // GetChanges returns null when no row was added, modified or deleted since the last
            // AcceptChanges.
            var changes = _curveDataTable.GetChanges();

            if (changes != null) {
              SaveCurveDataTable(_lateral.LateralID, changes, txn);
            }

            _offsetsManager.PersistDataChanges(txn);            

            // Entries are grouped by their TrackedObject<T> type, so each batch holds a single
            // entity type.
            var trackedObjectsWithType = _changedObjects.GroupBy(c => c.GetType());
            trackedObjectsWithType.ForEach(c => SaveAllUsingRepository(c.ToList(), txn));

            _changedObjects.Clear();

            foreach (var to in _deleteObjects) {
              DeleteUsingRepository(to.DataObject, txn);
            }
            _deleteObjects.Clear();

            SaveAllUsingRepository(_addedObjects, txn);
            _addedObjects.Clear();

            context.Commit();

            // Accepting only after the commit keeps the table's edits pending if the commit
            // throws, and prevents the same rows being written again by the next save.
            _curveDataTable.AcceptChanges();
            _offsetsManager.GetAll().ForEach(o => o.DataTable.AcceptChanges());

            stopWatch.Stop();

            Logger.Debug("memory manager persist time: " + stopWatch.ElapsedMilliseconds + "ms");
          } catch (Exception ex) {
            Logger.Error(ex);

            throw;
          } finally {          
            // Runs on success and on failure, so the lock is released and any thread blocked in
            // PersistNow or WaitForPersist resumes.
            Unlock();
            _manualResetEvent.Set();
          }
        }
      }
    }

    private void DeleteUsingRepository(IEntityState entity, DbContextTransaction txn) {
      CreateRepository(entity, txn).Delete(entity);
    }

    /// <summary>
    /// Returns at once for an empty list. Otherwise it groups by runtime entity type and makes one
    /// SaveAll call per group; for example, two faults and one variance give two calls.
    /// </summary>
    private void SaveAllUsingRepository(IList<ITrackedObject> entities, DbContextTransaction txn) {
      if (!entities.Any()) {
        return;
      }

      var grpList = entities.GroupBy(to => to.DataObject.GetType());

      grpList.ForEach(g => {
        var repository = CreateRepository(g.First().DataObject, txn);
        repository.SaveAll(g.Select(t => t.DataObject));
      });
    }

    /// <summary>
    /// Builds DranerelRepository&lt;T&gt; for the entity's runtime type through reflection and sets
    /// its transaction through dynamic binding, so every entity type passed in must be a valid type
    /// argument for that repository.
    /// </summary>
    private static IEntityRepository CreateRepository(object entity, DbContextTransaction txn) {
      dynamic repository = Activator.CreateInstance(typeof(DranerelRepository<>).MakeGenericType(entity.GetType()));
      repository.DbContextTransaction = txn;

      return repository;
    }

    /// <summary>
    /// Waits for any running save so the reload cannot interleave with it, then reloads entities
    /// from the database and discards curve table and offset edits. Deleted objects return to their
    /// collections and added ones are removed. TSPChanged is raised with 0.0 and the lock is
    /// released unconditionally.
    /// </summary>
    public void Cancel() {
      WaitForPersist();
      InitDataObjects();

      if (_curveDataTable.GetChanges() != null) {
        _curveDataTable.RejectChanges();
      } 

      _offsetsManager.CancelDataChanges();

      foreach (var to in _deleteObjects) {
        to.AddToSourceCollection();
      }
      _deleteObjects.Clear();

      foreach (var to in _addedObjects) {
        to.RemoveFromSourceCollection();
      }
      _addedObjects.Clear();

      _changedObjects.Clear();
      
      OnTSPChanged(new MemoryManagerEventArgs(this, 0.0));
      Unlock();
    }

    /// <summary>
    /// The iterator is lazy, so the stack trace is captured when the sequence is first enumerated,
    /// inside string.Join, and the first frames are that enumeration rather than the logging
    /// caller. GetFileLineNumber reports 0 where no symbol information is available.
    /// </summary>
    private IEnumerable<string> GetCallerInfo(int callsBack) {
      var st = new StackTrace(true);

      StackFrame[] sf = st.GetFrames();

      // A null frame array yields an empty sequence instead of throwing.
      foreach (var frame in sf?.Take(callsBack) ?? new List<StackFrame>()) {
        MethodBase mb = frame.GetMethod();
        Type dt = mb.DeclaringType;
        string mn = mb.Name;
        int ln = frame.GetFileLineNumber();

        yield return string.Format("{0}.{1} at line {2}", dt, mn, ln);
      }
    }

    /// <summary>
    /// The given form must be the lock holder; two null references also compare equal, so
    /// Persist(null) passes while no form holds the lock. A background save happens only when async
    /// is true and the DbBackground setting is on; otherwise PersistNow blocks.
    /// </summary>
    public void Persist(FormBase lockingForm, bool async = true) {

      if (lockingForm != LockingForm) {
        throw new Exception(string.Format("Locking form ({0}) form does not match ({1})", lockingForm, LockingForm));
      }

      if (async && Settings.Default.DbBackground) {
        PersistAsync();
      } else {
        PersistNow();        
      }
    }

    private void PersistAsync() {
      if (Logger.IsDebugEnabled) {
        Logger.DebugFormat(string.Format("Persist called from {0}.", 0), string.Join(", ", GetCallerInfo(6)));
      }

      PersistInBackground();
    }

    /// <summary>
    /// If a save is already running, it returns without resetting the event or queuing a second
    /// run.
    /// </summary>
    private void PersistInBackground() {
      if (_persistWorker.IsBusy) {
        return;
      }
      
      _manualResetEvent.Reset();
      _persistWorker.RunWorkerAsync();
    }

    /// <summary>
    /// Still uses the background worker, but blocks the calling thread under a wait cursor until
    /// DoWork's finally sets the event. If a save was already running, this waits for that run.
    /// </summary>
    private void PersistNow() {
      var cursor = Cursor.Current;
      try {
        Logger.Debug("Starting persist now.");
        Cursor.Current =Cursors.WaitCursor;
        PersistInBackground();
        _manualResetEvent.WaitOne();        
        Logger.Debug("Persist now complete.");
      } finally {
        Cursor.Current = cursor;
      }
    }

    public bool IsInPersist() {
      return _persistWorker.IsBusy;
    }

    /// <summary>
    /// Returns at once when no save is running, because the event may still be unsignaled from a
    /// save that has not started.
    /// </summary>
    public void WaitForPersist() {
      if (!_persistWorker.IsBusy) {
        return;
      }

      var cursor = Cursor.Current;
        
      try {
        Cursor.Current = Cursors.WaitCursor;
        
        if (Logger.IsDebugEnabled) {
          Logger.DebugFormat("Waiting for persist called from {0}.", string.Join(", ", GetCallerInfo(6)));
        }

        var timer = new Stopwatch();
        timer.Start();

        _manualResetEvent.WaitOne();
        
        timer.Stop();
        Logger.Debug(string.Format("Wait for persist for {0}ms.", timer.ElapsedMilliseconds));
      } finally {
        Cursor.Current = cursor;
      }
    }

    /// <summary>
    /// Returns null if the lateral has no curve of this type, if no table row has exactly this
    /// depth, or if the cell is DBNull. The filter formats depth with the invariant culture, so
    /// 1234.5 becomes "MeasureDepth = 1234.5" whatever the locale.
    /// </summary>
    public CurveDatum GetCurveDataRowFromCache(double measureDepth, CurveType curveType) {
      var curve = _curves.FirstOrDefault(x => x.LateralID == _lateralID && x.CurveType == curveType); 

      if (curve == null)
        return null;

      var curveDataRow = _curveDataTable.Select("MeasureDepth = " + measureDepth.ToString(CultureInfo.InvariantCulture), "MeasureDepth ASC");

      if ((!curveDataRow.Any()) || (Convert.IsDBNull(curveDataRow[0][curveType.ToString()])))
        return null;

      return new CurveDatum
                   {
                     CurveID = curve.CurveID,
                     Depth = measureDepth,
                     Deleted = false,
                     Value = Convert.ToDouble(curveDataRow[0][curveType.ToString()])
                   };
    }

    /// <summary>
    /// This method retrieves the curve and curve_data values for a lateral, then constructs a table with a column for depth
    /// and a column for every curve.  This is usedful when processing curve data (for instance, when recalculating gammas
    /// or minimals).  See also LoadUserData.
    /// </summary>
    /// <param name="lateralID">The lateral to be retrieved.  Warning: do not pass a filter by CurveType as this method will
    /// break.  Use curveTypes above to filter columns returned.</param>
    /// <returns>A DataTable containing MeasureDepth and all curve data for each required curve type.</returns>
    public static DataTable LoadCurveDataTable(Guid lateralID, IEnumerable<CurveType> curveTypes, IEnumerable<Curve> curves) {
      // Column 0 is MeasureDepth and the primary key, followed by one double column per requested
      // type in the given order. Each of those columns stores the matching curve's ID, or
      // Guid.Empty if the lateral has no curve of that type.
      var stopwatch = new Stopwatch();
      stopwatch.Start();

      var table = new DataTable("CurveData");

      table.Columns.Add(new DataColumn("MeasureDepth", typeof(double)));
      table.PrimaryKey = new[] { table.Columns[0] };

      var curveTypesList = curveTypes as CurveType[] ?? curveTypes.ToArray();
      var curvesList = curves.ToList();

      foreach (var curveType in curveTypesList) {
        var curve = curvesList.FirstOrDefault(c => curveType == c.CurveType);

        var column = new DataColumn(curveType.ToString(), typeof(double));
        column.ExtendedProperties.Add("CurveID", curve != null ? curve.CurveID : Guid.Empty);

        table.Columns.Add(column);
      }

      var invalidCurveTypesForMainCurve = new[] { CurveType.USER_DEFINED };
      var curveDataRepository = CurveDataRepositoryHelper.Get();
      var curveIDs = curvesList.Where(c => curveTypesList.Contains(c.CurveType)).Select(c => c.CurveID).ToList();

      var curveData = curveDataRepository.QueryAll(curveIDs) as IQueryable<CurveDatum>;

      // If the repository result is not an IQueryable of CurveDatum, the table is returned with
      // its columns and no rows.
      if (curveData == null) {
        return table;
      }

      var tuples = curveData.Select(cd => new { cd.Depth, cd.Value, cd.Curve.CurveType, cd.CurveID })
        .ToList()
        .OrderBy(cd => cd.Depth);

      if (!tuples.Any()) {
        throw new Exception(string.Format("No curves found for lateral {0}.", lateralID));
      }

      // Select the CurveType that will be used to drive the table rows.  Select the curve for this time that has the most 
      // curve data associated to determine primary key coverage.  Filter out over curve types that don't provide primary key 
      // coverage.
      var primaryKeyCurveType = curveTypesList.First();
      // First throws if the first requested type has no data or is USER_DEFINED, because no group
      // then has that key.
      var firstCurveType = curveTypesList.First();
      var mostCurveKeyDataCount = tuples
        .Where(cd => !invalidCurveTypesForMainCurve.Contains(cd.CurveType))
        .GroupBy(cd => cd.CurveType)
        .First(g => g.Key == firstCurveType).Count();

      // The largest non-user-defined group drives rows only if it is strictly larger. For example,
      // if the first type has 900 readings and another type has 1000, the other type drives rows;
      // with a tie, the first type keeps the role.
      var maximumCurveDataGroup = tuples.Where(cd => !invalidCurveTypesForMainCurve.Contains(cd.CurveType))
        .GroupBy(cd => cd.CurveType)
        .OrderByDescending(g => g.Count()).First();

      if (maximumCurveDataGroup.Count() > mostCurveKeyDataCount) {
        primaryKeyCurveType = maximumCurveDataGroup.Key;
      }

      DataRow tableRow = null;
      double depth = 0.0;

      // Readings arrive sorted by depth, so a new row starts whenever the depth differs from the
      // previous reading. A row enters the table only when a reading of the key type arrives and
      // that depth is not yet a key; depths with no key-type reading are dropped. Later readings
      // at the same depth still fill the row, since the same row object is already in the table.
      foreach (var cd in tuples.Where(cd => curveTypesList.Contains(cd.CurveType))) {
        if (tableRow == null || !DoubleUtility.Equals(cd.Depth, depth)) {
          depth = cd.Depth;
          tableRow = table.NewRow();

          // The +1 covers the MeasureDepth column as well as every curve type column.
          for (int i = 0; i < curveTypesList.Length + 1; i++) {
            tableRow[i] = DBNull.Value;
          }

          tableRow[0] = cd.Depth;
        }

        tableRow[cd.CurveType.ToString()] = cd.Value == null ? DBNull.Value : (object)cd.Value.Value;

        // only add row if it has a primary key
        if (cd.CurveType == primaryKeyCurveType && !table.Rows.Contains(tableRow[0])) {
          table.Rows.Add(tableRow);
        }
      }

      stopwatch.Stop();

      Logger.Debug("curve data load time: " + stopwatch.ElapsedMilliseconds + "ms");

      return table;
    }

    /// <summary>
    /// This method retrieves the user curve and user curve_data values for a lateral, then adds a column to the given table for
    /// each curve.  This method should not be called independently, but is used as a special routine as a part of CurveTable.
    /// </summary>
    /// <param name="table">The DataTable to add user curves to.</param>
    public static void LoadUserData(DataTable table, IEnumerable<Curve> curves) {
      // Adds one column named "UD_" plus the curve name for each user-defined curve, storing the
      // curve's ID. Values are written only into rows whose key equals the reading's depth
      // exactly; other depths are ignored.
      var stopwatch = new Stopwatch();
      stopwatch.Start();

      var curvesList = curves.ToList().Where(c => c.CurveType == CurveType.USER_DEFINED).ToList();

      foreach (var curve in curvesList) {
        var column = new DataColumn(string.Format("UD_{0}", curve.Name), typeof(double));
        column.ExtendedProperties.Add("CurveID", curve.CurveID);
        table.Columns.Add(column);
      }

      var curveDataRepository = CurveDataRepositoryHelper.Get();
      var curveIDs = curvesList.Select(c => c.CurveID).ToList();

      var curveData = curveDataRepository.QueryAll(curveIDs) as IQueryable<CurveDatum>;

      if (curveData == null) {
        return;
      }

      var values = curveData.Select(cd => new { cd.Depth, cd.Value, cd.Curve.Name })
        .ToList()
        .OrderBy(cd => cd.Depth);

      foreach (var cd in values) {
        var row = table.Rows.Find(cd.Depth);

        if (row != null) {
          row[string.Format("UD_{0}", cd.Name)] = cd.Value.HasValue ? (object)cd.Value.Value : DBNull.Value;
        }
      }

      stopwatch.Stop();

      Logger.Debug("user data load time: " + stopwatch.ElapsedMilliseconds + "ms");
    }

    /// <summary>
    /// Compares every curve column of the given rows with the stored data between their minimum and
    /// maximum depth. A matched value that differs is marked Modified, and a value that has no
    /// stored reading and is not null is inserted. A column with no matching curve gets a new
    /// calculated curve whose Ordinal is the column ordinal plus the count of non-calculated curves
    /// minus two; for example, 5 such curves and column ordinal 7 give 10.
    /// </summary>
    public static void SaveCurveDataTable(Guid lateralID, DataTable table, DbContextTransaction txn) {
      try {
        var curveRepository = new DranerelRepository<Curve>() { DbContextTransaction = txn };
        var curveDataRepository = CurveDataRepositoryHelper.Get(txn);
        var curveFactory = new DranerelFactory<Curve>();
        var curveDataFactory = new DranerelFactory<CurveDatum>();
        
        var comparer = new ProjectionComparer<CurveDatum, double>(cd => cd.Depth, new DoubleComparer(4));

        // Limits the stored-data query to the depth range of the passed rows, which during a save
        // are only the changed ones.
        double minDepth = Convert.ToDouble(table.Compute("min(MeasureDepth)", string.Empty));
        double maxDepth = Convert.ToDouble(table.Compute("max(MeasureDepth)", string.Empty));

        using (var session = curveRepository.CreateEntitySession(false, true)) {
          var curves = curveRepository.QueryAll(session).Where(c => c.LateralID == lateralID);
          var parsedCurves = curves.Select(c => new { c.CurveID, c.CurveType, c.IsCalculated }).ToList();
          var curveData = curveDataRepository.QueryAll(lateralID, minDepth, maxDepth).ToList();
          int minCurveTypeOrdinal = parsedCurves.Count(c => !c.IsCalculated) - 2; // - 2 is an offset to always have user curve at the end
        
          List<Curve> newCurves = new List<Curve>();
          List<CurveDatum> curvesToSave = new List<CurveDatum>();    

          foreach (DataColumn column in table.Columns) {
            // Null when the column has no CurveID property, for example MeasureDepth or a column
            // added elsewhere.
            var id = column.ExtendedProperties["CurveID"] as Guid?;

            CurveType ct;
              
            if (!Enum.TryParse(column.ColumnName, out ct) && !id.HasValue) {
              continue;
            }

            // A missing or empty CurveID matches by curve type; otherwise the ID decides, which is
            // how the UD_ columns find their curves.
            var curveToFind = id == null || id == Guid.Empty ? parsedCurves.FirstOrDefault(c => c.CurveType == ct) : parsedCurves.FirstOrDefault(c => c.CurveID == id);

            var curveID = curveToFind == null ? (Guid?)null : curveToFind.CurveID;  
              
            if (curveToFind == null) {
              var curve = curveFactory.Create();
              curve.CurveType = ct;
              curve.LateralID = lateralID;
              curve.Name = column.ColumnName;
              curve.Ordinal = column.Ordinal + minCurveTypeOrdinal;
              curve.Description = "Calculated Curve";
              curve.IsCalculated = true;
              newCurves.Add(curve);
              curveID = curve.CurveID;
            }

            // Sorted by depth because the BinarySearch below requires ordered input.
            var currentCurveData = curveToFind != null ? curveData.Where(cd => cd.CurveID == curveToFind.CurveID)
              .OrderBy(cd => cd.Depth).ToList() : new List<CurveDatum>();

            foreach (DataRow row in table.Rows) {
              double depth = (double) row["MeasureDepth"];
              double? value = !Convert.IsDBNull(row[column]) ? Convert.ToDouble(row[column]) : (double?) null;

              // Depths are matched through the projection comparer on Depth rather than exact
              // equality; a new curve has no stored data, so i is -1.
              var i = curveToFind != null
                        ? currentCurveData.BinarySearch(new CurveDatum {Depth = depth}, comparer)
                        : -1;

              if (i >= 0) {
                CurveDatum cd = currentCurveData.ElementAt(i);

                // A stored value that differs from the table, including a table value that is now
                // null, is updated in place with a fresh UpdateDate.
                if (!DoubleUtility.AreEqual(cd.Value, value)) {
                  cd.ChangeState = ChangeState.Modified;
                  cd.Value = value;
                  cd.UpdateDate = DateTime.Now;
                  curvesToSave.Add(cd);
                }
              } else if (value.HasValue) {
                CurveDatum cd = curveDataFactory.CreateForBulkInsert(c => c.CurveDataID = Guid.NewGuid());

                cd.Depth = depth;
                cd.Value = value;
                cd.CurveID = curveID.Value;
                curvesToSave.Add(cd);
              }
            } // foreach (DataRow row in table.Rows)
          } // foreach (DataColumn column in table.Columns)

          curveRepository.SaveAll(newCurves);

          // New curves are saved before their readings so the bulk update can refer to their IDs.
          curveDataRepository.BulkUpdate(lateralID, curvesToSave.OrderBy(cd => cd.CurveDataID));

          // Refreshes the shared instance's curve list when the saved lateral is the one in
          // memory, so newly created calculated curves appear in Curves.
          if (lateralID == modMain.MemoryManager._lateralID) {
            modMain.MemoryManager.Curves = curveRepository.FindAllByPredicate(c => c.LateralID == lateralID).ToList();
          }
        }
      } catch (Exception ex) {
        Logger.Error(ex);
        throw;
      }
    }

    private void SetDataTableColumns() {
      TableColumns.Dip = _curveDataTable.Columns[CurveType.Dip.ToString()];
      TableColumns.Down_Log = _curveDataTable.Columns[CurveType.Down_Log.ToString()];
      TableColumns.N_S = _curveDataTable.Columns[CurveType.N_S.ToString()];
      TableColumns.E_W = _curveDataTable.Columns[CurveType.E_W.ToString()];
      TableColumns.Previous_Dip = _curveDataTable.Columns[CurveType.Previous_Dip.ToString()];
      TableColumns.Up_Log = _curveDataTable.Columns[CurveType.Up_Log.ToString()];
      TableColumns.WB_Adj_Gamma_Ray = _curveDataTable.Columns[CurveType.WB_Adj_Gamma_Ray.ToString()];
      TableColumns.WB_Dip_Fault_TSP = _curveDataTable.Columns[CurveType.WB_Dip_Fault_TSP.ToString()];
      TableColumns.WB_Dip_TSP = _curveDataTable.Columns[CurveType.WB_Dip_TSP.ToString()];
      TableColumns.WB_TVD_Gamma = _curveDataTable.Columns[CurveType.WB_TVD_Gamma.ToString()];
      TableColumns.WB_Variance_From_TSP_0 = _curveDataTable.Columns[CurveType.WB_Variance_From_TSP_0.ToString()];
      TableColumns.WB_VS_Gamma = _curveDataTable.Columns[CurveType.WB_VS_Gamma.ToString()];
      TableColumns.MeasureDepth = _curveDataTable.Columns["MeasureDepth"];
      TableColumns.WB_Gamma_Ray = _curveDataTable.Columns[CurveType.WB_Gamma_Ray.ToString()];
      TableColumns.C_Inclination = _curveDataTable.Columns[CurveType.C_Inclination.ToString()];
      TableColumns.C_Azimuth = _curveDataTable.Columns[CurveType.C_Azimuth.ToString()];
    }

    /// <summary>
    /// The data migration script added the offset log with a standard name.  This name was
    /// misleading.  Need to check and see if this name is set when setting up charts.
    /// </summary>
    private void CheckOffsetCurveNames() {
      // Finds graphs of the lateral with an offset key. Nothing changes unless at least one is
      // named "Offset Log". Otherwise every such graph is renamed to its offset's qualified name,
      // saved, and all reports are reloaded.
      var repository = new DranerelRepository<Graph>();
      var graphs = repository.FindAllByPredicate(g => g.LateralID == Lateral.LateralID && g.Extensions.Contains(GraphKey.KeyOffsetID)).ToList();

      if (graphs.All(g => g.Name != "Offset Log")) {
        return;
      }

      foreach (var graph in graphs) {

        // Reads the offset ID stored under the offset key, and OffsetsManager must hold that
        // offset, which RefreshOffsets has loaded before this runs during Initialize.
        var offsetID = new Guid(graph.GetGraphKeyCollection().First(ext => ext.KeyName == GraphKey.KeyOffsetID).Value);
        var name = modMain.MemoryManager.OffsetsManager[offsetID].Offset.QualifiedName;

        graph.Name = name.MaxLength(60); //truncate if long.  Database has a max length
        graph.ChangeState = ChangeState.Modified;
      }

      repository.SaveAll(graphs);

      modMain.MemoryManager.InitReportObjects();
    }
  }
}
