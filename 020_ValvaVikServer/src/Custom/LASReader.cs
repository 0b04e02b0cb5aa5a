/*
 * Imports a LAS well-log file into the curves and curve data of one lateral. It also offers two
 * static helpers that overwrite or replace one curve's data over a depth range from an already
 * parsed file. ImportFile parses the file and aligns its depth step with the lateral's step. It
 * matches each template data element to a file curve and a stored curve, and trims trailing rows
 * that hold no imported values. It then builds data points per curve, filling depth gaps with
 * null-value points, and bulk-inserts only depths past existing data and past the starting survey
 * depth. All repository work shares one DbContextTransaction, either passed to the constructor or
 * opened by ImportFile, and the file processor record, when given, receives the outcome.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;
using DRANEREL.Well.Service;
using LinqKit;
using log4net;

namespace ValvaVik.Server.Custom
{
    /// <summary>
    /// One instance is bound to a single lateral, file template, optional file processor and local
    /// file, and ImportFile is its working entry point.
    /// </summary>
    public class LASReader : IFitsReader
    {
        private readonly FileTemplate _fileTemplate;
        private readonly FileProcessor _fileProcess;
        private readonly IEntityFactory<CurveDatum> _curveDataFactory = new DranerelFactory<CurveDatum>();
        private readonly IEntityFactory<FileSummary> _fileSummaryFactory = new DranerelFactory<FileSummary>();
        private readonly FileInfo _localFile;
        /// <summary>
        /// Not readonly because ImportFile replaces it with a transaction of its own when the
        /// constructor received null.
        /// </summary>
        private System.Data.Entity.DbContextTransaction _transaction;
        private readonly DranerelRepository<Lateral> _lateralRepository;
        private readonly DranerelRepository<Curve> _curveRepository;
        private readonly ICurveDataRepository _curveDataRepository;
        private readonly LateralQueryService _lateralQueryService;
        private readonly Guid _lateralID;
        private readonly DoubleUtility _doubleUtility = new DoubleUtility();

        /// <summary>
        /// Every repository is created with the same transaction, which may be null here;
        /// ImportFile then assigns its own transaction to the lateral, curve and curve-data
        /// repositories before any query runs.
        /// </summary>
        public LASReader(Guid lateralID, FileTemplate fileTemplate, FileProcessor fileProcess, FileInfo localFile, System.Data.Entity.DbContextTransaction transaction)
        {
            _lateralID = lateralID;
            _fileTemplate = fileTemplate;
            _fileProcess = fileProcess;
            _localFile = localFile;
            _transaction = transaction;
            _lateralRepository = new DranerelRepository<Lateral> { DbContextTransaction = transaction };
            _curveRepository = new DranerelRepository<Curve> { DbContextTransaction = transaction };
            _curveDataRepository = CurveDataRepositoryHelper.Get(transaction);
            _lateralQueryService = new LateralQueryService(_lateralRepository, _curveDataRepository, new DranerelRepository<SurveyDatum> { DbContextTransaction = transaction }, _curveRepository);
        }

        /// <summary>
        /// Set during ImportFile from the last value of the lateral's starting measure depth query,
        /// or 0 when that query yields nothing; no point at or above this depth is inserted.
        /// </summary>
        public double StartingSurveyMeasureDepth { get; private set; }

        public ImportResult ImportFile()
        {
            // Raw ticks are subtracted later and turned into a TimeSpan, so ProcessTime is 10,000
            // ticks per millisecond of wall-clock time.
            var sw = DateTime.Now.Ticks;
            var ownsTransaction = false;
            var succeeded = false;
            DranerelContext context = null;
            // With no transaction passed in, this reader owns one and commits it in finally after
            // success. A passed-in transaction is left to the caller to commit or roll back.
            if (_transaction == null)
            {
                ownsTransaction = true;
                // The cast is needed because BeginTransaction, Commit and Dispose are called on
                // the concrete context held for the finally block.
                context = (DranerelContext) _lateralRepository.CreateEntitySession(false, true);
                _transaction = context.BeginTransaction();
                _lateralRepository.DbContextTransaction = _transaction;
                _curveRepository.DbContextTransaction = _transaction;
                _curveDataRepository.DbContextTransaction = _transaction;
            }
            try
            {
                var lateral = _lateralRepository.FindById(_lateralID);
                var lasFile = new LASFileInfo(_localFile.FullName);
                lasFile.Parse();
                // A file with a negative step is reversed first. A lateral with no step then takes
                // the file's step; once set, every later file whose step differs is resampled to it.
                if (lasFile.Step < 0)
                {
                    lasFile.ReverseStep();
                }
                if (!lateral.Step.HasValue)
                {
                    lateral.Step = Math.Abs(lasFile.Step);
                    lateral.ChangeState = ChangeState.Modified;
                }
                else if (!_doubleUtility.AreEqual(lateral.Step, lasFile.Step))
                {
                    lasFile.Resample(lateral.Step.Value);
                }
                // Checked after any resampling, because a zero step would keep the gap-filling
                // loop below from ever advancing.
                if (_doubleUtility.IsZero(lateral.Step ?? 0) || _doubleUtility.IsZero(lasFile.Step))
                    throw new Exception("Step cannot be 0.");
                if (!lateral.NullValue.HasValue)
                {
                    lateral.NullValue = lasFile.Null;
                    lateral.ChangeState = ChangeState.Modified;
                }
                if (lateral.ChangeState != ChangeState.Unchanged)
                    _lateralRepository.Save(lateral);

                StartingSurveyMeasureDepth = _lateralQueryService.QueryStartingMeasureDepth(lateral.LateralID).LastOrDefault();
                // Only the first row definition of the first data template drives which curves are
                // imported.
                var rowDefinition = _fileTemplate.DataTemplate[0].RowDefinition[0];
                var importedOrdinals = new List<int>();
                // Process the CurveTemplate
                foreach (var de in rowDefinition.DataElement)
                {
                    // find the curve with the matching name in the las file
                    var curveToFind = lasFile.Curves.Find(c => c.Name.Equals(de.fieldName));
                    // Get the curve data type
                    var ct = (DRANEREL.Well.Entity.CurveType)Enum.Parse(typeof(DRANEREL.Well.Entity.CurveType), de.fieldID);

                    // Build the predicate to find the curve
                    Expression<Func<Curve, bool>> predicate = e => e.LateralID == _lateralID;
                    predicate = PredicateBuilder.And(predicate, e => e.IsCalculated == false);
                    predicate = PredicateBuilder.And(predicate, e => e.CurveType == ct);
                    // Time curves are matched on lateral, non-calculated and type alone, so an
                    // existing time curve is reused whatever its name or unit; every other type
                    // must also match the file's name and unit.
                    if (ct != DRANEREL.Well.Entity.CurveType.Time)
                    {
                        predicate = PredicateBuilder.And(predicate, e => e.Name.Equals(curveToFind.Name));
                        predicate = PredicateBuilder.And(predicate, e => e.Unit == curveToFind.Unit);
                    }

                    // Recorded file column positions are used below to decide which trailing rows
                    // carry no imported value.
                    importedOrdinals.Add(curveToFind.Ordinal);

                    // query and create the curve if we don't already have it
                    var curveInDb = _curveRepository.FindByPredicate(predicate);
                    if (curveInDb == null)
                    {
                        curveInDb = new DranerelFactory<Curve>().Create();
                        curveInDb.LateralID = _lateralID;
                        curveInDb.Name = curveToFind.Name;
                        curveInDb.Description = curveToFind.Description;
                        curveInDb.Unit = curveToFind.Unit;
                        curveInDb.Ordinal = curveToFind.Ordinal;
                        curveInDb.IsCalculated = false;
                        curveInDb.CurveType = ct;
                        _curveRepository.Save(curveInDb);
                    }
                    else
                    {
                        curveInDb.ChangeState = ChangeState.Modified;
                        curveInDb.Ordinal = curveToFind.Ordinal;
                        _curveRepository.Save(curveInDb);
                    }
                    // Set after saving, this flag is what the data loop checks; file curves absent
                    // from the template stay unmarked and are skipped.
                    curveInDb.IsMarkedForImport = true;

                    // put the existing curve in the las file where the new curve was
                    var index = lasFile.Curves.IndexOf(curveToFind);
                    lasFile.Curves.Remove(curveToFind);
                    lasFile.Curves.Insert(index, curveInDb);
                }
                // remove extraneous last lines
                var dataRows = lasFile.Data.Rows.Cast<System.Data.DataRow>();
                foreach (var row in dataRows.Reverse())
                {
                    var containsValue = false;
                    foreach (var ordinal in importedOrdinals.Where(i => i > 0))
                    {
                        containsValue = !_doubleUtility.Equals(Convert.ToDouble(row[ordinal]), lasFile.Null) && !_doubleUtility.IsZero(Convert.ToDouble(row[ordinal]));
                        if (containsValue) break;
                    }
                    if (containsValue) break;
                    lasFile.Data.Rows.Remove(row);
                }

                // see what's already there.
                var curveDataSummaries = _curveDataRepository.GetCurveDataSummary(lateral.LateralID, lateral.NullValue).ToList();

                //read the data..
                var insertedCurveData = new List<CurveDatum>();
                // Only real file points inside the insert range affect this flag; gap-filling null
                // points do not.
                var allPointsAreHoles = true;
                foreach (var curve in lasFile.Curves.Where(c => c.CurveType != DRANEREL.Well.Entity.CurveType.DEPTH))
                {
                    if (!curve.IsMarkedForImport)
                    {
                        continue;
                    }

                    var curveDataToInsert = new List<CurveDatum>();
                    var currentReferenceDepth = (double)0;
                    // if there's already data there, then find the max depth so I don't overwrite it
                    var existingSummary = curveDataSummaries.FirstOrDefault(cdi => cdi.CurveID == curve.CurveID);
                    var dataPointToInsertDepth = (double) 0;
                    if (existingSummary != null)
                    {
                        // New points must lie deeper than the last non-null stored depth. When the
                        // repository cannot insert over existing rows and null points trail past
                        // that depth, those are deleted first. For example, MaxDepthNonNull 500,
                        // MaxDepth 520 and step 0.5 delete from 500.5 to the end.
                        dataPointToInsertDepth = existingSummary.MaxDepthNonNull;
                        if (!_curveDataRepository.InsertExistingIsOk && existingSummary.MaxDepth > existingSummary.MaxDepthNonNull)
                        {
                            _curveDataRepository.Delete(existingSummary.CurveID, dataPointToInsertDepth + lasFile.Step, double.MaxValue);
                        }
                    }
                    foreach (var row in dataRows)
                    {
                        // Column 0 is the depth, rounded to two decimals so step arithmetic
                        // compares cleanly.
                        var nextFileDataPointDepth = Math.Round((double) row[0], 2);
                        //make sure we have no duplicat depths.
                        currentReferenceDepth = _doubleUtility.IsZero(currentReferenceDepth) ? nextFileDataPointDepth : Math.Round(currentReferenceDepth + lasFile.Step, 2);
                        if (nextFileDataPointDepth < currentReferenceDepth)
                        {
                            throw new Exception($"Error parsing LAS file.  Measure depth ({nextFileDataPointDepth}) is less than expected ({currentReferenceDepth}).  Check for duplicate depths or the step value.");
                        }
                        while (currentReferenceDepth < nextFileDataPointDepth)
                        {
                            var emptyCurveDataPoint = _curveDataFactory.CreateForBulkInsert(cd => cd.CurveDataID = Guid.NewGuid());
                            emptyCurveDataPoint.CurveID = curve.CurveID;
                            emptyCurveDataPoint.FileProcessorID = _fileProcess?.FileProcessorID;
                            emptyCurveDataPoint.Depth = currentReferenceDepth;
                            emptyCurveDataPoint.Value = lasFile.Null;
                            if (currentReferenceDepth > dataPointToInsertDepth && currentReferenceDepth > StartingSurveyMeasureDepth)
                                curveDataToInsert.Add(emptyCurveDataPoint);
                            currentReferenceDepth = currentReferenceDepth + lasFile.Step;
                            // Bounds the gap-filling loop so an inconsistent step or depth cannot
                            // make it run without end.
                            if (currentReferenceDepth > 100000)
                            {
                                throw new Exception("Error parsing LAS file. Check for consistancy of depth step failed.");
                            }
                        }
                        var value = (double) row[curve.Ordinal];
                        if (nextFileDataPointDepth > dataPointToInsertDepth && nextFileDataPointDepth > StartingSurveyMeasureDepth)
                        {
                            var curveDatum = _curveDataFactory.CreateForBulkInsert(cd => cd.CurveDataID = Guid.NewGuid());
                            curveDatum.CurveID = curve.CurveID;
                            curveDatum.FileProcessorID = _fileProcess?.FileProcessorID;
                            curveDatum.Depth = nextFileDataPointDepth;
                            // Zero readings are stored as the file's null value, matching how the
                            // trimming step treats zero.
                            curveDatum.Value = _doubleUtility.IsZero(value) ? lasFile.Null : value;
                            allPointsAreHoles = allPointsAreHoles && _doubleUtility.IsHoleValue(curveDatum.Value, lasFile.Null);
                            curveDataToInsert.Add(curveDatum);
                        }
                    }
                    // do not use the context to insert curve data because of problems
                    _curveDataRepository.BulkInsert(lateral.LateralID, curveDataToInsert.OrderBy(cd => cd.CurveDataID));
                    insertedCurveData.AddRange(curveDataToInsert);
                }

                // Thrown inside the try, so the catch rolls back an owned transaction and records
                // the message on the file processor.
                if (insertedCurveData.Count == 0 || allPointsAreHoles)
                    throw new Exception(
                        "There are no records to import from this file. Check to ensure that the file doesn't contain duplicate data or data for the same measure depth range from previous files.");

                sw = (DateTime.Now.Ticks - sw);
                var timeToProcess = new TimeSpan(sw);
                // RecordsProcessed counts every inserted point across all curves, gap-filling null
                // points included.
                var result = new ImportResult { Successful = true, ProcessTime = timeToProcess.TotalMilliseconds, RecordsProcessed = insertedCurveData.Count };

                if (_fileProcess != null)
                {
                    _fileProcess.ChangeState = ChangeState.Modified;
                    _fileProcess.ProcessTime = (int)timeToProcess.TotalMilliseconds;
                    _fileProcess.RecordsProcessed = insertedCurveData.Count;
                    _fileProcess.Successful = true;
                    new DranerelRepository<FileProcessor> { DbContextTransaction = _transaction }.Save(_fileProcess);
                    var fileSummary = _fileSummaryFactory.Create();
                    fileSummary.FileProcessorID = _fileProcess.FileProcessorID;
                    // Depth bounds span the points inserted for all curves together, not per
                    // curve.
                    fileSummary.MinDepth = insertedCurveData.Min(cd => cd.Depth);
                    fileSummary.MaxDepth = insertedCurveData.Max(cd => cd.Depth);
                    fileSummary.Step = lateral.Step;
                    new DranerelRepository<FileSummary> { DbContextTransaction = _transaction }.Save(fileSummary);
                }
                succeeded = true;
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // When this reader owns the transaction, the curve data is rolled back first and
                // the failure is saved on its own connection; otherwise it is saved in the
                // caller's transaction. The exception is then rethrown.
                if (ownsTransaction)
                    _transaction.Rollback();
                if (_fileProcess != null)
                {
                    _fileProcess.Successful = false;
                    _fileProcess.ProcessTime = 0;
                    _fileProcess.RecordsProcessed = 0;
                    _fileProcess.ErrorText = ex.Message;
                    _fileProcess.ChangeState = ChangeState.Modified;
                    new DranerelRepository<FileProcessor> { DbContextTransaction = ownsTransaction ? null : _transaction }.Save(_fileProcess);
                }
                throw;
            }
            finally
            {
                // Commit happens only after a full success; on failure the catch has already
                // rolled back, and both paths dispose the transaction and the context.
                if (ownsTransaction)
                {
                    if (succeeded)
                        context.Commit();
                    _transaction.Dispose();
                    context.Dispose();
                }
            }
        }

        /// <summary>
        /// Overwrites stored values of one curve between beginDepth and endDepth, inclusive, with
        /// the file column at ordinal. Stored points are loaded sorted by depth, and each file row
        /// in range is binary-searched among them with a four-decimal depth comparer. Rows with no
        /// stored match are ignored, so no points are added, and the list is then bulk-updated.
        /// </summary>
        public static void RelogCurve(Curve targetCurve, LASFileInfo lasFile, int ordinal, double beginDepth, double endDepth, System.Data.Entity.DbContextTransaction txn)
        {
            var repo = CurveDataRepositoryHelper.Get(txn);
            var curveData = repo.QueryAll(new[] {targetCurve.CurveID}).Where(cd => cd.Depth >= beginDepth && cd.Depth <= endDepth).OrderBy(cd => cd.Depth).ToList();
            var depthName = lasFile.Data.Columns[0].ColumnName;
            // Invariant culture keeps the filter's decimals as points, e.g. "<depth column> >=
            // 100.5 AND <depth column> <= 200", whatever the server culture.
            var rowsToUpdate = lasFile.Data.Select(string.Format(CultureInfo.InvariantCulture, "{0} >= {1} AND {0} <= {2}", depthName, beginDepth, endDepth));
            var comparer = new ProjectionComparer<CurveDatum, double>(cd => cd.Depth, new DoubleComparer(4));
            foreach (var datum in rowsToUpdate)
            {
                // BinarySearch relies on the depth ordering done above and returns a negative
                // index when no stored depth matches within four decimals.
                var find = curveData.BinarySearch(new CurveDatum {Depth = (double) datum[0]}, comparer);
                if (find >= 0)
                {
                    curveData.ElementAt(find).Value = (double) datum[ordinal];
                }
            }
            repo.BulkUpdate(targetCurve.LateralID, curveData);
        }

        /// <summary>
        /// Replaces a curve's data in the inclusive range: stored points there are deleted, then
        /// every file row in range is inserted as a new point. Unlike ImportFile, there is no gap
        /// filling, no zero-to-null substitution and no FileProcessorID.
        /// </summary>
        public static void ImportCurve(Curve targetCurve, LASFileInfo lasFile, int ordinal, double beginDepth, double endDepth, System.Data.Entity.DbContextTransaction txn)
        {
            var repo = CurveDataRepositoryHelper.Get(txn);
            repo.Delete(targetCurve.CurveID, beginDepth, endDepth);
            var cdf = new DranerelFactory<CurveDatum>();
            var curveData = new List<CurveDatum>();
            var depthName = lasFile.Data.Columns[0].ColumnName;
            var rowsToUpdate = lasFile.Data.Select(string.Format(CultureInfo.InvariantCulture, "{0} >= {1} AND {0} <= {2}", depthName, beginDepth, endDepth));
            foreach (var datum in rowsToUpdate)
            {
                var cd = cdf.CreateForBulkInsert(c => c.CurveDataID = Guid.NewGuid());
                cd.CurveID = targetCurve.CurveID;
                cd.Depth = Convert.ToDouble(datum[0]);
                cd.Value = Convert.ToDouble(datum[ordinal]);
                curveData.Add(cd);
            }
            repo.BulkInsert(targetCurve.LateralID, curveData.OrderBy(cd => cd.CurveDataID));
        }

        /// <summary>
        /// Used by ImportFile's catch to log each failure before it is rethrown.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LASReader));
    }
}
