/*
 * Imports directional survey rows from a delimited file into a lateral's survey data. ProcessFile
 * maps the template's field names to column indexes and reads the file into a table. It keeps only
 * rows deeper than what the lateral already holds and turns each into named string elements.
 * ImportFile parses these into SurveyDatum entities, rejects non-numeric values and duplicate
 * depths, bulk-inserts them, and records the outcome and a depth summary on the file processor.
 * Both methods share the kept-row list and the transaction, which is either supplied by the caller
 * or opened and committed by ImportFile itself.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using ComponentArt.Web.UI;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Service;
using log4net;
using LinqKit;
using System.Data.Entity;
using General.Utilities;

namespace ValvaVik.Server.Custom
{
    public class SurveyReader : IFitsReader
    {
        private readonly Guid _lateralID;
        private readonly FileTemplate _fileTemplate;
        private readonly FileProcessor _fileProcess;
        private readonly FileInfo _localFile;
        /// <summary>
        /// Rows kept by ProcessFile, one list of elements per file line; it stays null until
        /// ImportFile first triggers processing.
        /// </summary>
        private List<IEnumerable<RowElement>> _dataCollection;
        private readonly IEntityFactory<SurveyDatum> _surveyDataFactory = new DranerelFactory<SurveyDatum>();
        /// <summary>
        /// The caller's transaction, or null; ImportFile replaces a null with a transaction it
        /// opens and then owns.
        /// </summary>
        private DbContextTransaction _transaction;
        /// <summary>
        /// Lower depth bound for imported rows, compared in ProcessFile against each row's measure
        /// depth.
        /// </summary>
        private readonly double _offsetDepth;
        private readonly DranerelRepository<SurveyDatum> _surveyDataRepository;
        private readonly IEntityFactory<FileSummary> _fileSummaryFactory = new DranerelFactory<FileSummary>();
        private readonly DoubleUtility _doubleUtility = new DoubleUtility();

        /// <summary>
        /// The survey repository is bound to the given transaction at once, so its queries and
        /// inserts join it; a null transaction is handled later by ImportFile.
        /// </summary>
        public SurveyReader(Guid lateralID, FileTemplate fileTemplate, FileProcessor fileProcess, FileInfo localFile, double offsetDepth, DbContextTransaction transaction)
        {
            _lateralID = lateralID;
            _fileTemplate = fileTemplate;
            _fileProcess = fileProcess;
            _localFile = localFile;
            _transaction = transaction;
            _surveyDataRepository = new DranerelRepository<SurveyDatum> {DbContextTransaction = transaction};
            _offsetDepth = offsetDepth;
        }

        private IEnumerable<IEnumerable<RowElement>> DataCollection
        {
            get { return _dataCollection; }
        }

        /// <summary>
        /// Fills _dataCollection from the local file. With checkIntegrity, the depth threshold also
        /// considers the lateral's existing survey rows; ImportFile calls it with false.
        /// </summary>
        private void ProcessFile(bool checkIntegrity)
        {
            _dataCollection = new List<IEnumerable<RowElement>>();
            //Get data field ID's
            int measureDepthField = 0;
            int inclinationField = 0;
            int azimuthField = 0;
            // Optional fields default to -1, meaning the template has no column for them and their
            // element value will be null. The three required fields default to column 0.
            int trueVerticalDepthField = -1;
            int northSouthField = -1;
            int eastWestField = -1;
            int verticalSectionField = -1;
            int dlsField = -1;
            int buildupRateField = -1;
            int closureDistanceField = -1;
            int closureDirectionField = -1;
            
            // Only the first data template and its first row definition are read; other templates
            // or row definitions have no effect here.
            DataTemplate dataTemplate = _fileTemplate.DataTemplate[0];

            // Maps each known field name to its zero-based column index taken from fieldID.
            // Unknown names are ignored, a repeated name keeps the last index, and a fieldID that
            // is not an integer makes int.Parse throw.
            foreach (DataElement dataField in dataTemplate.RowDefinition[0].DataElement)
            {
                switch (dataField.fieldName)
                {
                    case "MeasureDepth":
                        measureDepthField = int.Parse(dataField.fieldID);
                        break;
                    case "Inclination":
                        inclinationField = int.Parse(dataField.fieldID);
                        break;
                    case "Azimuth":
                        azimuthField = int.Parse(dataField.fieldID);
                        break;
                    case "TrueVerticalDepth":
                        trueVerticalDepthField = int.Parse(dataField.fieldID);
                        break;
                    case "NorthSouth":
                        northSouthField = int.Parse(dataField.fieldID);
                        break;
                    case "EastWest":
                        eastWestField = int.Parse(dataField.fieldID);
                        break;
                     case "VerticalSection":
                        verticalSectionField = int.Parse(dataField.fieldID);
                        break;
                    case "DogLegSeverity":
                        dlsField = int.Parse(dataField.fieldID);
                        break;
                    case "BuildUpRate":
                        buildupRateField = int.Parse(dataField.fieldID);
                        break;
                    case "ClosureDistance":
                        closureDistanceField = int.Parse(dataField.fieldID);
                        break;
                    case "ClosureDirection":
                        closureDirectionField = int.Parse(dataField.fieldID);
                        break;
                    default:
                        break;
                }
            }

            DranerelRepository<Lateral> lateralRepository = new DranerelRepository<Lateral>();
            LateralQueryService lateralQueryService = new LateralQueryService(lateralRepository,
                                                                              CurveDataRepositoryHelper.Get(),
                                                                              new DranerelRepository<SurveyDatum>(),
                                                                              new DranerelRepository<Curve>());

            // Rows shallower than this depth are skipped before any elements are built. It starts
            // at double.MaxValue so that, without the integrity check, the lateral's current
            // maximum depth alone decides it.
            double minMeasureDepth = double.MaxValue;
            if (checkIntegrity)
            {
                using (IEntitySession innerContext = _surveyDataRepository.CreateEntitySession(false))
                {

                    // Takes the ten deepest existing surveys on the lateral and uses the
                    // shallowest of them, so rows overlapping those ten stations still pass this
                    // first filter.
                    var previousFilesSurveys =
                        _surveyDataRepository.QueryAll(innerContext).Where(sd => sd.LateralID == _lateralID).
                            OrderByDescending(sd => sd.MeasureDepth).Take(10).ToList();

                    minMeasureDepth = previousFilesSurveys.Any() ? previousFilesSurveys.Min(sd =>  sd.MeasureDepth) : minMeasureDepth;
                }
            }

            double currentLateralMaxDepth = lateralQueryService.QueryMaxMeasureDepth(lateralRepository.FindById(_lateralID));
            
            // Example: the ten deepest existing stations span 910 to 1000 and the lateral's
            // maximum is 1000, so the threshold is 910; with no integrity check it is simply 1000.
            minMeasureDepth = Math.Min(minMeasureDepth, currentLateralMaxDepth);

            // Columns are addressed by the indexes found above, so the template's fieldIDs must
            // match the column order of the converted table.
            DataTable dataTable = ExcelConverter.ConvertDelimFileToDataTable(_localFile.FullName);
            // Counts every table row, kept or not, starting at 1, so RowNumber matches the line's
            // position in the table and can be compared with Rows.Count after the loop.
            int rowNumber = 0;
            
            foreach (DataRow dataRow in dataTable.Rows)
            {
                rowNumber++;
                List<RowElement> row = new List<RowElement>();

                double currentRowMeasureDepth;
                try
                {
                    // A depth that cannot be converted becomes -1, which is below any non-negative
                    // threshold, so header or text lines are skipped quietly instead of failing
                    // the import.
                    currentRowMeasureDepth = Convert.ToDouble(dataRow[measureDepthField]);
                }
                catch (Exception)
                {
                    currentRowMeasureDepth = -1;
                }

                if (currentRowMeasureDepth >= minMeasureDepth)
                {
                    RowElement element = new RowElement {ElementName = "MeasureDepth", ElementValue = dataRow[measureDepthField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber};
                    row.Add(element);
                    element = new RowElement { ElementName = "Inclination", ElementValue = dataRow[inclinationField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber };
                    row.Add(element);
                    element = new RowElement { ElementName = "Azimuth", ElementValue = dataRow[azimuthField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber };
                    row.Add(element);
                    // Optional fields without a column get a null value, which ImportFile skips,
                    // leaving that property of the survey unset.
                    element = new RowElement { ElementName = "TrueVerticalDepth", ElementValue = trueVerticalDepthField == -1 ? null : dataRow[trueVerticalDepthField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber };
                    row.Add(element);

                    element = new RowElement { ElementName = "NorthSouth", ElementValue = northSouthField == -1 ? null : dataRow[northSouthField].ToString(), RowNumber = rowNumber };
                    try
                    {
                        // A hemisphere letter may sit in the column just left or just right of the
                        // value; an S there makes the value negative unless it already holds a
                        // minus sign. Example: cells "S" and "123.4" give "-123.4". An index past
                        // the last column throws, and the empty catch then leaves the value
                        // unsigned.
                        if (northSouthField > 0 && dataRow[northSouthField - 1].ToString().ToUpper().Equals("S") && !element.ElementValue.Contains("-"))
                            element.ElementValue = element.ElementValue.Insert(0, "-");
                        else if (northSouthField != -1 && dataRow[northSouthField + 1].ToString().ToUpper().Equals("S") && !element.ElementValue.Contains("-"))
                            element.ElementValue = element.ElementValue.Insert(0, "-");
                    }
                    catch { }

                    element.ElementType = RowElement.RowElementType.DataField;
                    row.Add(element);

                    element = new RowElement { ElementName = "EastWest", ElementValue = eastWestField == -1 ? null : dataRow[eastWestField].ToString(), RowNumber = rowNumber };
                    try
                    {
                        // Same sign rule for East/West: a W in the neighbouring column on either
                        // side negates the value.
                        if (eastWestField > 0 && dataRow[eastWestField - 1].ToString().ToUpper().Equals("W") && !element.ElementValue.Contains("-"))
                            element.ElementValue = element.ElementValue.Insert(0, "-");
                        else if (eastWestField != -1 && dataRow[eastWestField + 1].ToString().ToUpper().Equals("W") && !element.ElementValue.Contains("-"))
                            element.ElementValue = element.ElementValue.Insert(0, "-");
                    }
                    catch { }

                    element.ElementType = RowElement.RowElementType.DataField;
                    row.Add(element);
                    element = new RowElement { ElementName = "VerticalSection", ElementValue = verticalSectionField == -1 ? null : dataRow[verticalSectionField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber };
                    row.Add(element);
                    element = new RowElement { ElementName = "DogLegSeverity", ElementValue = dlsField == -1 ? null : dataRow[dlsField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber };
                    row.Add(element);
                    element = new RowElement { ElementName = "BuildUpRate", ElementValue = buildupRateField == -1 ? null : dataRow[buildupRateField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber };
                    row.Add(element);
                    element = new RowElement { ElementName = "ClosureDistance", ElementValue = closureDistanceField == -1 ? null : dataRow[closureDistanceField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber };
                    row.Add(element);
                    element = new RowElement { ElementName = "ClosureDirection", ElementValue = closureDirectionField == -1 ? null : dataRow[closureDirectionField].ToString(), ElementType = RowElement.RowElementType.DataField, RowNumber = rowNumber };
                    row.Add(element);

                    // A row is kept only if it is deeper than the lateral's current maximum and
                    // not shallower than the offset, or if it equals the offset by
                    // DoubleUtility.Equals while the offset itself is deeper than that maximum.
                    // Example: maximum 1000 and offset 900 keep 1010 but not 950; offset 1050
                    // drops 1010 and keeps 1050 and 1060.
                    if ((currentRowMeasureDepth >= _offsetDepth && currentRowMeasureDepth > currentLateralMaxDepth)
                        || (_doubleUtility.Equals(currentRowMeasureDepth, _offsetDepth) && _offsetDepth > currentLateralMaxDepth))
                    {
                        _dataCollection.Add(row);
                    }
                }
            }

            // Drops the last line of the file when it was kept; if that line was already
            // filtered out, the kept rows stay as they are.
            if (dataTemplate.ignoreLastRow && _dataCollection.Count > 0 && _dataCollection[_dataCollection.Count - 1].First().RowNumber == dataTable.Rows.Count)
                _dataCollection.RemoveAt(_dataCollection.Count - 1);
        }


        /// <summary>
        /// Runs the whole import and returns its timing and record count. Failures are logged,
        /// written to the file processor when there is one, and rethrown. An empty row set throws
        /// before any transaction is opened.
        /// </summary>
        public ImportResult ImportFile()
        {
            // Elapsed time is measured from here, so it includes file processing when that has not
            // run yet.
            long startTicks = DateTime.Now.Ticks;
            int recordCount = 0;
            double minMeasureDepth = double.MaxValue;
            double maxMeasureDepth = double.MinValue;
            // Processing happens lazily on the first call, without the integrity check.
            if (_dataCollection == null)
            {
                ProcessFile(false);
            }

            if (_dataCollection != null && _dataCollection.Count == 0)
            {
                throw new Exception("There are no records to import from this file. Check to ensure that the file doesn't contain duplicate data or data for the same measure depth range from previous files.");
            }
            List<SurveyDatum> surveyDatums = new List<SurveyDatum>();
            
            bool createQuickContext = false;
            bool succeeded = false;
            DranerelContext dranerelContext = null;

            // Without a caller transaction, this method opens its own context and transaction and
            // binds the survey repository to it; createQuickContext records that ownership for the
            // catch and finally blocks. With a caller transaction nothing here commits or rolls
            // back, and the caller decides.
            if (_transaction == null)
            {
                createQuickContext = true;
                dranerelContext = (DranerelContext)new DranerelRepository<SurveyDatum>().CreateEntitySession(false);
                _transaction = dranerelContext.BeginTransaction();
                _surveyDataRepository.DbContextTransaction = _transaction;
            }

            try
            {
                foreach (var row in DataCollection)
                {
                    // Each survey gets a fresh Guid as its key when it is created.
                    SurveyDatum surveyDatum = _surveyDataFactory.CreateForBulkInsert(sd => { sd.SurveyDataID = Guid.NewGuid(); });
                    
                    // Without a file processor, the surveys carry a null FileProcessorID.
                    surveyDatum.FileProcessorID = _fileProcess != null ? _fileProcess.FileProcessorID : (Guid?)null;

                    surveyDatum.LateralID = _lateralID;
                    foreach (var item in row)
                    {
                        // Null or empty values are skipped, so the property keeps its default. Any
                        // other value must parse as a double or the whole import fails with a
                        // message naming the field, value and row.
                        if (!string.IsNullOrEmpty(item.ElementValue))
                        {
                            double fV;
                            bool isValueNumeric = double.TryParse(item.ElementValue, out fV);
                            if (!isValueNumeric)
                            {
                                throw new Exception(string.Format("{0} is not numeric ({1}) on row {2}.", item.ElementName, item.ElementValue,item.RowNumber));
                            }
                            switch (item.ElementName)
                            {
                                case "MeasureDepth":
                                    double measureDepth = double.Parse(item.ElementValue);

                                    // Tracks the file's depth range for the FileSummary written
                                    // after a successful import.
                                    maxMeasureDepth = measureDepth > maxMeasureDepth ? measureDepth : maxMeasureDepth;
                                    minMeasureDepth = measureDepth < minMeasureDepth ? measureDepth : minMeasureDepth;
                                    surveyDatum.MeasureDepth = measureDepth;
                                    break;
                                case "Inclination":
                                    surveyDatum.Inclination = double.Parse(item.ElementValue);
                                    break;
                                case "Azimuth":
                                    surveyDatum.Azimuth = double.Parse(item.ElementValue);
                                    break;
                                case "TrueVerticalDepth":
                                    surveyDatum.TrueVerticalDepth = fV;
                                    break;
                                case "NorthSouth":
                                    surveyDatum.NorthSouth = fV;
                                    break;
                                case "EastWest":
                                    surveyDatum.EastWest = fV;
                                    break;
                                case "VerticalSection":
                                    surveyDatum.VerticalSection = fV;
                                    break;
                                case "DogLegSeverity":
                                    surveyDatum.DogLegSeverity = fV;
                                    break;
                                case "BuildUpRate":
                                    surveyDatum.BuildupRate = fV;
                                    break;
                                case "ClosureDistance":
                                    surveyDatum.ClosureDistance = fV;
                                    break;
                                case "ClosureDirection":
                                    surveyDatum.ClosureDirection = fV;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    surveyDatums.Add(surveyDatum);
                    recordCount++;
                }

                // Rejects the whole file before anything is inserted if two rows share the same
                // measure depth, compared exactly.
                if (surveyDatums.GroupBy(x => new {x.MeasureDepth}).Where(g => g.Count() > 1).Any())
                {
                    throw new Exception(
                        "There is a duplicated measure depth in this file. Please resolve this issue then try reprocessing the file.");
                }

               
                // All surveys go in one bulk call on the bound transaction, ordered by their IDs.
                _surveyDataRepository.BulkInsert(surveyDatums.OrderBy(sd => sd.SurveyDataID));

                long endTicks = DateTime.Now.Ticks;
                TimeSpan totalTime = new TimeSpan(endTicks - startTicks);

                ImportResult ir = new ImportResult
                                  {
                                      Successful = true,
                                      ProcessTime = totalTime.TotalMilliseconds,
                                      RecordsProcessed = recordCount
                                  };

                // Without a file processor there is nothing to record, so no summary is written.
                // An owned transaction is still committed in the finally block because succeeded
                // is set.
                if (_fileProcess == null)
                {
                    succeeded = true;
                    return ir;
                }

                // Marks the file processor successful with the time in whole milliseconds and
                // saves it on the same transaction as the surveys.
                _fileProcess.Successful = true;
                _fileProcess.ProcessTime = (int)totalTime.TotalMilliseconds;
                _fileProcess.RecordsProcessed = recordCount;
                _fileProcess.ChangeState = ChangeState.Modified;
                DranerelRepository<FileProcessor> fpRepository = new DranerelRepository<FileProcessor> { DbContextTransaction = _transaction };
                fpRepository.Save(_fileProcess);

                FileSummary fileSummary = _fileSummaryFactory.Create();
                fileSummary.FileProcessorID = _fileProcess.FileProcessorID;
                // The summary stores the tracked minimum and maximum depth as float.
                fileSummary.MaxDepth = (float) maxMeasureDepth;
                fileSummary.MinDepth = (float) minMeasureDepth;

                DranerelRepository<FileSummary> fsRepository = new DranerelRepository<FileSummary> {DbContextTransaction = _transaction};
                fsRepository.Save(fileSummary);

                succeeded = true;
                return ir;
            }
            catch (Exception exc)
            {
                // In the self-owned case the survey rows are rolled back first and the failure
                // state is saved on its own connection; otherwise it is saved on the caller's
                // transaction, and persists only if that is later committed.
                Logger.Error(exc);
                if (createQuickContext)
                    _transaction.Rollback();
                if (_fileProcess != null)
                {
                    _fileProcess.Successful = false;
                    _fileProcess.ProcessTime = 0;
                    _fileProcess.RecordsProcessed = 0;
                    _fileProcess.ErrorText = exc.Message;
                    _fileProcess.ChangeState = ChangeState.Modified;
                    DranerelRepository<FileProcessor> fpRepository = new DranerelRepository<FileProcessor> { DbContextTransaction = createQuickContext ? null : _transaction };
                    fpRepository.Save(_fileProcess);
                }
                throw;
            }
            finally
            {
                // The context this method opened is committed in the finally block after success;
                // after an exception the catch has already rolled it back.
                if (createQuickContext)
                {
                    if (succeeded)
                        dranerelContext.Commit();
                    _transaction.Dispose();
                    dranerelContext.Dispose();
                }
            }
        }

        /// <summary>
        /// Shared logger for the import failures caught in ImportFile.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof (SurveyReader));
    }
}
