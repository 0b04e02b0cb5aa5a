using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.Logging;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Service;
using log4net;

namespace ValvaVik.Server.Custom
{
    /// <summary>
    /// Reads survey rows from an LAS file for one lateral and bulk inserts those deeper than the
    /// deepest depth already stored. If no transaction is passed in, ImportFile opens and commits
    /// its own.
    /// </summary>
    public class SurveyLASReader : IFitsReader
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SurveyReader));

        private readonly Guid _lateralID;
        private readonly FileTemplate _fileTemplate;
        private readonly FileProcessor _fileProcess;
        private readonly FileInfo _localFile;
        private readonly IEntityFactory<SurveyDatum> _surveyDataFactory = new DranerelFactory<SurveyDatum>();
        private readonly IEntityFactory<FileSummary> _fileSummaryFactory = new DranerelFactory<FileSummary>();
        private readonly DoubleUtility _doubleUtility = new DoubleUtility();
        private List<IEnumerable<RowElement>> _dataCollection;
        private DbContextTransaction _transaction;
        private readonly double _offsetDepth;
        private readonly DranerelRepository<SurveyDatum> _surveyDataRepository;

        /// <summary>
        /// transaction may be null. The repository is bound to whatever is passed here and is
        /// rebound in ImportFile when that method opens its own transaction.
        /// </summary>
        public SurveyLASReader(Guid lateralID, FileTemplate fileTemplate, FileProcessor fileProcess, FileInfo localFile, double offsetDepth, DbContextTransaction transaction)
        {
            _lateralID = lateralID;
            _fileTemplate = fileTemplate;
            _fileProcess = fileProcess;
            _localFile = localFile;
            _transaction = transaction;
            _offsetDepth = offsetDepth;

            _surveyDataRepository = new DranerelRepository<SurveyDatum>
            {
                DbContextTransaction = transaction
            };
        }

        private List<IEnumerable<RowElement>> DataCollection
        {
            get { return _dataCollection; }
        }

        /// <summary>
        /// Builds one list of RowElements for each file row that passes the depth filter. Column
        /// positions come from the field IDs in the template.
        /// </summary>
        private void ProcessFile()
        {
            _dataCollection = new List<IEnumerable<RowElement>>();

            var measureDepthFieldID = 0;
            var inclinationFieldID = 0;
            var azimuthFieldID = 0;
            var tvdFieldID = -1;
            var nsFieldID = -1;
            var ewFieldID = -1;
            var vsFieldID = -1;
            var doglegFieldID = -1;
            var buFieldID = -1;
            var cdFieldID = -1;
            var codFieldID = -1;

            // Only the first row definition of the first data template supplies the field
            // positions.
            var dataElements = _fileTemplate.DataTemplate[0].RowDefinition[0].DataElement;
            foreach (var item in dataElements)
            {
                switch (item.fieldName)
                {
                    case "MeasureDepth":
                        measureDepthFieldID = int.Parse(item.fieldID);
                        break;
                    case "Inclination":
                        inclinationFieldID = int.Parse(item.fieldID);
                        break;
                    case "Azimuth":
                        azimuthFieldID = int.Parse(item.fieldID);
                        break;
                    case "TrueVerticalDepth":
                        tvdFieldID = int.Parse(item.fieldID);
                        break;
                    case "NorthSouth":
                        nsFieldID = int.Parse(item.fieldID);
                        break;
                    case "EastWest":
                        ewFieldID = int.Parse(item.fieldID);
                        break;
                    case "VerticalSection":
                        vsFieldID = int.Parse(item.fieldID);
                        break;
                    case "DogLegSeverity":
                        doglegFieldID = int.Parse(item.fieldID);
                        break;
                    case "BuildUpRate":
                        buFieldID = int.Parse(item.fieldID);
                        break;
                    case "ClosureDistance":
                        cdFieldID = int.Parse(item.fieldID);
                        break;
                    case "ClosureDirection":
                        codFieldID = int.Parse(item.fieldID);
                        break;
                }
            }

            var lasFile = new LASFileInfo(_localFile.FullName, null);

            lasFile.Parse();

            var lateralRepo = new DranerelRepository<Lateral>();

            var lateralQueryService = new LateralQueryService(
                lateralRepo,
                CurveDataRepositoryHelper.Get(null),
                new DranerelRepository<SurveyDatum>(),
                new DranerelRepository<Curve>());

            var lateral = lateralRepo.FindById(_lateralID, null);

            var maxExistingDepth = lateralQueryService.QueryMaxMeasureDepthGamma(lateral);

            foreach (DataRow row in lasFile.Data.Rows)
            {
                var rowElementList = new List<RowElement>();

                double mdOfRow;
                // A depth that cannot be converted becomes -1 instead of aborting the file. The
                // row then passes the test below only if -1 is past the stored maximum or matches
                // the offset depth.
                try
                {
                    mdOfRow = Convert.ToDouble(row[measureDepthFieldID]);
                }
                catch (Exception)
                {
                    mdOfRow = -1;
                }

                // Import the row if it is deeper than the max existing depth,
                // or if it sits at the offset depth and that is beyond the max existing depth.
                if ((mdOfRow > maxExistingDepth) || (_doubleUtility.Equals(mdOfRow, _offsetDepth) && _offsetDepth > maxExistingDepth))
                {
                    RowElement re = new RowElement{ ElementName = "MeasureDepth", ElementValue = row[measureDepthFieldID].ToString(), ElementType = RowElement.RowElementType.DataField};
                    rowElementList.Add(re);

                    re = new RowElement { ElementName = "Inclination", ElementValue = row[inclinationFieldID].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElementList.Add(re);

                    re = new RowElement { ElementName = "Azimuth", ElementValue = row[azimuthFieldID].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElementList.Add(re);

                    // A field ID of -1 gives a null value. ImportFile skips null values, so that
                    // property stays unset.
                    re = new RowElement { ElementName = "TrueVerticalDepth", ElementValue = tvdFieldID == -1 ? null : row[tvdFieldID].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElementList.Add(re);

                    // A value of "S" in the column right after NorthSouth marks the value as
                    // south, and prefixing "-" stores it negative: "120.5" followed by "S" becomes
                    // "-120.5". The catch keeps the value as read when that column does not exist.
                    re = new RowElement { ElementName = "NorthSouth", ElementValue = nsFieldID == -1 ? null : row[nsFieldID].ToString() };

                    try
                    {
                        if (nsFieldID != -1 && row[nsFieldID + 1].ToString().ToUpper().Equals("S"))
                        {
                            re.ElementValue = re.ElementValue.Insert(0, "-");
                        }
                    }
                    catch
                    {
                        // don't change the sign if "S" is not the next field
                    }


                    re.ElementType = RowElement.RowElementType.DataField;
                    rowElementList.Add(re);

                    // Same rule as NorthSouth, with "W" in the next column marking west.
                    re = new RowElement {ElementName = "EastWest", ElementValue = ewFieldID == -1 ? null : row[ewFieldID].ToString()};

                    try
                    {
                        if (ewFieldID != -1 && row[ewFieldID + 1].ToString().ToUpper().Equals("W"))
                        {
                            re.ElementValue = re.ElementValue.Insert(0, "-");
                        }
                    }
                    catch
                    {
                        // don't change the sign if "W" is not the next field
                    }

                    re.ElementType = RowElement.RowElementType.DataField;
                    rowElementList.Add(re);

                    re = new RowElement { ElementName = "VerticalSection", ElementValue = vsFieldID == -1 ? null : row[vsFieldID].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElementList.Add(re);

                    re = new RowElement { ElementName = "DogLegSeverity", ElementValue = doglegFieldID == -1 ? null : row[doglegFieldID].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElementList.Add(re);

                    re = new RowElement { ElementName = "BuildUpRate", ElementValue = buFieldID == -1 ? null : row[buFieldID].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElementList.Add(re);

                    re = new RowElement { ElementName = "ClosureDistance", ElementValue = cdFieldID == -1 ? null : row[cdFieldID].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElementList.Add(re);

                    re = new RowElement { ElementName = "ClosureDirection", ElementValue = codFieldID == -1 ? null : row[codFieldID].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElementList.Add(re);

                    // Only rows that passed the depth filter are collected, so an empty list means
                    // the file has nothing new to import.
                    _dataCollection.Add(rowElementList);
                }
            }
        }

        /// <summary>
        /// Converts the collected rows to SurveyDatum records and bulk inserts them. When a file
        /// processor is set, it also records the outcome and depth range on it. Throws when no row
        /// is deeper than the stored data.
        /// </summary>
        public ImportResult ImportFile()
        {
            var start = DateTime.Now.Ticks;

            var recordsProcessed = 0;
            // The min and max start at opposite extremes so the first parsed depth sets both. Rows
            // at 8000.5 and 8100 give Min 8000.5 and Max 8100.
            double minMeasureDepth = double.MaxValue;
            double maxMeasureDepth = double.MinValue;

            // The file is parsed only once; later calls reuse the collected rows.
            if (_dataCollection == null)
            {
                ProcessFile();
            }

            // Ensure that there are data in the file prior to importing.
            if (_dataCollection != null && _dataCollection.Count == 0)
            {
                throw new Exception("There are no records to import from this file. Check to ensure that the file doesn't contain duplicate data or data for the same measure depth range from previous files.");
            }

            var surveysToInsert = new List<SurveyDatum>();

            DranerelContext session = null;
            var noTransaction = false;
            var succeeded = false;
            // With no caller transaction, this call owns a new session and transaction and must
            // close both in finally.
            if (_transaction == null)
            {
                noTransaction = true;
                session = (DranerelContext) _surveyDataRepository.CreateEntitySession(false, true, null);
                _transaction = session.BeginTransaction();
                _surveyDataRepository.DbContextTransaction = _transaction;
            }

            try
            {
                foreach (var row in DataCollection)
                {
                    var surveyData = _surveyDataFactory.CreateForBulkInsert(sd => sd.SurveyDataID = Guid.NewGuid());

                    surveyData.FileProcessorID = _fileProcess?.FileProcessorID;
                    surveyData.LateralID = _lateralID;

                    foreach (var re in row)
                    {
                        if (re.ElementValue != null)
                        {
                            switch (re.ElementName)
                            {
                                case "MeasureDepth":
                                    // double.Parse uses the current culture. A value that does not
                                    // parse throws here and sends the whole import to the catch
                                    // below.
                                    var md = double.Parse(re.ElementValue);
                                    if (md > maxMeasureDepth)
                                        maxMeasureDepth = md;

                                    if (md < minMeasureDepth)
                                        minMeasureDepth = md;

                                    surveyData.MeasureDepth = md;
                                    break;
                                case "Inclination":
                                    surveyData.Inclination = double.Parse(re.ElementValue);
                                    break;
                                case "Azimuth":
                                    surveyData.Azimuth = double.Parse(re.ElementValue);
                                    break;
                                case "TrueVerticalDepth":
                                    surveyData.TrueVerticalDepth = double.Parse(re.ElementValue);
                                    break;
                                case "NorthSouth":
                                    surveyData.NorthSouth = double.Parse(re.ElementValue);
                                    break;
                                case "EastWest":
                                    surveyData.EastWest = double.Parse(re.ElementValue);
                                    break;
                                case "VerticalSection":
                                    surveyData.VerticalSection = double.Parse(re.ElementValue);
                                    break;
                                case "DogLegSeverity":
                                    surveyData.DogLegSeverity = double.Parse(re.ElementValue);
                                    break;
                                case "BuildUpRate":
                                    surveyData.BuildupRate = double.Parse(re.ElementValue);
                                    break; 
                                case "ClosureDistance":
                                    surveyData.ClosureDistance = double.Parse(re.ElementValue);
                                    break;
                                case "ClosureDirection":
                                    surveyData.ClosureDirection = double.Parse(re.ElementValue);
                                    break;
                            }
                        }
                    }
                    surveysToInsert.Add(surveyData);
                    recordsProcessed++;
                }

                // Rows are inserted in the order of their new Guids, not by depth.
                _surveyDataRepository.BulkInsert(surveysToInsert.OrderBy(sd => sd.SurveyDataID));

                var endTicks = DateTime.Now.Ticks;
                // Ticks are 100 ns units, so a gap of 12,345,678 ticks is 1234.5678 ms.
                var duration = new TimeSpan(endTicks - start);

                var ir = new ImportResult
                {
                    Successful = true,
                    ProcessTime = duration.TotalMilliseconds,
                    RecordsProcessed = recordsProcessed
                };

                // Without a file processor, the result is returned and nothing else is saved.
                if (_fileProcess == null)
                {
                    succeeded = true;
                    return ir;
                }
                _fileProcess.Successful = true;
                // The cast truncates, so 1234.9 ms is stored as 1234.
                _fileProcess.ProcessTime = (int) duration.TotalMilliseconds;
                _fileProcess.RecordsProcessed = recordsProcessed;
                _fileProcess.ChangeState = ChangeState.Modified;

                var fileProcessRepo = new DranerelRepository<FileProcessor>
                {
                    DbContextTransaction = _transaction
                };
                fileProcessRepo.Save(_fileProcess, null);

                var fileSummary = _fileSummaryFactory.Create();
                fileSummary.FileProcessorID = _fileProcess.FileProcessorID;
                // Depths are narrowed to float for the summary, so very precise values may be
                // rounded.
                fileSummary.MaxDepth = (float) maxMeasureDepth;
                fileSummary.MinDepth = (float) minMeasureDepth;

                var fileSummaryRepository = new DranerelRepository<FileSummary>()
                {
                    DbContextTransaction = _transaction
                };
                fileSummaryRepository.Save(fileSummary, null);

                succeeded = true;
                return ir;
            }
            catch (Exception ex)
            {
                // With a caller's transaction, the failure is written to the file processor inside
                // it before rethrowing; in the self-owned case the surveys are rolled back first and
                // the failure is written on its own connection. Without a file processor, the
                // exception is simply rethrown.
                Logger.Error(ex);
                if (noTransaction)
                    _transaction.Rollback();

                if(_fileProcess == null) throw;

                _fileProcess.Successful = false;
                _fileProcess.ProcessTime = 0;
                _fileProcess.RecordsProcessed = 0;
                _fileProcess.ErrorText = ex.Message;
                _fileProcess.ChangeState = ChangeState.Modified;

            
                var fileProcessRepo = new DranerelRepository<FileProcessor>
                {
                    DbContextTransaction = noTransaction ? null : _transaction
                };
                fileProcessRepo.Save(_fileProcess, null);
                throw;
            }
            finally
            {
                // Commit runs only after success; after a failure the catch has rolled back.
                if (noTransaction)
                {
                    if (succeeded)
                        session.Commit();
                    _transaction.Dispose();
                    session.Dispose();
                }
            }
        }
    }
}
