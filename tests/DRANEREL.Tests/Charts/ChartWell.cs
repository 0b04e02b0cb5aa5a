using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Well;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Well;
using DRANEREL.Well.Entity;
using LatNavNet;
using LatNavNet.Custom.Classes;
using DRANEREL.Tests.Interpretation;
using Xunit;

namespace DRANEREL.Tests.Charts
{
    /// <summary>
    /// The chart tests share the main window; it and every form left open are disposed on the UI
    /// thread at the end, as the program does on exit, and not left to the finalizer.
    /// </summary>
    [CollectionDefinition("Charts")]
    public class ChartsCollection : ICollectionFixture<ChartsCollection.Windows>
    {
        public sealed class Windows : IDisposable
        {
            public void Dispose()
            {
                System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Dispose());
                modMain.FrmMainForm?.Dispose();
                modMain.FrmMainForm = null;
            }
        }
    }

    /// <summary>
    /// The seed well of the WDMS stand-in made into a local well file as a checkout leaves it (the
    /// interpretation tests' well file, with the lateral's notes and plan), then the program's own
    /// end of a lateral checkout (frmLateralSelect's handler: calculations, the report template
    /// asked for, ReportCreator), and the lateral opened in a frmMain as frmLateralSelect opens it.
    /// </summary>
    public static class ChartWell
    {
        public static readonly Guid WellID = InterpretationWell.WellID;
        public static readonly Guid LateralID = InterpretationWell.LateralID;

        /// <summary>Writes the well file in the current data folder and opens its lateral.</summary>
        public static void Create()
        {
            InterpretationWell.Create(false);
            new DranerelRepository<LateralNote>().SaveAll(InterpretationWell.Seed<LateralNote>($"laterals/{LateralID}/lateralnotes.json"));
            new DranerelRepository<Plan>().SaveAll(InterpretationWell.Seed<Plan>($"laterals/{LateralID}/plans.json"));
            new PlanDataRepository().BulkInsert(InterpretationWell.Seed<PlanDatum>($"laterals/{LateralID}/plandatum.json"));

            // The end of a lateral checkout, as frmLateralSelect runs it for a new well; the
            // template dialog it opens is answered with the template offered first.
            if (modMain.FrmMainForm == null)
            {
                // The main window as it stands after the login that its Load runs.
                modMain.FrmMainForm = new frmMain();
                modMain.FrmMainForm.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), modMain.FrmMainForm, "frmMain_Load");
                modMain.FrmMainForm.Show();
            }
            modMain.FrmMainForm.CloseLateral();
            PublicDef.IsOnline = false;
            PublicDef.gLateralNumber = LateralID;
            PublicDef.gWellID = WellID;
            modMain.MemoryManager = new MemoryManager();
            using (var select = new frmLateralSelect(WellID, null) { DataStatus = WellDataStatusFlag.NewWell })
            using (var checkout = new frmLateralCheckout(new[] { LateralID }))
            {
                OnDialog<FormReportTemplateSelect>(f => f.AcceptButton.PerformClick());
                Forms.Call(select, "latCheckoutForm_Close", checkout, EventArgs.Empty);
            }
            Forms.PumpUntil(() => !modMain.MemoryManager.IsInPersist(), 30);
            // The lateral opened, as the end of frmLateralSelect.OpenLateral shows it.
            if (!modMain.FrmMainForm.ShowDefaultArrangement()) modMain.FrmMainForm.ShowReports(true);
        }

        /// <summary>The control of that name on the form, or the form's field of that name.</summary>
        public static T Ctl<T>(Control form, string name) where T : class
        {
            return form.Controls.Find(name, true).FirstOrDefault() as T ?? Forms.Field<T>(form, name);
        }

        /// <summary>Runs the form's own handler of that name (the form as its sender).</summary>
        public static void Run(object form, string handler)
        {
            Forms.Call(form, handler, form, EventArgs.Empty);
        }

        /// <summary>Runs the action on the next visible dialog of type T once it is open.</summary>
        public static void OnDialog<T>(Action<T> action) where T : Form
        {
            OnDialog(f => f is T, f => action((T)f));
        }

        /// <summary>Answers the next message box with the result given.</summary>
        public static void OnMessageBox(DialogResult result)
        {
            OnDialog(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = result);
        }

        public static void OnDialog(Func<Form, bool> which, Action<Form> action)
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
                if (form == null) return;
                System.Windows.Forms.Application.Idle -= idle;
                action(form);
            };
            System.Windows.Forms.Application.Idle += idle;
        }

        public static T Open<T>() where T : Form
        {
            return System.Windows.Forms.Application.OpenForms.OfType<T>().Last();
        }
    }
}
