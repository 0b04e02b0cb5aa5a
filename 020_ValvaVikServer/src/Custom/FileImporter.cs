/*
 * Imports one uploaded data file into the first lateral of a well and then into every lateral
 * clone of that lateral. The constructor loads the well with its laterals and fixes a blob key
 * under the first lateral's folder. Process then picks the file type from the key's extension and
 * the lateral's matching template. It stores the bytes, converting survey spreadsheets to
 * delimited text first, parses them into a DataTable, checks them against the template and hands
 * them to FileInterpreter once per target lateral. One FileProcessor carries the outcome; errors
 * inside the import's try block go to its ErrorText instead of being thrown.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using General.Utilities;
using DRANEREL.Application.Organization.Service;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.File;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Logging.Entity;
using DRANEREL.Logging.Service;
using DRANEREL.Project.Entity;
using DRANEREL.Well.Entity;
using log4net;

namespace ValvaVik.Server.Custom
{
    public class FileImporter
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(FileImporter));

        private readonly byte[] _fileBytes;
        private readonly Well _well;
        /// <summary>
        /// Built once in the constructor. Both the store call and the extension check in Process
        /// read this key, so the detected type follows the unique filename, not the caller's
        /// original name.
        /// </summary>
        private readonly BlobIdentifier _blobIdentifier;
        private readonly IBlobStore _blobStore;
        private readonly IEntityRepository<Well> _wellRepository = new DranerelRepository<Well>();
        private readonly IEntityRepository<Template> _templateRepository = new DranerelRepository<Template>();
        private readonly WellAssignmentService _wellAssignmentService = new WellAssignmentService();
        private readonly IEntityRepository<Clone> _cloneRepository = new DranerelRepository<Clone>();
        private readonly IEntityFactory<FileProcessor> _fileProcessorFactory = new DranerelFactory<FileProcessor>();
        private readonly IEntityRepository<FileProcessor> _fileProcessorRepository = new DranerelRepository<FileProcessor>();
        private readonly UserService _userService = new UserService();

        public FileImporter(IBlobStore blobStore, Guid wellID, string origFileName, byte[] fileBytes)
        {
            _blobStore = blobStore;
            _fileBytes = fileBytes;

            // Loaded before the blob key because the key's folder needs the first lateral's ID.
            // First throws if the well is missing or has no laterals.
            _well = GetWellForFileImport(wellID);

            var fileName = new FileNameHelper().GetUniqueFilename(origFileName);

            _blobIdentifier = new BlobIdentifier
            {
                Folders = new[] { "lateral", _well.Laterals.First().LateralID.ToString() },
                Key = fileName
            };
        }

        private Well GetWellForFileImport(Guid wellID)
        {
            // Laterals are eager-loaded inside the session so the constructor and Process can read
            // them after the session closes.
            using (var session = _wellRepository.CreateEntitySession())
            {
                return _wellRepository.QueryAll(session)
                .Include(w => w.Laterals).First(w => w.WellID == wellID);
            }
        }

        public FileProcessor Process()
        {
            var lateral = _well.Laterals.First();
            // Starts as unsuccessful, and only the end of Process sets Successful to true, so
            // every early return reports failure.
            var fp = new FileProcessor
            {
                Successful = false,
                LateralID = lateral.LateralID,
                Lateral = lateral,
                FilePath = _blobIdentifier.ToJson()
            };

            // Determine file type by filename
            var fileType = GetFileTypeFromFileExt();
            // An unknown extension stops the import here, before anything is stored.
            if (fileType == null)
            {
                fp.ErrorText = "Invalid file extension.";
                return fp;
            }

            fp.FileType = fileType.Value;

            // Find matching template for file type for derived lateral
            switch (fp.FileType)
            {
                // Survey files use the lateral's survey template and LAS files its LAS template.
                // GetFileTypeFromFileExt yields only these two types, and null returns earlier, so
                // one of these cases always runs.
                case FileType.SurveyData:
                    fp.TemplateID = lateral.SurveyTemplateID;
                    break;
                case FileType.CurveData:
                    fp.TemplateID = lateral.LASTemplateID;
                    break;
            }

            // A lateral with no template for this type leaves TemplateID null, and the file is
            // rejected without being stored.
            if (fp.TemplateID == null)
            {
                fp.ErrorText = "File does not have template.";
                return fp;
            }

            _fileProcessorFactory.Create(fp);

            // convert excel spreadsheet to delimited file for blob storage
            var isExcel = _blobIdentifier.Key.ToLower().EndsWith(".xls") || _blobIdentifier.Key.ToLower().EndsWith(".xlsx");
            IBlobHandle blobHandle;
            // Only survey spreadsheets are converted, because the survey-template parser below
            // reads delimited text.
            if ((fp.FileType == FileType.SurveyData) && isExcel)
            {
                using (var ms = new MemoryStream())
                using (var inputStream = new MemoryStream(_fileBytes))
                {
                    ExcelConverter.SimpleConvertStream(
                        _blobIdentifier.Key,
                        inputStream,
                        ms);

                    // Rewinds the converted output so the store reads it from the start, not from
                    // the end where the converter left it.
                    ms.Position = 0;

                    blobHandle = _blobStore.AddBlobToStore(_blobIdentifier, ms);
                }
            }
            else
            {
                // Exceptions from storing, like those from the constructor, occur outside the try
                // below and propagate to the caller instead of landing in ErrorText.
                blobHandle = _blobStore.AddBlobToStore(_blobIdentifier, _fileBytes);
            }

            // Process for import
            try
            {
                // The handle stays open for the original import and all clone imports, and is
                // disposed once they finish or throw.
                using (blobHandle)
                {
                    var fileInfo = blobHandle.GetAsLocalFile();
                    fp.Template = _templateRepository.FindById(fp.TemplateID.Value);

                    DataTable dt;
                    // The parser follows the template's type, not the file type, so a LAS file
                    // goes through LASFileInfo only when the lateral's LAS template is not a
                    // survey template.
                    if (fp.Template.TemplateType == TemplateType.SurveyTemplate)
                    {
                        dt = ExcelConverter.ConvertDelimFileToDataTable(fileInfo.ToString());
                    }
                    else
                    {
                        var lasFile = new LASFileInfo(fileInfo.ToString());
                        lasFile.Parse();
                        dt = lasFile.Data;
                    }

                    // Any exception here lands in the catch before any lateral has been imported.
                    TemplateCheck.CheckDataIntegrity(fp, dt);

                    // Import into original lateral
                    var fileInterpreter = new FileInterpreter(
                        lateral.LateralID, fp, _blobStore);

                    fileInterpreter.ImportFile();

                    // Flags the well's assignment, if one exists, as holding new survey or new
                    // correlation data.
                    var wa = _wellAssignmentService.GetAssignmentByWellID(_well.WellID);
                    if (wa != null)
                    {
                        switch (fp.FileType)
                        {
                            case FileType.SurveyData:
                                _wellAssignmentService.SetDataStatusFlag(wa, WellDataStatusFlag.NewSurveyData);
                                break;

                            case FileType.CurveData:
                                _wellAssignmentService.SetDataStatusFlag(wa, WellDataStatusFlag.NewCorrelationData);
                                break;
                        }
                    }

                    // Loop importing file into clones
                    foreach (var clone in _cloneRepository.FindAllByPredicate(c => c.OriginalID == fp.LateralID && c.CloneType == CloneType.LateralClone))
                    {
                        // The shared FileProcessor is retargeted to each clone before its
                        // interpreter is built, so each import sees the clone's lateral ID. A
                        // failure on one clone ends the loop, and clones imported earlier keep
                        // their data.
                        fp.LateralID = clone.ClonedID;
                        fileInterpreter = new FileInterpreter(
                            clone.ClonedID, fp, _blobStore);

                        fileInterpreter.ImportFile();

                        // Clone assignments are looked up by the clone's lateral ID rather than by
                        // well ID.
                        wa = _wellAssignmentService.GetAssignmentByLateralID(clone.ClonedID);
                        if (wa != null)
                        {
                            switch (fp.FileType)
                            {
                                case FileType.SurveyData:
                                    _wellAssignmentService.SetDataStatusFlag(wa, WellDataStatusFlag.NewSurveyData);
                                    break;

                                case FileType.CurveData:
                                    _wellAssignmentService.SetDataStatusFlag(wa, WellDataStatusFlag.NewCorrelationData);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // Restores the original lateral ID that the clone loop may have overwritten, then
                // returns without the repository save and audit entry.
                fp.LateralID = lateral.LateralID;
                fp.ErrorText = e.Message;
                return fp;
            }

            fp.LateralID = lateral.LateralID;
            fp.Successful = true;
            // Only a fully successful import reaches this save and the audit entry, whose text
            // reads " imported a file, SurveyData" for a survey file.
            _fileProcessorRepository.Save(_fileProcessorFactory.Create(fp));

            // Audit
            new LogEntryService(new LnnRepository<LogEntry>(), new LnnFactory<LogEntry>()).AuditLog(_userService.GetCurrentUserName(), string.Format("{0}, {1}", " imported a file", fileType),
                new AuditLogID("WellID", _well.WellID));

            return fp;
        }

        private FileType? GetFileTypeFromFileExt()
        {
            // Takes the text after the last dot, lowercased: "Tops.Final.XLSX" gives "xlsx" and
            // survey data. A key with no dot yields the whole key, which matches no case and
            // returns null.
            var ext = _blobIdentifier.Key.ToLower().Split(new char[] { '.' }).Last();
            switch (ext)
            {
                case "txt":
                case "xls":
                case "csv":
                case "xlsx":
                    return FileType.SurveyData;

                case "las":
                    return FileType.CurveData;
            }

            return null;
        }
    }
}
