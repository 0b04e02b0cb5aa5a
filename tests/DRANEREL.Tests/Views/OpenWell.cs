using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Well;
using DRANEREL.DataAccess.Base;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;
using LatNavNet;
using LatNavNet.Custom.Classes;

namespace DRANEREL.Tests.Views
{
    /// <summary>
    /// A well file with the rows a checked-out lateral has (well, a primary and a second offset with
    /// their tops and gamma, the lateral's surveys, gamma, a loaded user curve and a fault), opened
    /// as frmLateralSelect opens it: the memory
    /// manager loaded, the data recalculated and one flat dip set over the lateral. Message boxes
    /// and awaited dialogs are answered by a timer.
    /// </summary>
    public sealed class OpenWell : IDisposable
    {
        public readonly DataFolder Folder = new DataFolder();
        public readonly Lateral Lateral;
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        private readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> _dialogs = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly Timer _answer = new Timer { Interval = 50 };

        public OpenWell()
        {
            // Message boxes are answered from Answers (OK when empty) and their texts kept; a
            // dialog waited for with OnDialog gets its action once it shows.
            _answer.Tick += (s, e) =>
            {
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm" && form.DialogResult == DialogResult.None)
                    {
                        Messages.Add(Forms.MessageText(form));
                        form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                        continue;
                    }
                    if (form.GetType().Name == "MessageBoxForm") continue;
                    var dialog = _dialogs.FirstOrDefault(d => d.Key(form));
                    if (dialog.Value == null) continue;
                    // Run after this tick, so that message boxes its action opens are answered too.
                    _dialogs.Remove(dialog);
                    form.BeginInvoke(dialog.Value, form);
                }
            };
            _answer.Start();
            Lateral = Create();
            modMain.FrmMainForm = new frmMain();
            modMain.BlobStore = new DRANEREL.Infrastructure.FileStore.FileStore(System.IO.Path.Combine(Folder.Path, "BlobData"));
            Open(Lateral.LateralID);
        }

