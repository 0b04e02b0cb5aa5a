/*
 * Works through a mailbox, importing attachments from known users into the single well named by
 * each email's subject, and files every email into a result folder. ExecuteAsync handles emails
 * oldest first. Each email passes a chain of checks: known sender, long-enough subject,
 * attachments present, exactly one accessible well. The first failing check replies when
 * appropriate and moves the email to that check's folder. Emails that pass have each attachment
 * run through FileImporter, get a reply summarising every file's result and move to the success
 * folder. An exception for one email is logged and reported, and the loop continues with the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DRANEREL.Application.Organization.Service;
using DRANEREL.Application.Project.Service;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Email.MailBox;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Organization.Entity;
using DRANEREL.Project.Entity;
using DRANEREL.Well.Entity;
using ValvaVik.Server.Custom;
using log4net;

namespace ValvaVik.Server.EmailImport
{
    public class EmailImporter
    {
        private readonly IMailBox _mailBox;
        private readonly UserService _userService = new UserService();
        private readonly WellService _wellService = new WellService();
        private readonly IEntityRepository<DRANEREL.Project.Entity.Project> _projectRepository = new DranerelRepository<DRANEREL.Project.Entity.Project>();
        private readonly IEntityRepository<ProjectUser> _projectUserRepository = new DranerelRepository<ProjectUser>();
        private readonly IEntityRepository<ProjectWell> _projectWellRepository = new DranerelRepository<ProjectWell>();
        private readonly IEntityRepository<Lateral> _lateralRepository = new DranerelRepository<Lateral>();
        private readonly IEntityRepository<ProjectOffset> _projectOffsetRepository = new DranerelRepository<ProjectOffset>();
        private readonly IEntityRepository<Clone> _cloneRepository = new DranerelRepository<Clone>();
        private readonly IEntityRepository<WellOffset> _wellOffsetRepository = new DranerelRepository<WellOffset>();
        private readonly ProjectService _projectService;
        private readonly IBlobStore _blobStore;

        /// <summary>
        /// Mailbox folder names. Each email handled by ExecuteAsync is moved to one of these unless
        /// the move itself fails.
        /// </summary>
        private const string EmailFolderSuccess = "Success";
        private const string EmailFolderUnknownUser = "UnknownUser";
        private const string EmailFolderSubjectTooShort = "SubjectTooShort";
        private const string EmailFolderNoAttachments = "NoAttachments";
        private const string EmailFolderWellNotFound = "WellNotFound";
        private const string EmailFolderMultipleWells = "MultipleWells";
        private const string EmailFolderOtherError = "OtherError";

        /// <summary>
        /// Number of leading characters of a well's GUID string used as the reply subject in the
        /// multiple-wells message, which is the first hex group in the default GUID format.
        /// </summary>
        private const int WellIDPrefixLength = 8;

        private static readonly ILog Logger = LogManager.GetLogger(typeof(EmailImporter));

        public EmailImporter(IMailBox mailBox, IBlobStore blobStore)
        {
            _mailBox = mailBox;
            _blobStore = blobStore;
            _projectService = new ProjectService(_projectRepository, _projectUserRepository, _userService, _projectWellRepository, _lateralRepository, _projectOffsetRepository, _cloneRepository, _wellOffsetRepository);
        }

        public async Task ExecuteAsync()
        {
            var emails = (await _mailBox.GetEmailsAsync(true)).ToList();

            Logger.InfoFormat("Processing {0} emails.", emails.Count);

            var success = 0;
            // Oldest first, so when several emails target one well their files are imported in
            // sending order.
            foreach (var email in emails.OrderBy(e => e.Date))
            {
                // Decides whether the catch block replies. It stays false until the sender is a
                // known user, so unknown senders never get a response, even after an exception.
                var emailError = false;
                try
                {
                    Logger.InfoFormat("Processing email from {0} with subject {1}.", email.FromAddress, email.Subject);

                    // Check if this email is an existing user
                    var emailAddress = email.FromAddress;
                    var user = _userService.GetUserByEmail(emailAddress);
                    if (user == null)
                    {
                        await EmailIsErrorAsync(email, false, EmailFolderUnknownUser, "Unknown email address");
                        continue;
                    }

                    emailError = true;

                    // Check subject to find wellname
                    // Specified subject equals last iteration of well name search.  Any existing RE: or FW: prefixes are removed.
                    var wellNameSearch = CleanSubject(email.Subject);
                    // An empty subject, or one shorter than the well search's minimum length, is
                    // rejected before any well search.
                    if (string.IsNullOrEmpty(wellNameSearch) || wellNameSearch.Length < _wellService.SearchStringMinLength)
                    {
                        await EmailIsErrorAsync(email, true, EmailFolderSubjectTooShort, "Subject is too short.");
                        continue;
                    }

                    // Check have attachments
                    if (!email.Attachments.Any())
                    {
                        await EmailIsErrorAsync(email, true, EmailFolderNoAttachments, "Email does not have attachments.");
                        continue;
                    }

                    // Find possible wells and filter by user access
                    var wells = _wellService.SearchWells(wellNameSearch).ToList();
                    // Narrows the search results to wells the sender can access. Inaccessible
                    // wells neither count towards a match nor appear in the multiple-wells list.
                    var authWellIds = _projectService.FindUserCanAccessWells(wells.Select(w => w.WellID), user.UserID);
                    var wellsWithAccess = wells.Where(w => authWellIds.Contains(w.WellID)).ToList();

                    // Check if not found
                    if (!wellsWithAccess.Any())
                    {
                        await EmailIsErrorAsync(email, true, EmailFolderWellNotFound, "Well is not found.");
                        continue;
                    }

                    // Check if multiple - set body with list of wells
                    if (wellsWithAccess.Count() > 1)
                    {
                        // With two or more accessible matches nothing is imported. The reply lists
                        // each candidate with a link to resend under its ID prefix.
                        var body = ComposeBodyForMultipleWells(wellsWithAccess);
                        await EmailIsErrorAsync(email, true, EmailFolderMultipleWells, "Multiple wells are found.", body);
                        continue;
                    }

                    // Else have single well, start processing
                    var well = wellsWithAccess.First();

                    // Process attachments
                    var fileProcessors = ProcessEmailAttachments(email, well);

                    // Reply with the results and move email to the success folder
                    await EmailIsSuccessAsync(email, well, fileProcessors);
                    // Counted only after the reply and the move have finished without an
                    // exception.
                    success++;
                }
                catch (Exception exception)
                {
                    // Reporting the error can itself fail. The inner catch logs that failure so
                    // one bad email cannot stop the rest of the batch.
                    try
                    {
                        Logger.Error(exception);
                        var body = ComposeBodyForException(exception);

                        // Waited on synchronously inside the catch. emailError decides whether the
                        // sender receives the exception text.
                        EmailIsErrorAsync(email, emailError, EmailFolderOtherError, "Error encountered.", body).Wait();
                    }
                    catch (Exception exceptionBad)
                    {
                        Logger.Error(exceptionBad);
                    }
                }
            }

            Logger.InfoFormat("Processed {0} emails.  {1} were success", emails.Count, success);
        }

        private string CleanSubject(string subject)
        {
            // Removes every occurrence of these exact prefixes, then trims: "RE: FW: Smith 1H "
            // becomes "Smith 1H". Other casings such as "Fw: " are kept.
            return subject
                .Replace("RE: ", "")
                .Replace("Re: ", "")
                .Replace("FW: ", "")
                .Trim();
        }

        private async Task EmailIsSuccessAsync(IEmail email, Well well, IEnumerable<AttachmentFileProcessor> fileProcessors)
        {
            // Building the body enumerates the lazy attachment sequence, so the file imports
            // themselves run here, inside ExecuteAsync's try.
            var body = ComposeBodyForSuccess(fileProcessors, well);

            // The reply uses <br> breaks, and the log gets the same text with newlines.
            Logger.Info(body.Replace("<br>", "\n"));

            await _mailBox.ReplyToEmailAsync(email, body);
            await _mailBox.MoveEmailAsync(email, EmailFolderSuccess);
        }

        private string ComposeBodyForSuccess(IEnumerable<AttachmentFileProcessor> fileProcessors, Well well)
        {
            // The sequence from ProcessEmailAttachments is a lazy query, not an array, so ToArray
            // runs the imports once. Both filters below then read that array instead of importing
            // the files again.
            var fps = fileProcessors as AttachmentFileProcessor[] ?? fileProcessors.ToArray();

            // The array is empty only for an email with no attachments, which ExecuteAsync rejects
            // earlier.
            if (!fps.Any())
            {
                return "No results.";
            }

            var messages = fps
                .Where(fp => fp.FileProcessor.Successful)
                .Select(fp => string.Format(
                    @"Email processing of {0} file ""{1}"" was successful with {2} records processed.",
                    fp.FileProcessor.FileType, fp.FileName, fp.FileProcessor.RecordsProcessed))
                .ToList();

            // Failures are listed after all successes, whatever the attachment order. The ".."
            // replacement merges the sentence's own period with an ErrorText ending in one, so
            // "error of Invalid file extension.." becomes "error of Invalid file extension.".
            messages.AddRange(fps
                .Where(fp => !fp.FileProcessor.Successful)
                .Select(fp => string.Format(
                    @"Email processing of ""{0}"" failed with error of {1}.",
                    fp.FileName, fp.FileProcessor.ErrorText).Replace("..", ".")));

            // The heading goes first, and each entry is separated by a double <br>.
            messages.Insert(0, string.Format(@"Results for data loading into well {0}.", well.NameNumberVersion));

            return string.Join("<br><br>", messages);
        }

        private string ComposeBodyForException(Exception exception)
        {
            return string.Format(@"Email processing encountered an error with message of {0}.", exception.Message);
        }

        private IEnumerable<AttachmentFileProcessor> ProcessEmailAttachments(IEmail email, Well well)
        {
            // Lazy: no FileImporter is built or run until the caller enumerates the result. Each
            // attachment gets its own importer and FileProcessor, and exceptions from construction
            // or blob storage surface during that enumeration.
            return email
                .Attachments
                .Select(a => new AttachmentFileProcessor
                {
                    FileName = a.FileName,
                    FileProcessor = new FileImporter(_blobStore, well.WellID, a.FileName, a.GetBytes()).Process()
                });
        }

        private string ComposeBodyForMultipleWells(IEnumerable<Well> wells)
        {
            var builder = new StringBuilder();
            foreach (var well in wells)
            {
                // Build subject and link, and add to table
                var wellIdPrefix = well.WellID.ToString().Substring(0, WellIDPrefixLength);
                // The mailto link pre-fills the subject with the GUID prefix, so a reply through
                // it puts that prefix where the subject check and well search read it.
                var link = string.Format("<a href='mailto:{0}?subject={1}'>Send File</a>", _mailBox.EmailAddress, wellIdPrefix);
                // One tab-separated row per well: the API code of its first lateral, the display
                // name and the link. First throws for a well with no laterals.
                builder.AppendFormat("{0}\t{1}\t{2}\n", well.Laterals.First().APICode, well.NameNumberVersion, link);
            }

            // plaintext has newlines, but outlook will ignore those, so newlines need to be converted to <br> tags
            // since this uses plaintext/anchor tagging, many email browsers (outlook) ignore multiple spaces

            return string.Format("Multiple wells were found for this request.  No files were processed.\n\n{0}", builder).Replace("\n", "<br>");
        }

        private async Task EmailIsErrorAsync(IEmail email, bool sendResponse, string folderPath, string error, string body = null)
        {
            // Every error path logs and moves the email. A reply is sent only when sendResponse is
            // true, using body if given and the short error text otherwise.
            Logger.ErrorFormat(@"{0}  From: {1}, Moving to: {2}", error, email.FromAddress, folderPath);

            if (sendResponse)
            {
                await _mailBox.ReplyToEmailAsync(email, body ?? error);
            }

            await _mailBox.MoveEmailAsync(email, folderPath);
        }
    }

    /// <summary>
    /// Pairs an attachment's file name with the FileProcessor that FileImporter returned for it,
    /// for use in the success reply.
    /// </summary>
    internal class AttachmentFileProcessor
    {
        public string FileName { get; set; }
        public FileProcessor FileProcessor { get; set; }
    }
}
