/*
 * Copies a sample server database into a fresh temp folder and seeds it with wells, users, a
 * license and blobs. It then drives the server-side services section by section, printing one line
 * per result. Main runs the sections in a fixed order because they share state. Cloning fills
 * _cloneID and _offsetCloneID, which ServerServices later checks and purges, and HealthChecks adds
 * another well version before ServerServices lists the wells. Host.SignIn sets the acting user.
 * Every block that switches users ends signed in as ServerData.Ann again, so the next block starts
 * from the same user.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Interception;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using System.Web.Mvc;
using System.Web.Routing;
using DRANEREL.Application.Charting.Service;
using DRANEREL.Application.HealthCheck;
using DRANEREL.Application.Invoicing;
using DRANEREL.Application.Licensing;
using DRANEREL.Application.Notification.Service;
using DRANEREL.Application.Organization.Service;
using DRANEREL.Application.Project.Service;
using DRANEREL.Application.Templates.Report;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.UserSetting.Service;
using DRANEREL.Application.Web;
using DRANEREL.Application.Well.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.AppInsights;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Infrastructure.HealthCheck;
using DRANEREL.Infrastructure.Logging;
using DRANEREL.Infrastructure.MVC.Handler;
using DRANEREL.Invoice.Entity;
using DRANEREL.Invoice.Service;
using DRANEREL.Licensing.DataAccess;
using DRANEREL.Logging.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Project.Entity;
using DRANEREL.Rest.Model.Notification;
using DRANEREL.Rest.Model.Transfer;
using DRANEREL.Well.Entity;
using log4net.Config;
using log4net.Core;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using License = DRANEREL.Licensing.Entity.License;
using LicenseUser = DRANEREL.Licensing.Entity.LicenseUser;
using LoginUser = DRANEREL.Licensing.Entity.User;
using Project = DRANEREL.Project.Entity.Project;
using Well = DRANEREL.Well.Entity.Well;

namespace LibraryServices
{
    /// <summary>
    /// Runs each server-side service of the DRANEREL libraries once on a fresh copy of server.db and
    /// prints what it produced. Ann, an Admin, is the signed-in
    /// user unless a job says otherwise.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Seed result shared by every section: IDs of the seeded rows, the blob store and the
        /// series blob identifier.
        /// </summary>
        private static ServerData _data;
        /// <summary>
        /// Set by Cloning (the version B clone of the seeded well and the clone of the seeded
        /// offset) and read later by ServerServices, so Cloning must run first.
        /// </summary>
        private static Guid _cloneID, _offsetCloneID;

        private static void Main()
        {
            XmlConfigurator.Configure();
            // The whole folder, including the blobs directory under it, is deleted and recreated,
            // so every run starts from an untouched copy of server.db.
            var folder = Path.Combine(Path.GetTempPath(), "LibraryServices");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.db"), Path.Combine(folder, "server.db"));
            // Set before the three Initialize calls, so the contexts are initialized only after
            // DataDirectory points at the fresh copy rather than the file shipped next to the
            // executable.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            DranerelContext.Initialize();
            LnnContext.Initialize();
            LicensingContext.Initialize();
            // Seeding happens after the contexts are initialized; the blob store lives beside the
            // database copy and is removed with it on the next run.
            _data = ServerData.Seed(Path.Combine(folder, "blobs"));
            // Runs after seeding, so only SQLite log output from the sections below is affected.
            System.Data.SQLite.SQLiteLog.RemoveDefaultHandler();
            Console.WriteLine($"Server database {folder}/server.db: well {Describe(_data.WellID)}");
            // Default acting user; later blocks that switch users sign this user back in before
            // they return.
            Host.SignIn(ServerData.Ann);

            Cloning();
            Invoicing();
            Licensing();
            HealthChecks();
            ServerServices();
            WebAndLogging();
        }

        /// <summary>
        /// Blocks on the task; GetAwaiter().GetResult() rethrows the task's own exception rather
        /// than wrapping it in an AggregateException.
        /// </summary>
        private static T Run<T>(Task<T> task) => task.GetAwaiter().GetResult();
        private static void Run(Task task) => task.GetAwaiter().GetResult();
        /// <summary>
        /// Starts each section with a blank line; Say indents result lines by two spaces under it.
        /// </summary>
        private static void Heading(string text) => Console.WriteLine($"{Environment.NewLine}{text}");
        private static void Say(string text) => Console.WriteLine($"  {text}");
        /// <summary>
        /// Builds a new repository on each call and counts rows of any IEntityState entity that
        /// match the predicate.
        /// </summary>
        private static int Count<T>(Expression<Func<T, bool>> predicate) where T : class, IEntityState => new DranerelRepository<T>().FindAllByPredicate(predicate).Count();
        /// <summary>
        /// One "Name Number Version" entry per well in the database, comma-separated, used to show
        /// which versions a call added or removed.
        /// </summary>
        private static string Wells() => string.Join(", ", new DranerelRepository<Well>().FindAll().Select(w => $"{w.Name} {w.Number} {w.Version}"));
        /// <summary>
        /// Snapshot of existing clone record IDs, taken before an operation so CloneRecordsSince
        /// can isolate what that operation added.
        /// </summary>
        private static HashSet<Guid> CloneIDs() => new HashSet<Guid>(new DranerelRepository<Clone>().FindAll().Select(c => c.CloneID));

        /// <summary>
        /// Keeps only clone records whose IDs are not in the snapshot and counts them per
        /// CloneType; for example, two new records of one type and one of another print as "2 X, 1
        /// Y".
        /// </summary>
        private static string CloneRecordsSince(HashSet<Guid> before) => "clone records " + string.Join(", ",
            new DranerelRepository<Clone>().FindAll().Where(c => !before.Contains(c.CloneID)).GroupBy(c => c.CloneType).Select(g => $"{g.Count()} {g.Key}"));

        private static string Describe(Guid wellID)
        {
            // FindById result is used without a null check, so the ID must belong to an existing
            // well.
            var well = new DranerelRepository<Well>().FindById(wellID);
            // Lateral IDs are materialized into a list first; every count below filters by
            // membership in this list.
            var laterals = new DranerelRepository<Lateral>().FindAllByPredicate(l => l.WellID == wellID).Select(l => l.LateralID).ToList();
            var series = new DranerelRepository<SeriesDataFile>().FindAllByPredicate(f => laterals.Contains(f.LateralID)).ToList();
            // Curve data is counted per lateral through CurveDataRepositoryHelper and summed. Plan
            // points are matched through their plan's lateral. Reports and offsets are matched on
            // the well ID directly.
            return $"{well.Name} {well.Number} {well.Version}: {laterals.Count} lateral, {Count<Curve>(c => laterals.Contains(c.LateralID))} curve, " +
                   $"{laterals.Sum(l => CurveDataRepositoryHelper.Get().QueryAll(l).Count())} curve data, {Count<SurveyDatum>(s => laterals.Contains(s.LateralID))} surveys, " +
                   $"{Count<PlanDatum>(p => laterals.Contains(p.Plan.LateralID))} plan points, {Count<FormationPenetration>(f => laterals.Contains(f.LateralID))} tops, " +
                   $"{Count<Fault>(f => laterals.Contains(f.LateralID))} fault, {Count<Report>(r => r.WellID == wellID)} report with {Count<Graph>(g => laterals.Contains(g.LateralID))} graphs, " +
                   $"{series.Count(f => _data.Blobs.GetBlobExists(BlobIdentifier.FromJson(f.FilePath)))} series blob, {Count<WellOffset>(wo => wo.WellID == wellID)} offset";
        }

        private static void Cloning()
        {
            Heading("1. Cloning (WellService, OffsetService, LateralService)");
            var wells = new WellService();
            // A fresh snapshot is taken before each operation in this method, so each printed set
            // of clone records belongs to that operation alone.
            var before = CloneIDs();
            // Version B of the seeded well; its ID is kept in _cloneID for the access checks and
            // the purge in ServerServices.
            _cloneID = wells.CloneWell(_data.WellID, "Smith", "1H", "B", _data.Blobs);
            Say($"CloneWell: {Describe(_cloneID)}; {CloneRecordsSince(before)}");

            before = CloneIDs();
            // Side track taken from the seeded well at a depth of 8020, which the printed line
            // labels as feet.
            var sideTrackID = wells.CreateSideTrack(_data.WellID, "Smith", "1H", "A", "ST1", 8020, _data.Blobs);
            Say($"CreateSideTrack at 8020 ft: {Describe(sideTrackID)}; {CloneRecordsSince(before)}");

            before = CloneIDs();
            // The offset clone's ID is kept in _offsetCloneID for the offset access checks in
            // ServerServices.
            _offsetCloneID = new OffsetService().CloneOffset(_data.OffsetID);
            var offsetClone = new DranerelRepository<Offset>().FindById(_offsetCloneID);
            Say($"CloneOffset: {offsetClone.Name} {offsetClone.Number}, {Count<Lateral>(l => l.OffsetID == _offsetCloneID)} lateral, " +
                $"{Count<FormationPenetration>(f => f.Lateral.OffsetID == _offsetCloneID)} tops; {CloneRecordsSince(before)}");

            before = CloneIDs();
            // The result's ClonedID is the ID of a new offset, which is looked up below together
            // with its lateral.
            var results = new LateralService().CloneIntoOffset(_data.LateralID, CurveType.WB_Gamma_Ray, 8000, 8040, 0, true);
            var lateralOffset = new DranerelRepository<Offset>().FindById(results.ClonedID);
            // FindByPredicate picks the lateral of the new offset; its curve data count is printed
            // next to the service's messages.
            var offsetLateralID = new DranerelRepository<Lateral>().FindByPredicate(l => l.OffsetID == results.ClonedID).LateralID;
            Say($"CloneIntoOffset: \"{results.Messages.ToString().Trim()}\" offset {lateralOffset.Name}, " +
                $"{CurveDataRepositoryHelper.Get().QueryAll(offsetLateralID).Count()} Gamma_Org values by TVD; {CloneRecordsSince(before)}");

            wells.Declone(sideTrackID);
            // Prints how many clone records still name the side track and whether it still has
            // exactly one project link after Declone.
            Say($"Declone side track: {Count<Clone>(c => c.ClonedID == sideTrackID)} clone records left, in project: {Count<ProjectWell>(pw => pw.WellID == sideTrackID) == 1}");

            // Two further versions, B and C, are cloned from the now-decloned side track to set up
            // the primary interpretation call below.
            var first = wells.CloneWell(sideTrackID, "Smith", "1H - ST1", "B", _data.Blobs);
            var second = wells.CloneWell(sideTrackID, "Smith", "1H - ST1", "C", _data.Blobs);
            Say($"wells: {Wells()}");
            Run(wells.SelectPrimaryInterpretationAsync(_data.Blobs, first));
            // Prints the well list after the call and whether version B still appears as the
            // cloned side of any clone record.
            Say($"SelectPrimaryInterpretationAsync(version B of the side track): wells {Wells()}; B is a clone: {Count<Clone>(c => c.ClonedID == first) > 0}");

            // Version D is cloned from B first, so the delete below has a clone of B to remove as
            // well.
            wells.CloneWell(first, "Smith", "1H - ST1", "D", _data.Blobs);
            Run(wells.DeleteWellAndClonesAsync(_data.Blobs, first));
            Say($"DeleteWellAndClonesAsync(version B): wells {Wells()}");
        }

        private static void Invoicing()
        {
            Heading("2. Invoicing (CreateWellInvoiceService, InvoiceChangeService, WellInvoiceSubmitService, InvoiceSecurityCheck)");
            var invoices = new DranerelRepository<WellInvoice>();
            var ann = new DranerelRepository<User>().FindById(_data.AnnID);
            var create = new CreateWellInvoiceService(new DranerelFactory<WellInvoice>(), invoices, new DranerelRepository<Well>(),
                new DranerelRepository<Company>(), new DranerelRepository<Project>());
            // The prefilled form supplies the well, owner, company and location fields that the
            // new invoice copies below.
            var form = Run(create.GetCreateWellInvoiceAsync(_data.WellID, ann)).WellInvoice;
            Say($"GetCreateWellInvoiceAsync: {form.WellName} {form.WellNumber}, API {form.ApiCode}, {form.County} {form.State}, " +
                $"company {new DranerelRepository<Company>().FindById(form.CompanyId.Value).Name}, owner {form.OwnerUserName}, {form.InvoiceStatus}");
            var invoice = Run(create.CreateInvoiceAsync(new WellInvoice
            {
                WellID = form.WellId, OwnerID = form.OwnerId, CompanyID = form.CompanyId, InvoiceNumber = "INV-100", WellName = form.WellName,
                WellNumber = form.WellNumber, ApiCode = form.ApiCode, County = form.County, State = form.State, StartDate = form.StartDate
            }));
            Say($"CreateInvoiceAsync: {invoice.InvoiceNumber}, {invoice.InvoiceStatus}");

            var from = new DRANEREL.Rest.Model.Invoice.WellInvoice { RigNumber = invoice.RigNumber, AfePoNumber = invoice.AfePoNumber };
            var to = new DRANEREL.Rest.Model.Invoice.WellInvoice { RigNumber = "Rig 7", AfePoNumber = "AFE-2291" };
            // Changes are calculated from the old and new field values before the invoice is
            // modified. They are stored as InvoiceChange rows after the invoice itself is saved.
            var changes = new InvoiceChangeService().CalculateChanges(invoice, "Invoice", from, to, ann.UserID).ToList();
            invoice.RigNumber = to.RigNumber;
            invoice.AfePoNumber = to.AfePoNumber;
            // Marked Modified before Save, as every update in this program is, so the repository
            // writes the changed fields.
            invoice.ChangeState = ChangeState.Modified;
            invoices.Save(invoice);
            new DranerelRepository<InvoiceChange>().SaveAll(new DranerelFactory<InvoiceChange>().CreateAll(changes).ToList());
            // Single() expects the two field edits to come back as one change record.
            Say($"CalculateChanges: {changes.Single().Changes}");

            var submit = new WellInvoiceSubmitService(invoices, new DranerelRepository<InvoiceChange>(), new InvoiceChangeService(), new DranerelFactory<InvoiceChange>());
            // The same invoice is submitted twice to print how the service answers a repeat
            // submission, along with the stored status after each.
            foreach (var attempt in new[] { "SubmitInvoiceAsync", "SubmitInvoiceAsync again" })
            {
                // Each attempt gets its own session and transaction; the service receives the
                // transaction and the session is committed right after it returns.
                using (var session = (DranerelContext)invoices.CreateEntitySession())
                using (var txn = session.BeginTransaction())
                {
                    var result = Run(submit.SubmitInvoiceAsync(invoice, ann, txn));
                    session.Commit();
                    // Errors may be null, in which case an empty list is printed; the status is
                    // re-read from the database rather than taken from the local object.
                    Say($"{attempt}: success {result.Success} {string.Join(" ", result.Errors ?? new string[0])}, status {invoices.FindById(invoice.InvoiceID).InvoiceStatus}");
                }
            }
            // The invoice's change history, oldest first, shows what the edit and the two
            // submissions recorded.
            Say("history: " + string.Join(" | ", new DranerelRepository<InvoiceChange>().FindAllByPredicate(c => c.InvoiceID == invoice.InvoiceID).OrderBy(c => c.CreateDate).Select(c => c.Changes)));

            // The second user is checked first and the loop ends with ServerData.Ann signed in
            // again, which the following sections rely on.
            foreach (var user in new[] { ServerData.Bob, ServerData.Ann })
            {
                Host.SignIn(user);
                var check = new InvoiceSecurityCheck<WellInvoice>(new UserService());
                using (var session = invoices.CreateEntitySession())
                {
                    // CheckSecurity tests the single invoice; AddSecurity filters the session's
                    // invoice query, and its count shows how many invoices that user may see.
                    Say($"InvoiceSecurityCheck as {user}: CheckSecurity {check.CheckSecurity(invoice)}, AddSecurity lists {check.AddSecurity(invoices.QueryAll(session)).Count()} invoice(s)");
                }
            }
        }

        private static void Licensing()
        {
            Heading("3. Licensing on the server (LicensingService through LicensingRepository)");
            var licenses = new LicensingRepository<License>();
            var licenseUsers = new LicensingRepository<LicenseUser>();
            var service = new LicensingService(licenses, licenseUsers, new LicensingFactory<LicenseUser>(), new LicensingRepository<LoginUser>());
            // The same machine identifier is used for the reservation, the heartbeat and the
            // logged-in-elsewhere check, which uses a different one on purpose.
            var license = Run(service.GetAvailableLicenseAsync(_data.CompanyID, ServerData.Ann, "machine-1"));
            Say($"GetAvailableLicenseAsync for Ann: {license.SerialNumber}, in use {license.IsInUse}");
            Run(service.ReserveLicenseAsync(license, ServerData.Ann, "machine-1"));
            Say($"ReserveLicenseAsync: in use {licenses.FindById(_data.LicenseID).IsInUse}, users {string.Join(", ", Run(service.GetActiveLicenseUsersAsync()).Select(lu => $"{lu.User.UserName} on {lu.MachineProfileHash}"))}");
            Say($"IsUserLoggedInElseWhereAsync(Ann, machine-2): {Run(service.IsUserLoggedInElseWhereAsync(ServerData.Ann, "machine-2"))}");
            // Heartbeats are sent for the reserving user and for a user who holds no seat, so the
            // two results can be compared.
            Say($"HeartbeatAsync(Ann): {Run(service.HeartbeatAsync(license.LicenseID, ServerData.Ann))}, for Bob: {Run(service.HeartbeatAsync(license.LicenseID, ServerData.Bob))}");
            // The second user asks for a seat while the only one is reserved; only
            // LicensingException is caught, and any other exception ends the program.
            try
            {
                Run(service.GetAvailableLicenseAsync(_data.CompanyID, ServerData.Bob, "machine-3"));
            }
            catch (LicensingException e)
            {
                Say($"GetAvailableLicenseAsync for Bob: {e.Message}");
            }
            // Release is called with null as its second argument; the stored in-use flag and the
            // count of license-user rows are re-read afterwards.
            Run(service.ReleaseLicenseAsync(license.LicenseID, null));
            Say($"ReleaseLicenseAsync: in use {licenses.FindById(_data.LicenseID).IsInUse}, {licenseUsers.FindAll().Count()} license users");

            // A seat checked out ten days ago, as the client's checkout leaves it.
            license = Run(service.GetAvailableLicenseAsync(_data.CompanyID, ServerData.Ann, "machine-1"));
            Run(service.ReserveLicenseAsync(license, ServerData.Ann, "machine-1"));
            // Reloaded so the edit starts from the row as ReserveLicenseAsync stored it.
            license = licenses.FindById(_data.LicenseID);
            license.IsCheckedOut = true;
            license.ChangeState = ChangeState.Modified;
            licenses.Save(license);
            var seat = licenseUsers.FindByPredicate(lu => lu.LicenseID == _data.LicenseID);
            // The seat's usage time is moved back 10 days, which is past the 7-day limit passed to
            // ReleaseOldCheckedOutLicensesAsync below.
            seat.TimeUsage = DateTime.Now.AddDays(-10);
            seat.ChangeState = ChangeState.Modified;
            licenseUsers.Save(seat);
            Run(service.ReleaseOldCheckedOutLicensesAsync(7));
            // Re-read from the repository, so the printed flags are the stored ones.
            license = licenses.FindById(_data.LicenseID);
            Say($"ReleaseOldCheckedOutLicensesAsync(7 days) on a seat checked out 10 days ago: in use {license.IsInUse}, checked out {license.IsCheckedOut}, {licenseUsers.FindAll().Count()} license users");
        }

        private static void HealthChecks()
        {
            Heading("4. Health checks (HealthCheckBaseTemplate)");
            var mailSettings = new MailSettingsHelper();
            // A local listener on the configured SMTP port stands in for a mail server; it must be
            // started before the SMTP check runs.
            var smtp = new TcpListener(IPAddress.Loopback, mailSettings.Port);
            smtp.Start();
            // The background task accepts exactly one connection, writes an SMTP 220 greeting and
            // closes it. Only the first SMTP check below reaches it.
            Task.Run(() =>
            {
                using (var client = smtp.AcceptTcpClient())
                {
                    var bytes = Encoding.ASCII.GetBytes("220 127.0.0.1 ESMTP example\r\n");
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }
            });
            // Held in its own variable so the same instance can be run again after the loop to
            // compare results.
            var wellCount = new HealthCheckWellCount(7, new DranerelRepository<Well>());
            // The expiring-licenses check appears twice with different first arguments, so their
            // two summaries can be compared.
            var checks = new HealthCheckBaseTemplate[]
            {
                new HealthCheckActiveClientUsers(new LicensingRepository<LicenseUser>()),
                new HealthCheckExpiringLicenses("Example", 30, new LicensingRepository<License>(), new DranerelRepository<Company>(), new Clock()),
                new HealthCheckExpiringLicenses("Nobody", 30, new LicensingRepository<License>(), new DranerelRepository<Company>(), new Clock()),
                new HealthCheckExpiringLicensesInfo(400, new LicensingRepository<License>(), new Clock()),
                new HealthCheckFreeSpaceFileManager(99.9),
                new HealthCheckLicensesActiveTooLong(new LicensingRepository<LicenseUser>(), 30, 7),
                new HealthCheckLogEntries(1, new LnnRepository<LogEntry>()),
                new HealthCheckSmtpConnectionDefault(mailSettings),
                wellCount
            };
            foreach (var check in checks)
            {
                var summary = Run(check.ExecuteAsync());
                // Timeout and cache lengths come from each check instance; a failing check prints
                // FAILED with its message instead of throwing.
                Say($"{summary.CheckName} ({summary.Type}, timeout {check.TimeoutSeconds} s, cached {check.CacheSeconds} s): {(summary.Failure ? "FAILED" : "ok")} - {summary.Message}");
            }
            // With the listener stopped, the second SMTP check below connects to a closed port.
            smtp.Stop();
            var first = Run(wellCount.ExecuteAsync());
            // Adds version E of the seeded well after the first count, so a new count would differ
            // from the earlier one.
            new WellService().CloneWell(_data.WellID, "Smith", "1H", "E", _data.Blobs);
            // The ReferenceEquals test prints whether the later run returns the same summary
            // object as the first run, that is, a cached result.
            Say($"Well count again after another well was added: \"{Run(wellCount.ExecuteAsync()).Message}\", the cached summary: {ReferenceEquals(first, Run(wellCount.ExecuteAsync()))}");
            var refused = Run(new HealthCheckSmtpConnectionDefault(mailSettings).ExecuteAsync());
            Say($"{refused.CheckName} with the listener stopped: {(refused.Failure ? "FAILED" : "ok")} - {refused.Message}");
            Say("CurveData table check for 5 days: skipped, it queries SQL Server (SqlConnection, WITH(NOLOCK)).");
        }

        private static void ServerServices()
        {
            Heading("5. Server services");
            var projects = new ProjectService(new DranerelRepository<Project>(), new DranerelRepository<ProjectUser>(), new UserService(),
                new DranerelRepository<ProjectWell>(), new DranerelRepository<Lateral>(), new DranerelRepository<ProjectOffset>(),
                new DranerelRepository<Clone>(), new DranerelRepository<WellOffset>());
            // Links the seeded offset to the seeded project before the project's wells and offsets
            // are listed.
            ProjectService.AddOffset(_data.ProjectID, _data.OffsetID);
            Say($"ProjectService: Ann's projects {string.Join(", ", Run(projects.GetProjectsForUserAsync(_data.AnnID)).Select(p => $"{p.Name} ({p.Company.Name})"))}, " +
                $"wells {string.Join(", ", ProjectService.GetWells(_data.ProjectID).Select(w => w.Name + " " + w.Number))}, offsets {string.Join(", ", ProjectService.GetOffsets(_data.ProjectID).Select(o => o.Name))}");
            // Each user is checked against the seeded well, offset and laterals and against the
            // clones made in Cloning.
            foreach (var (name, userID) in new[] { ("Ann", _data.AnnID), ("Bob", _data.BobID) })
            {
                Say($"  {name}: well {projects.CheckUserCanAccessWell(_data.WellID, userID)}, its clone {projects.CheckUserCanAccessWell(_cloneID, userID)}, " +
                    $"offset {projects.CheckUserCanAccessOffset(_data.OffsetID, userID)}, its clone {projects.CheckUserCanAccessOffset(_offsetCloneID, userID)}, " +
                    $"laterals {projects.CheckUserCanAccessLaterals(new[] { _data.LateralID, _data.OffsetLateralID }, userID)}");
            }

            var deleteQueue = new DeleteQueueServerService(new DranerelRepository<Lateral>(), projects, _data.Blobs);
            // Queue entry of the blob type that names the seeded series blob and the lateral that
            // owns it.
            var entry = new DeleteQueueEntry { Table = DeleteQueueItemType.Blob.ToString(), PKName = "BlobID", BlobPath = _data.SeriesBlob.ToJson(), LateralID = _data.LateralID };
            // The security check is run as the second user and then as ServerData.Ann, who stays
            // signed in for the processing call.
            Host.SignIn(ServerData.Bob);
            Say($"DeleteQueueServerService.CheckSecurityForDeleteItems(series blob) as Bob: {deleteQueue.CheckSecurityForDeleteItems(new[] { entry })}");
            Host.SignIn(ServerData.Ann);
            Say($"  as Ann: {deleteQueue.CheckSecurityForDeleteItems(new[] { entry })}");
            Run(deleteQueue.ProcessDeleteQueueAsync(new[] { entry }));
            // Whether the series blob still exists after ProcessDeleteQueueAsync is read straight
            // from the blob store.
            Say($"  ProcessDeleteQueueAsync: blob there {_data.Blobs.GetBlobExists(_data.SeriesBlob)}; table entries (FaultID, CurveID ...) skipped: SQL Server only (dbo. table names, SqlParameter)");

            List<ReportTemplate> templates;
            var reportRepository = new DranerelRepository<Report>();
            // Templates are built inside the session so lazily loaded report parts are still
            // reachable; the list is materialized before the session closes.
            using (var session = reportRepository.CreateEntitySession())
            {
                // The tracks, graphs and labels load lazily while the session is open.
                templates = new TemplateCreator().CreateTemplates(reportRepository.QueryAll(session).Where(r => r.WellID == _data.WellID).ToList()).ToList();
            }
            var templateService = new ReportTemplateService(null);
            templateService.SaveTemplates(templates, "LibraryServices example");
            // Single() twice assumes the saved set under this name has exactly one template with
            // exactly one track.
            var track = templateService.GetTemplates("LibraryServices example").Single().TrackTemplates.Single();
            Say($"TemplateCreator + ReportTemplateService: templates {string.Join(", ", templateService.GetTemplates())}; " +
                $"report {templates.Single().ReportName}, track graphs {string.Join(", ", track.GraphTemplates.Select(g => g.Name))}, offsets {track.IncludeOffsets}, primary offset color {track.PrimaryOffsetColor}");
            // Deleted again so the saved template does not stay in the database.
            templateService.DeleteTemplate("LibraryServices example");

            var settings = new UserSettingService();
            // Three settings are saved: a report path and two report templates under the same
            // sub-key for two users, the most recent of which is read back below.
            settings.SaveUserSetting(_data.AnnID, UserSettingKey.ReportPath, "/reports/ann");
            settings.SaveUserSetting(_data.AnnID, UserSettingKey.ReportTemplate, "Daily", "LibraryServices example");
            settings.SaveUserSetting(_data.BobID, UserSettingKey.ReportTemplate, "Daily", "Default");
            Say($"UserSettingService: Ann's {string.Join(", ", settings.GetUserSettings(_data.AnnID).Select(s => $"{s.Setting}={s.Value}"))}; " +
                $"most recent ReportTemplate_Daily {settings.GetMostRecentUserSetting(UserSettingKey.ReportTemplate, "Daily")}");
            // Called with the ReportTemplate prefix and -1; the printed lists show which of each
            // user's settings remain.
            settings.PurgeOldUserSettings("ReportTemplate", -1);
            Say($"  PurgeOldUserSettings(ReportTemplate): Ann's {string.Join(", ", settings.GetUserSettings(_data.AnnID).Select(s => s.Setting))}, Bob's {settings.GetUserSettings(_data.BobID).Count()}");

            var assignments = new WellAssignmentService();
            assignments.AssignUserToWell(_data.BobID, _data.WellID);
            // The seeded well's assignment row is read back to print its status and data flags
            // after AssignUserToWell.
            var assignment = new DranerelRepository<WellAssignment>().FindByPredicate(wa => wa.WellID == _data.WellID);
            Say($"WellAssignmentService.AssignUserToWell(Bob): {assignment.AssignmentStatus}, flags {assignment.DataStatusFlags}, " +
                $"Bob's wells {string.Join(", ", assignments.GetAssignedWells(_data.BobID).Select(wa => wa.Well.Name + " " + wa.Well.Number))}");

            var commands = new ClientCommandService();
            // Issued once while the well is only assigned and once after the assignment is set to
            // CheckedOut, so the queued commands can be compared.
            commands.IssueCommand(ClientCommandType.DeleteAllCurveData, null, _data.WellID, _data.WellID.ToString());
            Say($"ClientCommandService.IssueCommand on the assigned well: {Count<DRANEREL.Notification.Entity.ClientCommand>(c => c.WellID == _data.WellID)} queued");
            assignment.AssignmentStatus = AssignmentStatus.CheckedOut;
            assignment.ChangeState = ChangeState.Modified;
            new DranerelRepository<WellAssignment>().Save(assignment);
            commands.IssueCommand(ClientCommandType.DeleteAllCurveData, null, _data.WellID, _data.WellID.ToString());
            // FindByPredicate returns a single command for the well, whose type, parameters and
            // message are printed.
            var command = new DranerelRepository<DRANEREL.Notification.Entity.ClientCommand>().FindByPredicate(c => c.WellID == _data.WellID);
            Say($"  once checked out: {command.CommandType}({command.Parameters}) {command.Message}");
            assignments.RemoveAssignedUser(_data.WellID);
            Say($"  RemoveAssignedUser: {new DranerelRepository<WellAssignment>().FindByPredicate(wa => wa.WellID == _data.WellID).AssignmentStatus}; " +
                $"audit log: {string.Join(" | ", new LnnRepository<LogEntry>().FindAllByPredicate(l => l.LogEntryType == LogEntryType.Audit).Select(l => l.Message.Split('\n')[0].Trim()))}");

            var lateralIDs = new DranerelRepository<Lateral>().FindAllByPredicate(l => l.WellID == _cloneID).Select(l => l.LateralID).ToList();
            // Blob files are counted on disk before and after the purge to show how many were
            // removed.
            var blobsBefore = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "LibraryServices", "blobs"), "*", SearchOption.AllDirectories).Length;
            using (var context = (DranerelContext)new DranerelRepository<Well>().CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                // The database purge runs inside a transaction; the lateral IDs it returns replace
                // the list read above and drive the blob purge.
                lateralIDs = Run(new PurgeService().PurgeWellFromDBAsync(_cloneID, true, txn)).ToList();
                txn.Commit();
            }
            // Blobs are purged only after the database transaction has committed, and outside it.
            new PurgeService().PurgeBlobs(_data.Blobs, lateralIDs);
            Say($"PurgeService (version B): {lateralIDs.Count} laterals purged, wells {Wells()}, blobs {blobsBefore} -> " +
                $"{Directory.GetFiles(Path.Combine(Path.GetTempPath(), "LibraryServices", "blobs"), "*", SearchOption.AllDirectories).Length}");
        }

        private static void WebAndLogging()
        {
            Heading("6. Web and logging pieces");
            var telemetry = new TelemetryRecorder();
            TelemetryConfiguration.Active.InstrumentationKey = Guid.Empty.ToString();
            // Every telemetry item goes to the in-memory recorder instead of being sent, so the
            // items can be inspected below.
            TelemetryConfiguration.Active.TelemetryChannel = telemetry;
            TelemetryConfiguration.Active.TelemetryInitializers.Add(new VersionInitializer());
            TelemetryConfiguration.Active.TelemetryInitializers.Add(new LnnContextInitializer("ann@example.com", "session-1", "Debian", "1.0.0", "http://127.0.0.1:5080/"));
            TelemetryConfiguration.Active.TelemetryInitializers.Add(new HttpUserInitializer());
            // HttpUserInitializer takes the user of the current request.
            HttpContext.Current = Host.Request(ServerData.Ann);
            new TelemetryClient().TrackEvent("Example started");
            HttpContext.Current = null;
            // Single() expects the event above to be the only item recorded so far.
            var started = telemetry.Items.Single();
            Say($"Application Insights initialisers: user {started.Context.User.Id}, session {started.Context.Session.Id}, os {started.Context.Device.OperatingSystem}, " +
                $"version {started.Context.Component.Version}, WDMS Url {started.Context.Properties["WDMS Url"]}");

            var config = new HttpConfiguration();
            config.Routes.MapHttpRoute("api", "api/{controller}/{id}", new { id = RouteParameter.Optional });
            config.MessageHandlers.Add(new BasicAuthenticationMessageHandler());
            // Unhandled Web API exceptions go to AiExceptionLogger, so they appear in the
            // recorder's items printed after the requests.
            config.Services.Replace(typeof(IExceptionHandler), new AiExceptionLogger());
            // The in-memory server takes the request's principal from the thread when the request
            // arrives (under IIS it reads HttpContext.User, which the handler sets as well), so the
            // handler stands in front of it here.
            Say("Web API (BasicAuthenticationMessageHandler, AuthorizeRoleApi(Admin, SuperUser), AiExceptionLogger):");
            using (var client = new HttpMessageInvoker(new BasicAuthenticationMessageHandler { InnerHandler = new HttpServer(config) }))
            {
                // Five requests: valid credentials, a wrong password, the non-admin user, no
                // header at all, and a request with an ID in the route.
                foreach (var (user, password, path) in new[] { (ServerData.Ann, "GeoSteer2024", "api/wells"), (ServerData.Ann, "wrong", "api/wells"),
                             (ServerData.Bob, "GeoSteer2024", "api/wells"), (null, null, "api/wells"), (ServerData.Ann, "GeoSteer2024", "api/wells/7") })
                {
                    // Clears the thread's user before each request, so a principal set by an
                    // earlier request cannot carry over.
                    Host.SignIn(null);
                    var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/" + path);
                    // Basic credentials are "user:password" in ASCII, Base64-encoded; without a
                    // user no Authorization header is sent.
                    if (user != null) request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes($"{user}:{password}")));
                    var response = client.SendAsync(request, default).Result;
                    Say($"  GET {path} as {user ?? "nobody"}{(password == "wrong" ? " with a wrong password" : "")}: {(int)response.StatusCode} {response.Content.ReadAsStringAsync().Result}");
                }
            }
            // Restores the default user after the request loop ends with no one signed in.
            Host.SignIn(ServerData.Ann);
            // Only ExceptionTelemetry items are listed, each with the user ID attached to it by
            // the initializers.
            Say($"  exceptions tracked: {string.Join(", ", telemetry.Items.OfType<ExceptionTelemetry>().Select(t => $"{t.Exception.Message} (user {t.Context.User.Id})"))}");

            foreach (var user in new[] { ServerData.Ann, ServerData.Bob })
            {
                var context = new HttpContextWrapper(Host.Request(user));
                var controller = new ReportsController();
                // The route values name the Reports controller and Index action, so the invoker
                // can run the action with its authorization filter.
                controller.ControllerContext = new ControllerContext(context, new RouteData { Values = { ["controller"] = "Reports", ["action"] = "Index" } }, controller);
                new ControllerActionInvoker().InvokeAction(controller.ControllerContext, "Index");
                // The printed response status code is the outcome of the AuthorizeRole(Admin)
                // filter for that user.
                Say($"MVC Reports/Index as {user} (AuthorizeRole(Admin)): {context.Response.StatusCode}");
            }
            // The ticks timestamp travels with the well IDs inside the cookie value.
            var wellIDs = new CookieCacheValue<Guid[]> { Value = new[] { _data.WellID }, DateTime = DateTime.Now.Ticks };
            foreach (ICookieValueEncoder encoder in new ICookieValueEncoder[] { new JsonEncoder(), new BinaryEncoder() })
            {
                var cookie = new HttpCookie("wells", encoder.ToString(wellIDs));
                // The cookie passes through a real HttpResponse cookie collection before being
                // decoded, so the encoded text must survive being stored as a cookie value.
                var response = new HttpResponse(TextWriter.Null);
                response.Cookies.Add(cookie);
                var read = encoder.FromString<CookieCacheValue<Guid[]>>(response.Cookies["wells"].Value);
                // Prints whether a malformed cookie string decodes to null.
                Say($"{encoder.GetType().Name}: cookie {cookie.Value}, read back {read.Value.Single() == _data.WellID}; from a bad cookie: {encoder.FromString<CookieCacheValue<Guid[]>>("%%") == null}");
            }

            var logger = log4net.LogManager.GetLogger(typeof(Program));
            logger.Warn("written by log4net through AzureTraceAppender to Trace");
            // Registered globally, so every Entity Framework command for the rest of the process
            // goes through this interceptor.
            DbInterception.Add(new EntityFrameworkSqlLogging());
            var wellRepository = new DranerelRepository<Well>();
            int count;
            using (var session = wellRepository.CreateEntitySession())
            {
                // The count query runs inside LogFunction at Debug level; the printed root level
                // shows what the logger level is once LogFunction returns.
                count = LogLevelChanger.LogFunction(() => wellRepository.QueryAll(session).Count(), Level.Debug);
            }
            Say($"LogLevelChanger at Debug with EntityFrameworkSqlLogging: {count} wells; the root level is {((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.Level} again");
            // Issued after LogLevelChanger has returned, to show whether Debug output is still
            // enabled at that point.
            logger.Debug("not written at Warn");

            new GraphService().UpdateGraphsAcrossReports(16711680, 2, 3, _data.OffsetID, _data.LateralID);
            // Picks the seeded lateral's graph whose Extensions text contains the offset ID, which
            // is the graph the update above targeted.
            var graph = new DranerelRepository<Graph>().FindByPredicate(g => g.LateralID == _data.LateralID && g.Extensions.Contains(_data.OffsetID.ToString()));
            Say($"GraphService.UpdateGraphsAcrossReports: {graph.Name} color {graph.Color}, style {graph.LineStyle}, weight {graph.LineWeight}");
        }
    }
}
