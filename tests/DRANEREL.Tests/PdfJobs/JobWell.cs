using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DebenuPDFLibrary;
using DRANEREL.Application.Charting;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Templates.Report;
using DRANEREL.Application.UserSetting.Service;
using DRANEREL.Application.Well;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;
using LatNavNet;
using LatNavNet.Custom.Classes;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DRANEREL.Tests.PdfJobs
{
    /// <summary>
    /// A fresh data folder holding an open well for the PDF and e-mail jobs, made through the
    /// program's own code: a well file attached, one lateral with a primary offset, its formation
    /// top and interpreted curves, the default report template's reports, and the lateral opened in
    /// the memory manager. The main window stands by (not shown) with a screen's DPI; reports and
    /// the Outlook stand-in's mail (appSetting "mail", under the current folder) go into the
    /// folder. The PDF library stays locked unless a test unlocks it.
    /// </summary>
    public sealed class JobWell : IDisposable
    {
        private readonly DataFolder _folder = new DataFolder();
        private readonly string _currentDirectory = Environment.CurrentDirectory;
        private readonly Timer _timer = new Timer { Interval = 50 };

        public string Folder => _folder.Path;

        /// <summary>The texts of the message boxes the jobs showed, each closed at once.</summary>
        public List<string> Messages { get; } = new List<string>();

        public JobWell()
        {
            Create();
            modMain.MemoryManager = new MemoryManager();
            modMain.MemoryManager.Initialize(PublicDef.gLateralNumber);
            modMain.FrmMainForm = new frmMain();
            typeof(frmMain).GetProperty("DpiX").SetValue(modMain.FrmMainForm, 96f);
            foreach (var key in new[] { UserSettingKey.Lateral_Report_Path, UserSettingKey.QuickReportPath })
                new UserSettingService().SaveUserSetting(PublicDef.gLateralNumber, key, Folder, false);
            Environment.CurrentDirectory = Folder;
        }

        /// <summary>
        /// Hands each form that opens from now on to answer; a timer finds them, as it also ticks
        /// in a modal form's message loop. Message boxes are noted and closed.
        /// </summary>
        public void Answer(Action<Form> answer)
        {
            var seen = new HashSet<Form>(System.Windows.Forms.Application.OpenForms.Cast<Form>());
            _timer.Tick += (sender, e) =>
            {
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
                {
                    if (form.GetType().Name != "MessageBoxForm")
                        answer(form);
                    else
                    {
                        Messages.Add(Forms.MessageText(form));
                        form.Close();
                    }
                }
            };
            _timer.Start();
        }

        /// <summary>The text drawn on each page of a PDF.</summary>
        public static string[] Pages(string file) => PdfReader.Open(file, PdfDocumentOpenMode.Modify).Pages.Cast<PdfPage>()
            .Select(p => Encoding.ASCII.GetString(p.Contents.CreateSingleContent().Stream.UnfilteredValue)).ToArray();

        public void Dispose()
        {
            _timer.Dispose();
            Exports.UnlockedForTests = false;
            modMain.FrmMainForm.Dispose();
            Environment.CurrentDirectory = _currentDirectory;
            _folder.Dispose();
        }

        /// <summary>The well's rows in the current data folder; the well and lateral become the current ones.</summary>
        public static void Create()
        {
            // A new row: its key (named as DranerelFactory names it) unless given, and the added state.
            T New<T>(T entity) where T : IEntityState
            {
                var key = typeof(T).GetProperty(typeof(T).Name.Replace("Datum", "Data") + "ID");
                if ((Guid)key.GetValue(entity) == Guid.Empty)
                    key.SetValue(entity, Guid.NewGuid());
                entity.ChangeState = ChangeState.Added;
                return entity;
            }
            var location = New(new WellLocation { State = "North Dakota", County = "McKenzie", UsesFeet = true });
            var contact = New(new Contact { DisplayName = "Mara Lindqvist" });
            var well = New(new Well.Entity.Well
            {
                Name = "Hartwell Federal", Number = "14-22H", WellLocation = location,
                Company = New(new Company { Name = "Example Corp" }),
                OperatorContact = New(new OperatorContact { Operator = New(new Operator { Name = "Prairie Basin Energy" }), Contact = contact }),
                DirectionalDrillerContact = New(new DirectionalDrillerContact { DirectionalDriller = New(new DirectionalDriller { Name = "Northline" }), Contact = contact })
            });
            var offset = New(new Offset { Name = "Hartwell State", Number = "1", WellLocation = location });
            var offsetLateral = New(new Lateral { Name = "Hartwell State 1", Offset = offset });
            var formation = New(new Formation { Name = "Middle Bakken", Offset = offset });
            var top = New(new FormationPenetration { Formation = formation, Lateral = offsetLateral, MeasureDepth = 7700 });
            var lateral = New(new Lateral { Name = "Hartwell Federal 14-22H OH", APICode = "33-053-09871", Well = well, StratigraphicDatum = formation, ProposedAzimuth = 180, NullValue = -999.25, Step = 10 });
            // One series serves every curve (an interpreted lateral has each of them at every depth).
            Curve Gamma(Lateral owner, CurveType type) => New(new Curve { Lateral = owner, CurveType = type, Name = type.ToString(), CurveData = Enumerable.Range(0, 31)
                .Select(i => New(new CurveDatum { Depth = 7700 + 10 * i, Value = 60 + 40 * Math.Sin(i / 3.0) })).ToList() });
            new WellRepository().AttachDatabase(new WellDatabase { WellID = well.WellID, Name = well.Name, Number = well.Number }, true);
            new DranerelRepository<Lateral>().SaveAndDelete(new IEntityState[]
            {
                lateral, top, New(new WellOffset { Well = well, Offset = offset, IsPrimary = true }),
                New(new SurveyDatum { Lateral = lateral, MeasureDepth = 7000, Inclination = 0, Azimuth = 180, TrueVerticalDepth = 7000, VerticalSection = 0 }),
                New(new SurveyDatum { Lateral = lateral, MeasureDepth = 8000, Inclination = 90, Azimuth = 180, TrueVerticalDepth = 7636.6, VerticalSection = 636.6 }),
                Gamma(offsetLateral, CurveType.Gamma_Org)
            }.Concat(new[] { CurveType.WB_Gamma_Ray, CurveType.WB_VS_Gamma, CurveType.WB_TVD_Gamma, CurveType.WB_Dip_TSP, CurveType.WB_Dip_Fault_TSP, CurveType.WB_Variance_From_TSP_0, CurveType.Dip }
                .Select(type => Gamma(lateral, type))), new IEntityState[0]);
            new ReportCreator(well.WellID, lateral.LateralID, null).CreateReports(new ReportTemplateService(LatNavNet.Properties.Resources.default_report_template).GetTemplates("Default"));
            PublicDef.gWellID = well.WellID;
            PublicDef.gLateralNumber = lateral.LateralID;
        }
    }
}
