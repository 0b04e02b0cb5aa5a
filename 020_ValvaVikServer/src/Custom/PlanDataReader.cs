/*
 * Imports a delimited well-plan file into a new active plan for one lateral. ProcessFile reads the
 * file into a DataTable and uses the template's field IDs as column indexes. It turns each row
 * with a positive measured depth into named RowElement values. ImportFile runs ProcessFile on
 * first use and parses those values into PlanDatum records. It rejects duplicate depths,
 * deactivates the lateral's existing plans, saves a new plan and bulk-inserts the data. All of
 * this runs in the caller's transaction, or in one it opens, commits and disposes itself. The
 * FileProcessor record, when given, is marked as succeeded or failed, and a FileSummary records
 * the depth range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.IO;
using System.Data.Entity;
using DRANEREL.Infrastructure;

using DRANEREL.Import;
using DRANEREL.Infrastructure.File;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.DataAccess.Context;
using DRANEREL.Import.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.DataAccess.Base;
using General.Utilities;

namespace ValvaVik.Server.Custom
{
    /// <summary>
    /// Built for one file, template and lateral; ImportFile reads the file once and keeps the
    /// parsed rows for later calls on the same instance.
    /// </summary>
    public class PlanDataReader : IFitsReader
    {
        /// <summary>
        /// Stays null until ProcessFile runs; ImportFile uses the null to decide whether the file
        /// still has to be read.
        /// </summary>
        private List<IEnumerable<RowElement>> _dataCollection;
        private readonly FileTemplate _fileTemplate;
        private readonly IEntityFactory<FileSummary> _fileSummaryFactory = new DranerelFactory<FileSummary>();
        private readonly FileProcessor _fileProcess;
        private readonly FileInfo _localFile;
        /// <summary>
        /// Holds either the caller's transaction or one that ImportFile begins when none was
        /// passed; ImportFile keeps a flag so that it only commits or disposes a transaction it
        /// opened.
        /// </summary>
        private DbContextTransaction _transaction;
        private readonly Guid _lateralID;
        private readonly string _dataPlanName;

        public PlanDataReader(Guid lateralID, string dataPlanName, FileTemplate fileTemplate, FileProcessor fileProcess, FileInfo localFile, DbContextTransaction transaction)
        {
            _lateralID = lateralID;
            _dataPlanName = dataPlanName;
            _fileTemplate = fileTemplate;
            _fileProcess = fileProcess;
            _localFile = localFile;
            _transaction = transaction;


        }


        [SuppressMessage("Microsoft.Usage", "CA2214")]
        private IEnumerable<IEnumerable<RowElement>> DataCollection
        {
            // Gives ImportFile the parsed rows as a read-only sequence over the same list that
            // ProcessFile fills.
            get { return _dataCollection; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502"), SuppressMessage("Microsoft.Design", "CA1031")]
        private void ProcessFile()
        {
            // A new list replaces any earlier rows, so each call starts from an empty collection.
            _dataCollection = new List<IEnumerable<RowElement>>();

            // The required indexes default to 0 and the optional ones to -1, so an optional field
            // missing from the template, or given a fieldID of "-1", yields a null value.
            int measureDepthCount = 0;
            int inclinationCount = 0;
            int azimuthCount = 0;
            int tvdCount = -1;
            int nsCount = -1;
            int ewCount = -1;
            int verticalSectionCount = -1;
            int doglegCount = -1;
            int builtupCount = -1;
            int closureDistCount = -1;
            int closureDirCount = -1;



            // Only the first data template and its first row definition are read; other
            // definitions are not used.
            DataTemplate dataTemplate = _fileTemplate.DataTemplate[0];
            foreach (DataElement dataElement in dataTemplate.RowDefinition[0].DataElement)
            {
                // Each fieldID must parse as an integer, or int.Parse throws before the file is
                // opened. Unknown field names fall to default and are ignored, and a repeated name
                // keeps the last index given.
                switch (dataElement.fieldName)
                {
                    case "MeasureDepth":
                        measureDepthCount = int.Parse(dataElement.fieldID);
                        break;
                    case "Inclination":
                        inclinationCount = int.Parse(dataElement.fieldID);
                        break;

                    case "Azimuth":
                        azimuthCount = int.Parse(dataElement.fieldID);
                        break;
                    case "TrueVerticalDepth":
                        tvdCount = int.Parse(dataElement.fieldID);
                        break;
                    case "NorthSouth":
                        nsCount = int.Parse(dataElement.fieldID);
                        break;
                    case "EastWest":
                        ewCount = int.Parse(dataElement.fieldID);
                        break;
                    case "VerticalSection":
                        verticalSectionCount = int.Parse(dataElement.fieldID);
                        break;
                    case "DogLegSeverity":
                        doglegCount = int.Parse(dataElement.fieldID);
                        break;
                    case "BuildUpRate":
                        builtupCount = int.Parse(dataElement.fieldID);
                        break;
                    case "ClosureDistance":
                        closureDistCount = int.Parse(dataElement.fieldID);
                        break;
                    case "ClosureDirection":
                        closureDirCount = int.Parse(dataElement.fieldID);
                        break;
                    default:
                        break;
                }

            }

            // The DataTable columns are addressed by position, so every index taken from the
            // template is a zero-based column number in the delimited file.
            DataTable dt = ExcelConverter.ConvertDelimFileToDataTable(_localFile.FullName);
            var lastRowKept = false;

            foreach (System.Data.DataRow row in dt.Rows)
            {
                List<RowElement> rowElements = new List<RowElement>();
                double testdepth;
                try
                {
                    // A header line, blank cell (DBNull) or other non-numeric depth fails the
                    // conversion and becomes -1. The row is then dropped together with any row
                    // whose depth is zero or negative.
                    testdepth = System.Convert.ToDouble(row[measureDepthCount]);
                }
                catch (Exception)
                {
                    testdepth = -1;
                }
                // Records whether this row passed the depth filter; after the loop, only the value
                // from the file's final row is checked.
                lastRowKept = testdepth > 0;
                if (testdepth > 0)
                {
                    // The three required fields read their column directly, so an index past the
                    // last column throws and stops the whole import.
                    RowElement rowElement = new RowElement { ElementName = "MeasureDepth", ElementValue = row[measureDepthCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "Inclination", ElementValue = row[inclinationCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "Azimuth", ElementValue = row[azimuthCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "TrueVerticalDepth", ElementValue = tvdCount == -1 ? null : row[tvdCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "NorthSouth", ElementValue = nsCount == -1 ? null : row[nsCount].ToString() };
                    try
                    {
                        // The sign of the north-south value can sit in a neighbouring cell. The
                        // column before it is checked first (only when one exists, hence nsCount >
                        // 0), then the column after. For example, with nsCount 5, row[4] = "s" and
                        // row[5] = "120.5", the value becomes "-120.5"; the check ignores case.
                        if (nsCount > 0 && row[nsCount - 1].ToString().ToUpper().Equals("S"))
                        {
                            rowElement.ElementValue = rowElement.ElementValue.Insert(0, "-");
                        }
                        else if (nsCount != -1 && row[nsCount + 1].ToString().ToUpper().Equals("S"))
                        {
                            rowElement.ElementValue = rowElement.ElementValue.Insert(0, "-");
                        }

                    }
                    catch 
                    {

                    }
                    rowElement.ElementType = RowElement.RowElementType.DataField;
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "EastWest", ElementValue = ewCount == -1 ? null : row[ewCount].ToString() };
                    try
                    {
                        // The same neighbour check as north-south: a "W" in the column before, or
                        // else the one after, prefixes "-" to the east-west value.
                        if (ewCount > 0 && row[ewCount - 1].ToString().ToUpper().Equals("W"))
                        {
                            rowElement.ElementValue = rowElement.ElementValue.Insert(0, "-");
                        }
                        else if (ewCount != -1 && row[ewCount + 1].ToString().ToUpper().Equals("W"))
                        {
                            rowElement.ElementValue = rowElement.ElementValue.Insert(0, "-");
                        }

                    }
                    catch
                    {
                        
                    }
                    rowElement.ElementType = RowElement.RowElementType.DataField;
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "VerticalSection", ElementValue = verticalSectionCount == -1 ? null : row[verticalSectionCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "DogLegSeverity", ElementValue = doglegCount == -1 ? null : row[doglegCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "BuildUpRate", ElementValue = builtupCount == -1 ? null : row[builtupCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "ClosureDistance", ElementValue = closureDistCount == -1 ? null : row[closureDistCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);

                    rowElement = new RowElement { ElementName = "ClosureDirection", ElementValue = closureDirCount == -1 ? null : row[closureDirCount].ToString(), ElementType = RowElement.RowElementType.DataField };
                    rowElements.Add(rowElement);


                    // Every kept row carries all eleven elements in the same order. Fields missing
                    // from the template have a null value, and ImportFile skips these.
                    _dataCollection.Add(rowElements);
                }
            }

            //Some data files have rows at the bottom that either need to be ignored or possibly
            //deleted, although delete is not supported.  Checking of this flag is optional.
            //In the data template, as desireable.  
            if (dataTemplate.ignoreLastRow && _dataCollection.Count > 0 && lastRowKept)
            {
                // This removes the file's last line when the depth filter kept it; if that line was
                // already filtered out, the kept rows stay as they are.
                _dataCollection.RemoveAt(_dataCollection.Count - 1);
            }
        }

        public ImportResult ImportFile()
        {
            // Ticks count 100-nanosecond units, so the later difference converts to milliseconds
            // as ticks / 10,000.
            long startTicks = DateTime.Now.Ticks;
            int recordsProcessed = 0;
            // The smallest and largest measured depths, for the file summary.
            double minDepth = double.MaxValue;
            // These start at the extremes so the first parsed depth replaces both. One row at
            // depth 1500 gives min = max = 1500.
            double maxDepth = double.MinValue;
            if (_dataCollection == null)
            {
                // Only the first call reads the file; later calls reuse the parsed rows.
                ProcessFile();
            }

            // This exception is thrown before the try block, so no transaction is opened and the
            // FileProcessor is not updated.
            if (_dataCollection != null && _dataCollection.Count == 0)
            {
                throw new Exception("There are no records to import from this file. Check to ensure that the file doesn't contain duplicate data or data for the same measure depth range from previous files.");
            }

            //Now I need to translate the data to PlanData and save that to the database.
            var planData = new List<PlanDatum>();

            DranerelContext dranerelContext = null;
            bool createdTransaction = false;
            bool succeeded = false;
            // With no caller transaction, a new context and transaction are created here.
            // createdTransaction tells the catch and finally blocks that this method owns them.
            if (_transaction == null)
            {
                createdTransaction = true;
                DranerelRepository<PlanDatum> planDatumRepository = new DranerelRepository<PlanDatum>();
                dranerelContext = (DranerelContext)planDatumRepository.CreateEntitySession(false, true, null);
                _transaction = dranerelContext.BeginTransaction();
            }

            DranerelFactory<PlanDatum> dataFact = new DranerelFactory<PlanDatum>();

            try
            {
                int rowcnt = 0;
                foreach (IEnumerable<RowElement> dc in DataCollection)
                {
                    // Each record gets a fresh Guid key in the factory callback. The FileProcessor
                    // link stays null when no processor was passed.
                    var pd = dataFact.CreateForBulkInsert(x =>
                    {
                        x.PlanDataID = Guid.NewGuid();
                    });
                    pd.FileProcessorID = _fileProcess?.FileProcessorID;
                    foreach (RowElement rowElement in dc)
                    {
                        // Null values come from fields absent in the template and leave the
                        // matching property unset.
                        if (rowElement.ElementValue != null)
                        {
                            switch (rowElement.ElementName)
                            {
                                case "MeasureDepth":
                                    // double.Parse uses the current culture and throws on text
                                    // that is not a number. That exception reaches the catch
                                    // below, which marks the import as failed.
                                    var depth = double.Parse(rowElement.ElementValue);
                                    if (depth > maxDepth)
                                    {
                                        maxDepth = depth;
                                    }
                                    if (depth < minDepth)
                                    {
                                        minDepth = depth;
                                    }
                                    pd.MeasureDepth = depth;
                                    break;

                                case "Inclination":
                                    pd.Inclination = double.Parse(rowElement.ElementValue);
                                    break;

                                case "Azimuth":
                                    pd.Azimuth = double.Parse(rowElement.ElementValue);
                                    break;

                                case "TrueVerticalDepth":
                                    if (rowcnt == 0)
                                    {
                                        // An empty cell becomes null rather than a parse error, so
                                        // optional columns may be blank.
                                        pd.TrueVerticalDepth = rowElement.ElementValue == string.Empty ? (double?)null : double.Parse(rowElement.ElementValue);
                                    }
                                    break;

                                case "NorthSouth":
                                    if (rowcnt == 0)
                                    {
                                        pd.NorthSouth = rowElement.ElementValue == string.Empty ? (double?)null : double.Parse(rowElement.ElementValue);
                                    }
                                    break;
                                case "EastWest":
                                    if (rowcnt == 0)
                                    {
                                        pd.EastWest = rowElement.ElementValue == string.Empty ? (double?)null : double.Parse(rowElement.ElementValue);
                                    }
                                    break;
                                
                                default:
                                    // Inside the foreach over elements, continue moves to the next
                                    // element, which here has the same effect as break.
                                    continue;
                            }
                        }
                    }

                    rowcnt += 1;
                    
                    planData.Add(pd);

                    recordsProcessed++;
                }

                // Groups the records by measured depth; any group with more than one record means
                // two rows share a depth, and the import stops before anything is written.
                var duplicateDepthIds =
                    (from x in planData
                     group x by new { x.MeasureDepth } into g
                     where g.Count() > 1
                     select g);
                if (duplicateDepthIds.Any())
                {
                    throw new Exception("There is a duplicated measure depth in this file. Please resolve this issue then try reprocessing the file.");
                }
                DranerelRepository<Plan> planRepository = new DranerelRepository<Plan> {DbContextTransaction = _transaction};
                // All plans of the lateral are loaded in the same transaction as the new plan, so
                // the deactivation and the new plan are committed or rolled back together.
                List<Plan> existingPlans = planRepository.FindAllByPredicate(p => p.LateralID == _lateralID).ToList();

                if (existingPlans.Any())
                {
                    foreach (Plan ep in existingPlans)
                    {
                        // Marking each plan as Modified lets SaveAll write the IsActive change.
                        // After this step the new plan is the only active one for the lateral.
                        ep.ChangeState = ChangeState.Modified;
                        ep.IsActive = false;
                    }
                    planRepository.SaveAll(existingPlans);
                }

                var planFactory = new DranerelFactory<DRANEREL.Well.Entity.Plan>();
                Plan plan = planFactory.Create();
                plan.LateralID = _lateralID;
                plan.Deleted = false;
                plan.IsActive = true;
                plan.Name = _dataPlanName;
                planRepository.Save(plan);

                foreach (PlanDatum t in planData)
                {
                    // PlanID is read after Save, so every datum is linked to the plan saved just
                    // above.
                    t.PlanID = plan.PlanID;
                }

                //Sort the data by id before insert to help with clustered index defragmentation overhead
                DranerelRepository<PlanDatum> planDatumRepository = new DranerelRepository<PlanDatum>();
                planDatumRepository.DbContextTransaction = _transaction;
                planDatumRepository.BulkInsert(planData.OrderBy(pd => pd.PlanDataID));

                long endTicks = DateTime.Now.Ticks;
                TimeSpan elapsed = new TimeSpan(endTicks - startTicks);

                ImportResult importResult = new ImportResult
                {
                    Successful = true,
                    ProcessTime = elapsed.TotalMilliseconds,
                    RecordsProcessed = recordsProcessed
                };

                if (_fileProcess != null)
                {
                    _fileProcess.Successful = true;
                    // The elapsed milliseconds are truncated to an int for the processor record,
                    // while ImportResult keeps the full double.
                    _fileProcess.ProcessTime = (int)elapsed.TotalMilliseconds;
                    _fileProcess.RecordsProcessed = recordsProcessed;
                    _fileProcess.ChangeState = ChangeState.Modified;

                    DranerelRepository<FileProcessor> fileProcessorRepository = new DranerelRepository<FileProcessor>();
                    fileProcessorRepository.DbContextTransaction = _transaction;
                    fileProcessorRepository.Save(_fileProcess);

                    FileSummary fileSummary = _fileSummaryFactory.Create();
                    fileSummary.FileProcessorID = _fileProcess.FileProcessorID;
                    // The depth range goes into the summary as float values, so very precise
                    // depths may be rounded.
                    fileSummary.MaxDepth = Convert.ToSingle(maxDepth);
                    fileSummary.MinDepth = Convert.ToSingle(minDepth);

                    DranerelRepository<FileSummary> fileSummaryRepository = new DranerelRepository<FileSummary>();
                    fileSummaryRepository.DbContextTransaction = _transaction;
                    fileSummaryRepository.Save(fileSummary);
                }
                succeeded = true;
                return importResult;
            }
            catch (Exception ex)
            {
                // In the self-owned case the plan changes are rolled back first, and the failure is
                // then recorded on its own connection; otherwise it is recorded in the caller's
                // transaction. The exception is then rethrown.
                if (createdTransaction)
                    _transaction.Rollback();
                // Without a caller transaction, this save uses no transaction and so survives the
                // rollback. With a caller transaction, it shares that transaction and its outcome.
                if (_fileProcess != null)
                {
                    _fileProcess.Successful = false;
                    _fileProcess.ProcessTime = 0;
                    _fileProcess.RecordsProcessed = 0;
                    _fileProcess.ErrorText = ex.Message;
                    _fileProcess.ChangeState = ChangeState.Modified;
                    DranerelRepository<FileProcessor> fileProcessorRepository = new DranerelRepository<FileProcessor>();
                    if (!createdTransaction)
                        fileProcessorRepository.DbContextTransaction = _transaction;
                    fileProcessorRepository.Save(_fileProcess);
                }
                // A bare throw rethrows the original exception with its stack trace after the
                // failure has been recorded.
                throw;

            }
            finally
            {
                // In the self-owned case the commit runs only after success; after an exception
                // the catch has already rolled the transaction back.
                if (createdTransaction)
                {
                    if (succeeded)
                    {
                        dranerelContext.Commit();
                    }
                    // Both are disposed on every path when this method created them; a transaction
                    // passed in by the caller is left for the caller to finish.
                    _transaction.Dispose();
                    dranerelContext.Dispose();
                }
            }
        }
    }
}
