/*
 * Creates the site's database files from seed files and fills them with linked demo rows. Open
 * must run first: when well.db is absent it copies both seed files into the folder, then points
 * DataDirectory at the folder, upgrades WellDB and returns whether the files were new. Seed writes
 * every row through Add, which creates, fills and saves one entity. It builds the rows in
 * dependency order, reading each saved row's ID to link the rows that follow. The IDs a caller
 * needs later are kept in the fields of the instance it returns.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using DRANEREL.Application.Client.Db;
using DRANEREL.DataAccess.Base;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Db;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Logging.Entity;
using DRANEREL.Messaging.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Project.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Workflow.Entity;
using ValvaVik.Server.Custom;

namespace ServerSite
{
    /// <summary>
    /// The site's databases, LatNavNet.db (LnnDB, AuthDB) and well.db (WellDB) of the data folder,
    /// made from the client's seed files, and the demo data: a company whose user Jordan has
    /// contacts, distribution lists and a current project of three wells (Smith 1H with templates,
    /// a tie-in survey, curves, an assignment and a manual clone), an offset, a workflow and
    /// footage logs; Casey still has a one-time password.
    /// </summary>
    public class SiteData
    {
        /// <summary>
        /// The two e-mail addresses double as user names, so other code can look these users up by
        /// address.
        /// </summary>
        public const string Jordan = "jordan.reyes@example.com", Casey = "casey.moore@example.com";
        /// <summary>
        /// Filled only by Seed, with the IDs of the saved rows; a SiteData made any other way holds
        /// Guid.Empty in each of them.
        /// </summary>
        public Guid CompanyID, JordanID, ProjectID, WellID, LateralID, CloneLateralID, OffsetLateralID, GammaID, EastWestID, WorkflowID;

        /// <summary>Points DataDirectory at the folder; true when its databases were new.</summary>
        public static bool Open(string folder)
        {
            Directory.CreateDirectory(folder);
            // Only well.db decides whether the folder is new. When it is missing, LatNavNet.db is
            // overwritten from empty.db even if it already exists.
            var isNew = !File.Exists(Path.Combine(folder, "well.db"));
            if (isNew)
            {
                // Under ASP.NET the seed files are read from the application's bin folder, and
                // otherwise from the process's base directory.
                var bin = HostingEnvironment.IsHosted ? HttpRuntime.BinDirectory : AppDomain.CurrentDomain.BaseDirectory;
                File.Copy(Path.Combine(bin, "empty.db"), Path.Combine(folder, "LatNavNet.db"), true);
                File.Copy(Path.Combine(bin, "well.db"), Path.Combine(folder, "well.db"));
            }

            // This is set before the database calls below, whether the files were just copied or
            // already there.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            DbConnectionHelper.SetDbFile(null);
            // The upgrade runs on every Open, not only for new files.
            DbConnectionHelper.UpgradeDatabase("WellDB", 11, DbChangeRepository.GetChanges("WellDB"));
            return isNew;
        }

        /// <summary>
        /// With lnn set, the row goes through the LnnFactory and LnnRepository pair instead of the
        /// Dranerel pair. The caller's set action runs synchronously between Create and Save. The
        /// saved entity is returned so its ID properties can be read to link later rows.
        /// </summary>
        private static T Add<T>(Action<T> set, bool lnn = false) where T : class, IEntityState, new()
        {
            var entity = (lnn ? new LnnFactory<T>() : new DranerelFactory<T>()).Create();
            set(entity);
            (lnn ? new LnnRepository<T>() : new DranerelRepository<T>()).Save(entity);
            return entity;
        }

        public static SiteData Seed()
        {
            // Rows are added parents first: company, then users, then contacts and lists, then
            // wells and their children.
            var d = new SiteData();
            d.CompanyID = Add<Company>(c => c.Name = "Example Drilling").CompanyID;
            d.JordanID = Add<User>(u => { u.CompanyID = d.CompanyID; u.FirstName = "Jordan"; u.LastName = "Reyes"; u.EmailAddress = Jordan; }).UserID;
            // Unlike the JordanID user, this user is saved with UserStateFlag set to
            // PasswordState.OneTime, and only its ID is kept in a local.
            var caseyID = Add<User>(u => { u.CompanyID = d.CompanyID; u.FirstName = "Casey"; u.LastName = "Moore"; u.EmailAddress = Casey; u.UserStateFlag = PasswordState.OneTime; }).UserID;

            var people = new[]
            {
                "Avery Brooks", "Blake Carter", "Cameron Diaz", "Dana Ellis", "Eden Foster", "Finley Grant", "Gray Hayes", "Harper Irwin", "Indy James",
                "Jamie Kent", "Kelly Lane", "Logan Miles", "Morgan Nash", "Noel Ortiz", "Parker Quinn", "Riley Stone", "Sage Turner"
            };
            var contacts = new Contact[people.Length];
            for (var i = 0; i < people.Length; i++)
            {
                var name = people[i].Split(' ');
                contacts[i] = Add<Contact>(c =>
                {
                    // Capturing the loop variable i is sound here because Add runs the lambda
                    // before the loop moves on.
                    c.UserID = d.JordanID; c.FirstName = name[0]; c.LastName = name[1]; c.DisplayName = people[i];
                    c.EmailAddress = $"{name[0]}.{name[1]}@example.com".ToLower(); c.Company = i % 2 == 0 ? "Example Oil" : "Rig Services";
                });
            }

            // Each tuple is a list name and the indexes into contacts of its members. Every index
            // must stay below the 17 names above.
            foreach (var list in new[] { ("Geology", new[] { 0, 3, 5 }), ("Rig site", new[] { 10, 16 }) })
            {
                var listID = Add<DistributionList>(l => { l.Name = list.Item1; l.UserID = d.JordanID; }).DistributionListID;
                foreach (var i in list.Item2)
                {
                    Add<DistributionListContact>(lc => { lc.DistributionListID = listID; lc.ContactID = contacts[i].ContactID; });
                }
            }

            // The inner Add saves the Operator before the OperatorContact that refers to it. The
            // operator contact is contacts[0], and the driller contact below is contacts[1].
            var operatorContactID = Add<OperatorContact>(oc => { oc.OperatorID = Add<Operator>(o => o.Name = "Example Oil").OperatorID; oc.ContactID = contacts[0].ContactID; }).OperatorContactID;
            var drillerContactID = Add<DirectionalDrillerContact>(dc => { dc.DirectionalDrillerID = Add<DirectionalDriller>(dd => dd.Name = "Example Directional").DirectionalDrillerID; dc.ContactID = contacts[1].ContactID; }).DirectionalDrillerContactID;
            // Each well gets a new WellLocation row of its own. Month must be 1 to 12, or the
            // DateTime constructor throws; the estimated dates run from day 1 to day 28 of that
            // month.
            Guid NewWell(string name, string number, int month) => Add<Well>(w =>
            {
                w.CompanyID = d.CompanyID; w.OperatorContactID = operatorContactID; w.DirectionalDrillerContactID = drillerContactID; w.Name = name; w.Number = number;
                w.WellLocationID = Add<WellLocation>(l => { l.Country = "USA"; l.State = "TX"; l.County = "Midland"; l.UsesFeet = true; }).WellLocationID;
                w.EstimatedStartDate = new DateTime(2024, month, 1); w.EstimatedEndDate = new DateTime(2024, month, 28);
            }).WellID;
            // Every shown call passes exactly one of wellID and offsetID. Sequence, Step and
            // NullValue are the same for every lateral.
            Guid NewLateral(Guid? wellID, Guid? offsetID, string name, string api) => Add<Lateral>(l =>
            {
                l.WellID = wellID; l.OffsetID = offsetID; l.Name = name; l.APICode = api; l.Sequence = 1; l.Step = 10; l.NullValue = -999.25;
            }).LateralID;

            d.ProjectID = Add<Project>(p => { p.CompanyID = d.CompanyID; p.Name = "Permian"; p.UserID = d.JordanID; }).ProjectID;
            // Both users get this project as their current one.
            Add<ProjectUser>(pu => { pu.ProjectID = d.ProjectID; pu.UserID = d.JordanID; pu.IsCurrentProject = true; });
            Add<ProjectUser>(pu => { pu.ProjectID = d.ProjectID; pu.UserID = caseyID; pu.IsCurrentProject = true; });
            d.WellID = NewWell("Smith", "1H", 3);
            var smith2 = NewWell("Smith", "2H", 5);
            var jones3 = NewWell("Jones", "3H", 7);
            // Only these three wells join the project; the copy well made further down gets no
            // ProjectWell row.
            foreach (var wellID in new[] { d.WellID, smith2, jones3 })
            {
                Add<ProjectWell>(pw => { pw.ProjectID = d.ProjectID; pw.WellID = wellID; });
            }

            NewLateral(smith2, null, "Smith 2H", "42-329-40002");
            NewLateral(jones3, null, "Jones 3H", "42-329-40003");

            // Smith 1H: a survey and an LAS template, the tie-in survey, gamma ray and east/west
            // curves, assigned to Jordan, and a manual clone of its lateral in a copy well.
            d.LateralID = NewLateral(d.WellID, null, "Smith 1H", "42-329-40001");
            // The survey template maps measured depth, inclination and azimuth to columns 0, 1 and
            // 2.
            var surveyTemplateID = Add<Template>(t => { t.TemplateType = TemplateType.SurveyTemplate; t.TemplateXml = new SurveyFileSchema { MeasureDepthColumn = 0, InclinationColumn = 1, AzimuthColumn = 2 }.GetXmlStringTemplate(); }).TemplateID;
            var lasTemplateID = Add<Template>(t => { t.TemplateType = TemplateType.StandardLAS; t.TemplateXml = "<FileTemplate><DataTemplate><RowDefinition><DataElement fieldName=\"GR\" fieldID=\"GAMMA_RAY\"/></RowDefinition></DataTemplate></FileTemplate>"; }).TemplateID;
            // The template IDs exist only after their Adds, so the lateral saved above is
            // reloaded, given both IDs and saved a second time.
            var lateral = new DranerelRepository<Lateral>().FindById(d.LateralID);
            lateral.SurveyTemplateID = surveyTemplateID;
            lateral.LASTemplateID = lasTemplateID;
            lateral.ChangeState = ChangeState.Modified;
            new DranerelRepository<Lateral>().Save(lateral);
            // The tie-in survey point, at 7900, lies above the first curve depth of 8000.
            Add<SurveyDatum>(s => { s.LateralID = d.LateralID; s.MeasureDepth = 7900; s.Inclination = 0.5; s.Azimuth = 180; });
            d.GammaID = Add<Curve>(c => { c.LateralID = d.LateralID; c.CurveType = CurveType.WB_Gamma_Ray; c.Name = "GR"; c.Unit = "API"; }).CurveID;
            d.EastWestID = Add<Curve>(c => { c.LateralID = d.LateralID; c.CurveType = CurveType.E_W; c.Name = "EW"; c.Unit = "ft"; }).CurveID;
            // Five depths: 8000, 8010, 8020, 8030 and 8040.
            for (var depth = 8000; depth <= 8040; depth += 10)
            {
                var md = depth;
                // 60 + md % 30 gives 80, 60, 70, 80 and 60 over those depths, since 8000 % 30 = 20
                // and 8010 % 30 = 0.
                Add<CurveDatum>(cd => { cd.CurveID = d.GammaID; cd.Depth = md; cd.Value = 60 + md % 30; });
                // East/west grows by half the depth past 8000: 0, 5, 10, 15 and 20.
                Add<CurveDatum>(cd => { cd.CurveID = d.EastWestID; cd.Depth = md; cd.Value = (md - 8000) / 2.0; });
            }

            // DateAssigned is the only value here that changes from one run to the next.
            Add<WellAssignment>(wa => { wa.WellID = d.WellID; wa.AssignedUserID = d.JordanID; wa.AssignedByUserID = d.JordanID; wa.AssignmentStatus = AssignmentStatus.Assigned; wa.DateAssigned = DateTime.Now; });
            d.CloneLateralID = NewLateral(NewWell("Copy", "1H", 3), null, "Copy 1H", "42-329-40009");
            // The Clone row pairs the Smith 1H lateral, as original, with the copy well's lateral.
            Add<Clone>(c => { c.OriginalID = d.LateralID; c.ClonedID = d.CloneLateralID; c.CloneType = CloneType.LateralClone; });

            // An offset with gamma ray every 10 ft.
            var offsetID = Add<Offset>(o => { o.Name = "Brown"; o.Number = "4"; o.OperatorName = "Example Oil"; o.WellLocationID = Add<WellLocation>(l => { l.State = "TX"; l.County = "Martin"; l.UsesFeet = true; }).WellLocationID; }).OffsetID;
            // This lateral belongs to the offset and has no well.
            d.OffsetLateralID = NewLateral(null, offsetID, "Brown 4", "42-317-30004");
            var offsetGammaID = Add<Curve>(c => { c.LateralID = d.OffsetLateralID; c.CurveType = CurveType.GAMMA_RAY; c.Name = "GR"; c.Unit = "API"; }).CurveID;
            // Three points, at 7000, 7010 and 7030; there is no point at 7020.
            foreach (var (depth, value) in new[] { (7000.0, 45.5), (7010.0, 52.0), (7030.0, 61.25) })
            {
                Add<CurveDatum>(cd => { cd.CurveID = offsetGammaID; cd.Depth = depth; cd.Value = value; });
            }

            // These rows map the GR and DEPT mnemonics to curve types.
            foreach (var (mnemonic, type) in new[] { ("GR", CurveType.GAMMA_RAY), ("DEPT", CurveType.DEPTH) })
            {
                Add<CurveTypeLookup>(l => { l.Mnemonic = mnemonic; l.CurveType = type; });
            }

            d.WorkflowID = Add<DRANEREL.Workflow.Entity.Workflow>(w => { w.WorkflowName = "Contacts to wells"; w.WorkflowStartingUrl = "~/Contacts.aspx"; w.WorkflowEndingUrl = "~/Wells.aspx"; }).WorkflowID;
            // The two steps follow the workflow's start and end pages, with WF=Y added to each
            // link.
            foreach (var (step, link) in new[] { (1, "~/Contacts.aspx?WF=Y"), (2, "~/Wells.aspx?WF=Y") })
            {
                Add<UserWorkflowDefinition>(s => { s.WorkflowID = d.WorkflowID; s.UserWorkflowStep = step; s.UserWorkflowStepLink = link; });
            }

            // Footage logs are kept in LnnDB, with the company and user they name.
            Add<Company>(c => { c.CompanyID = d.CompanyID; c.Name = "Example Drilling"; }, true);
            // The LnnDB copies keep the CompanyID and JordanID of the main rows, so the footage
            // logs name the same IDs in both databases.
            Add<User>(u => { u.UserID = d.JordanID; u.CompanyID = d.CompanyID; u.FirstName = "Jordan"; u.LastName = "Reyes"; u.EmailAddress = Jordan; }, true);
            var logged = new DateTime(2024, 3, 5, 14, 0, 0);
            // The two depth ranges join at 8100. The first log is made at the fixed time and the
            // second two hours later.
            foreach (var (min, max, hours) in new[] { (8000.0, 8100.0, 0), (8100.0, 8150.0, 2) })
            {
                Add<FootageLog>(f => { f.LateralID = d.LateralID; f.UserID = d.JordanID; f.MinDepth = min; f.MaxDepth = max; f.CreateDate = logged.AddHours(hours); }, true);
            }

            // Callers read the demo rows' IDs from the returned fields.
            return d;
        }
    }
}
