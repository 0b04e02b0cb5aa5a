/*
 * Runs the server's import, mail, export, parser, service and delete code in-process against
 * freshly seeded data, and builds a plain-text report of what each step produced. Calls that read
 * the current user go through AsRequestOf, which installs a throwaway HttpContext carrying the
 * given user name for the length of the call. RunAll fixes the order: point the host at the
 * folder, open and seed the data, then run five numbered sections one after another on that same
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Hosting;
using DRANEREL.Application.Organization.Service;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Logging.Entity;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;
using MailBox.StandIn;
using ValvaVik.Server.Custom;
using ValvaVik.Server.EmailImport;
using ValvaVik.Server.FileParsers;
using ValvaVik.Server.Services;

namespace ServerSite
{
    /// <summary>
    /// The site's example of the server jobs, run in its application domain (its web.config and
    /// providers): file and e-mail imports as a request of a user, the exports, services and
    /// deletes as they are called.
    /// </summary>
    public class ServerJobs : SiteHost
    {
        public const string MailBoxAddress = "data@wdms.example.com";
        /// <summary>
        /// Three survey stations as tab-separated MD, INC and AZI lines under a header row. RunAll
        /// imports it unchanged and again with one inclination altered.
        /// </summary>
        public const string Survey = "MD\tINC\tAZI\n7900\t0.5\t180\n8000\t3\t181\n8100\t6.5\t182\n";
        /// <summary>
        /// A minimal LAS 2.0 file: one gamma ray curve sampled every 10 ft from 8050 to 8070,
        /// giving three rows of depth and value.
        /// </summary>
        public const string Las = "~Version\n VERS.  2.0 : CWLS LOG ASCII STANDARD\n WRAP.  NO : One line per depth step\n" +
            "~Well\n STRT.FT  8050 : START\n STOP.FT  8070 : STOP\n STEP.FT  10 : STEP\n NULL.  -999.25 : NULL VALUE\n" +
            "~Curve\n DEPT.FT  : Depth\n GR  .API  : Gamma ray\n~A\n8050 71.5\n8060 74\n8070 69.25\n";

        /// <summary>Runs the job as a request of the user ("" for none), as the site's pages run.</summary>
        private static T AsRequestOf<T>(string userName, Func<T> job)
        {
            // A SimpleWorkerRequest with an empty query and a null writer is enough to build a
            // context. Its principal carries only the user name and no roles, so "" gives an
            // unauthenticated identity.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("jobs", "", TextWriter.Null))
            {
                User = new GenericPrincipal(new GenericIdentity(userName), new string[0])
            };
            try
            {
                return job();
            }
            finally
            {
                // Cleared in finally so that, even when the job throws, code running afterwards
                // does not see this job's user.
                HttpContext.Current = null;
            }
        }

        /// <summary>FileImporter.Process of a file sent to the well: "imported N records" or its error.</summary>
        public string ImportFile(string userName, string blobFolder, Guid wellID, string fileName, string text)
        {
            var fp = AsRequestOf(userName, () => new FileImporter(new FileStore(blobFolder), wellID, fileName, Encoding.UTF8.GetBytes(text)).Process());
            // Returns either the record count from a successful run or the importer's own error
            // text, so a failed import shows up as a report line.
            return fp.Successful ? $"imported {fp.RecordsProcessed} records" : fp.ErrorText;
        }

        /// <summary>EmailImporter.ExecuteAsync on the mailbox stand-in's folder, run with no user logged in.</summary>
        public void ImportMail(string mailFolder, string blobFolder)
        {
            AsRequestOf("", () => new EmailImporter(new FolderMailBox(mailFolder, MailBoxAddress), new FileStore(blobFolder)).ExecuteAsync().Wait() is object);
        }

        /// <summary>Puts a message into the stand-in's Inbox, each attachment a name and its text.</summary>
        public static void AddMessage(string mailFolder, string name, string from, string subject, params string[] attachments)
        {
            // Each message is a folder under Inbox named after it. CreateDirectory returns the
            // existing folder if the same name is used again.
            var folder = Directory.CreateDirectory(Path.Combine(mailFolder, "Inbox", name)).FullName;
            // The seconds of the Date header come from the name's length. For example, "several"
            // gives 07, so messages whose names differ in length get different times.
            File.WriteAllText(Path.Combine(folder, "message.txt"), $"From: {from}\nSubject: {subject}\nDate: 2024-03-05T10:00:{name.Length:00}\n\nPlease load.\n");
            // attachments alternates file name and text, so the loop steps by two: ("more.txt",
            // "x") writes one file named more.txt containing x.
            for (var i = 0; i < attachments.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(folder, attachments[i]), attachments[i + 1]);
            }
        }

        /// <summary>Every job on a fresh copy of the demo data in the folder, with what each produced.</summary>
        public string RunAll(string folder)
        {
            // UseDataFolder runs first, then Open and Seed, so the jobs and the data they read
            // share one folder. d holds the seeded IDs used below.
            UseDataFolder(folder);
            SiteData.Open(folder);
            var d = SiteData.Seed();
            var blobs = Path.Combine(folder, "blobs");
            var mail = Path.Combine(folder, "mail");
            var report = new StringBuilder();

            report.AppendLine("== 1. FileImporter.Process (Smith 1H)");
            report.AppendLine("survey.txt: " + ImportFile(SiteData.Jordan, blobs, d.WellID, "survey.txt", Survey));
            report.AppendLine("gamma.las: " + ImportFile(SiteData.Jordan, blobs, d.WellID, "gamma.las", Las));
            // The same stations with the last inclination changed from 6.5 to 7.5, imported under
            // a new file name.
            report.AppendLine("shifted.txt: " + ImportFile(SiteData.Jordan, blobs, d.WellID, "shifted.txt", Survey.Replace("6.5", "7.5")));
            report.AppendLine($"blobs stored: {Directory.GetFiles(blobs, "*", SearchOption.AllDirectories).Length}");
            report.AppendLine($"assignment flags: {(WellDataStatusFlag)new WellAssignmentService().GetAssignmentByWellID(d.WellID).DataStatusFlags}");
            report.AppendLine($"surveys of Smith 1H and of its clone: {new DranerelRepository<SurveyDatum>().FindAllByPredicate(s => s.LateralID == d.LateralID).Count()}, " +
                $"{new DranerelRepository<SurveyDatum>().FindAllByPredicate(s => s.LateralID == d.CloneLateralID).Count()}");
            // Reports only the newest audit entry, picked by CreateDate and trimmed.
            report.AppendLine("audit: " + new LnnRepository<LogEntry>().FindAll().OrderBy(l => l.CreateDate).Last().Message.Trim());

            report.AppendLine("== 2. EmailImporter.ExecuteAsync");
            // The six messages each vary one thing: sender, subject match or length, or whether an
            // attachment is present.
            AddMessage(mail, "good", SiteData.Jordan, "RE: Smith 1H", "more.txt", "MD\tINC\tAZI\n8100\t6.5\t182\n8200\t9\t183\n");
            AddMessage(mail, "stranger", "someone@elsewhere.example", "Smith 1H", "more.txt", "x");
            AddMessage(mail, "short", SiteData.Jordan, "Smi", "more.txt", "x");
            AddMessage(mail, "empty", SiteData.Jordan, "Smith 1H");
            AddMessage(mail, "unknown", SiteData.Jordan, "Nowhere 9H", "more.txt", "x");
            AddMessage(mail, "several", SiteData.Jordan, "Smith", "more.txt", "x");
            ImportMail(mail, blobs);
            // After the import, each message folder is listed under the top folder it now sits in,
            // skipping Sent, in path order. Its reply is looked up in Sent under the message's
            // name.
            foreach (var moved in Directory.GetDirectories(mail).Where(f => Path.GetFileName(f) != "Sent").SelectMany(Directory.GetDirectories).OrderBy(f => f))
            {
                var reply = Path.Combine(mail, "Sent", Path.GetFileName(moved) + ".txt");
                report.AppendLine($"{Path.GetFileName(moved)} -> {Path.GetFileName(Path.GetDirectoryName(moved))}: {(File.Exists(reply) ? File.ReadAllLines(reply).Last() : "no reply")}");
            }

            report.AppendLine("== 3. DataExportService");
            var offsetGamma = new DranerelRepository<Curve>().FindByPredicate(c => c.LateralID == d.OffsetLateralID);
            var offsetCurves = new[] { new NameAndOrder { CurveId = offsetGamma.CurveID, Name = "GR", Order = 1 } };
            report.AppendLine(DataExportService.ExportOffsetCurveData(d.OffsetLateralID, offsetCurves));
            report.AppendLine(DataExportService.ExportOffsetCurveData(d.OffsetLateralID, offsetCurves, true));
            report.AppendLine(DataExportService.ExportCurveData(d.LateralID, new List<NameAndOrder>
            {
                new NameAndOrder { CurveId = d.GammaID, Name = "GR", Order = 1 }, new NameAndOrder { CurveId = d.EastWestID, Name = "EW", Order = 2 },
                new NameAndOrder { CurveId = Guid.NewGuid(), Name = CurveType.Easting.ToString(), Order = 3, Extra = "1000" }
            }, true));
            report.AppendLine(DataExportService.ExportSurveyData(d.LateralID));

            report.AppendLine("== 4. Parsers and services");
            // Three lines: a plain depth, a depth with a thousands separator, and a name with no
            // depth. The report lists the parsed names with depths and the line numbers of any
            // errors.
            var tops = new TopsFileParser().ParseFile(new[] { "Spraberry 7990", "Wolfcamp 8,020.5", "Dean" });
            report.AppendLine($"tops: {string.Join(", ", tops.Results.Select(t => $"{t.Name} {t.TopDepth}"))}; errors on lines {string.Join(", ", tops.Errors.Select(e => e.LineNumber))}");
            var jordan = new UserService().GetUserByEmail(SiteData.Jordan);
            report.AppendLine($"company projects: {string.Join(", ", CompanyService.GetCompanyProjects(d.CompanyID).Select(p => p.Name))}; users: {new CompanyService().GetCompanyUsers(d.CompanyID).Count()}");
            report.AppendLine($"contacts of {jordan.EmailAddress}: {new ContactService().GetContactsForUser(jordan).Count()}; default contact: {new ContactService().GetDefaultContact().DisplayName}");
            var list = new DranerelRepository<DRANEREL.Messaging.Entity.DistributionList>().FindByPredicate(l => l.Name == "Geology");
            report.AppendLine($"Geology list: {string.Join(", ", DistributionListService.GetContactCollection(list.DistributionListID).Select(c => c.DisplayName))}");
            report.AppendLine($"curve types: {string.Join(", ", CurveTypeLookupService.GetCurveTypeDictionary().Select(p => $"{p.Key}={p.Value}"))}");
            foreach (var f in FootageLogService.GetFootageLogSummary(d.LateralID, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)))
            {
                report.AppendLine($"footage: {f.LateralName} {f.UserName} {f.TotalFootage} ft");
            }

            report.AppendLine("== 5. ServerCommands");
            // Runs late because it deletes the lateral's curve data, and only the fault delete
            // comes after it.
            new ServerCommands().DeleteAllCurveData(d.LateralID, 8020);
            report.AppendLine("DeleteAllCurveData from 8020: done");
            try
            {
                new ServerCommands().DeleteFaultData(d.WellID, 8020, null);
            }
            catch (Exception e)
            {
                // Any failure is recorded with the inner exception's message when there is one,
                // with newlines turned into spaces. The report then keeps going with one line per
                // entry.
                report.AppendLine("DeleteFaultData (SQL Server only): " + (e.InnerException ?? e).Message.Replace("\n", " "));
            }

            return report.ToString();
        }
    }
}