        public void OnDialog<T>(Action<T> act) where T : Form
        {
            _dialogs.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => act((T)f)));
        }

        /// <summary>Answers the next file dialog with the given file.</summary>
        public void OnFileDialog(string file)
        {
            _dialogs.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "DialogForm", f =>
            {
                var controls = Forms.All(f).ToList();
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }));
        }

        /// <summary>The value of that column of the open lateral's curve data at the depth.</summary>
        public static double Value(double md, string column) => Convert.ToDouble(modMain.MemoryManager.CurveDataTable.Rows.Find(md)[column]);

        /// <summary>Runs the main window's handler of a ribbon button.</summary>
        public static void Ribbon(string handler) => Forms.Call(modMain.FrmMainForm, handler, null, EventArgs.Empty);

        /// <summary>Clicks a form's button (found by its field name) as the user would once it is enabled.</summary>
        public static void Click(Form form, string button)
        {
            var control = Forms.Field<Button>(form, button);
            control.Enabled = true;
            control.PerformClick();
        }

        public static Lateral Create()
        {
            var well = new WellDatabase { WellID = Guid.NewGuid(), Name = "Views Test 1H", Operator = "Example Oil" };
            new WellRepository().AttachDatabase(well, true);
            var contact = new Contact { ContactID = Guid.NewGuid(), LastName = "Reyes" };
            // Two vertical offsets with the same three tops; the first is the primary.
            var offsets = new[] { "Kessler State", "Brandt Federal" }.Select((name, n) => new Offset { OffsetID = Guid.NewGuid(), Name = name, Number = "1-2" + n, OperatorName = "Example Oil", WellLocation = new WellLocation { WellLocationID = Guid.NewGuid() } }).ToList();
            var formations = new[] { "Upper Shale", "Target", "Lower Shale" }.Select(n => new Formation { FormationID = Guid.NewGuid(), Name = n, Offset = offsets[0] }).ToArray();
            var target = formations[1];
            foreach (var o in offsets)
            {
                var shift = offsets.IndexOf(o) * 10;
                var offsetLateral = NewLateral(o.Name, target, 2, new[] { 0.0, 8000 }, md => 0, 7400 + shift, 7700 + shift, md => 60 + 50 * Math.Sin((md - shift) / 15));
                offsetLateral.FormationPenetrations = new[] { -20.0, 0, 40 }.Select((d, i) => new FormationPenetration { FormationPenetrationID = Guid.NewGuid(), Formation = formations[i], MeasureDepth = 7570 + shift + d, DistanceFromStratigraphicDatum = d }).ToList();
                o.Laterals = new[] { offsetLateral };
            }
            // Vertical to the kick-off at 7000, 10 degrees a hundred feet to horizontal, then flat.
            var lateral = NewLateral("Views Test 1H OH", target, 10, Enumerable.Range(0, 96).Select(i => i * 100.0).ToArray(), md => Math.Max(0, Math.Min(90, (md - 7000) * 0.1)), 7000, 9500, md => 60 + 50 * Math.Sin(md / 40));
            lateral.KickoffDepth = 7000;
            lateral.Curves.Add(new Curve { CurveID = Guid.NewGuid(), CurveType = CurveType.USER_DEFINED, Name = "ROP", Unit = "ft/hr", Ordinal = 2, CurveData = lateral.Curves.Single().CurveData.Select(cd => new CurveDatum { CurveDataID = Guid.NewGuid(), Depth = cd.Depth, Value = cd.Depth / 100 }).ToList() });
            lateral.Faults = new[] { new Fault { FaultID = Guid.NewGuid(), Name = "Fault 1", MeasureDepth = 9000, ThrowValue = 5, Direction = 1 } };
            lateral.Well = new DRANEREL.Well.Entity.Well
            {
                WellID = well.WellID, Name = well.Name, Number = "1H", WellLocation = new WellLocation { WellLocationID = Guid.NewGuid(), UsesFeet = true, KBHeight = 25 },
                Company = new Company { CompanyID = Guid.NewGuid(), Name = "Example Corp", Feet = 1 },
                OperatorContact = new OperatorContact { OperatorContactID = Guid.NewGuid(), Contact = contact, Operator = new Operator { OperatorID = Guid.NewGuid(), Name = well.Operator } },
                DirectionalDrillerContact = new DirectionalDrillerContact { DirectionalDrillerContactID = Guid.NewGuid(), Contact = contact, DirectionalDriller = new DirectionalDriller { DirectionalDrillerID = Guid.NewGuid(), Name = "Example DD" } },
                WellOffsets = offsets.Select(o => new WellOffset { WellOffsetID = Guid.NewGuid(), Offset = o, IsPrimary = o == offsets[0] }).ToList(),
            };
            new DranerelRepository<Lateral>().Save(lateral);
            return lateral;
        }

        private static Lateral NewLateral(string name, Formation target, double step, double[] depths, Func<double, double> inclination, double from, double to, Func<double, double> gamma)
        {
            var lateral = new Lateral { LateralID = Guid.NewGuid(), Name = name, ProposedAzimuth = 180, NullValue = -999.25, Step = step, Sequence = 1, StratigraphicDatumID = target.FormationID };
            lateral.SurveyData = depths.Select(md => new SurveyDatum { SurveyDataID = Guid.NewGuid(), MeasureDepth = md, Inclination = inclination(md), Azimuth = 180 }).ToList();
            var curve = new Curve { CurveID = Guid.NewGuid(), CurveType = step == 2 ? CurveType.Gamma_Org : CurveType.WB_Gamma_Ray, Name = "GR", Unit = "API", Ordinal = 1 };
            curve.CurveData = Enumerable.Range(0, (int)((to - from) / step) + 1).Select(i => new CurveDatum { CurveDataID = Guid.NewGuid(), Depth = from + i * step, Value = gamma(from + i * step) }).ToList();
            lateral.Curves = new List<Curve> { curve };
            return lateral;
        }

        public static void Open(Guid lateralID)
        {
            PublicDef.gLateralNumber = lateralID;
            PublicDef.DataState = null;
            PublicDef.goLastDip = new LastDip();
            modMain.MemoryManager = new MemoryManager();
            modMain.MemoryManager.Initialize(lateralID);
            PublicDef.gWellID = modMain.MemoryManager.Well.WellID;
            DbTools.RecalculateData(true);
            var state = new clsDataState();
            CalcEngine.CalculateDipSegment(state.MinimumMD, state.MaximumMD, 0);
            modMain.MemoryManager.Persist(null, false);
            // The save's completion is posted to this thread; until it runs the next save is skipped.
            Forms.PumpUntil(() => !modMain.MemoryManager.IsInPersist());
        }

        public void Dispose()
        {
            _answer.Dispose();
            modMain.MemoryManager.WaitForPersist();
            System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Dispose());
            modMain.FrmMainForm.Dispose();
            Folder.Dispose();
        }
    }
}
