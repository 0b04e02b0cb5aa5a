/*
 * Lets the user edit one fault's name, measured depth and signed throw while charts update live.
 * Each left-button release on a slider writes the new values into that fault in MemoryManager,
 * calls CalcEngine.CalculateFaultEdit and redraws the dynamic graphs gathered at load. OK persists
 * the pending memory-manager changes, resets data-state depths, refills TVD data, redraws the
 * charts and refreshes any open fault list. Cancel calls MemoryManager.Cancel and redraws the same
 * graphs. Load must run before either slider is used, because it sets _lateralStep and
 * _throwStepIndex, which both slider conversions depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LatNavNet.Custom.Classes;
using C1.Win.C1Chart;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet
{
    internal partial class frmFaultDyna : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmFaultDyna));
        private readonly Guid _faultID;
        private readonly string _name;
        /// <summary>
        /// Throw scales in throw units per slider tick. The right-click menu moves _throwStepIndex
        /// along this array, and Load starts it at index 3 (0.25).
        /// </summary>
        private readonly double[] _throwSteps = {0.01, 0.05, 0.1, 0.25, 0.5, 1, 10, 100};
        private readonly List<VisualizerGraph> _curves = new List<VisualizerGraph>();

        private double _md;
        /// <summary>
        /// Holds the sign of the throw (-1, 0 or 1), while _throw holds its magnitude once a slider
        /// move has split them.
        /// </summary>
        private int _direction;
        private double _throw;

        /// <summary>
        /// Measured depth per MD slider tick, taken from the lateral's Step, or 1 when Step is
        /// null.
        /// </summary>
        private double _lateralStep;
        private int _throwStepIndex;

        public frmFaultDyna(Guid faultID, string name, double md, float direction, double @throw)
        {
            _faultID = faultID;
            _name = name;
            _md = md;
            _direction = Math.Sign(direction);
            _throw = @throw;

            InitializeComponent();
        }

        private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The graphs are redrawn after Cancel so the charts match the memory manager's state
            // after the cancel.
            modMain.MemoryManager.Cancel();
            VisualizerTrack.UpdateAllChartSegments(_curves);
            Close();
        }

        private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // If the lock fails, nothing is saved and the dialog stays open.
            if (!CanLockMemoryManager())
            {
                return;
            }

            if (modMain.FrmRptData != null)
            {
                modMain.FrmRptData.AllowFaultMenu = false;
            }

            Cursor = Cursors.WaitCursor;

            // First throws if no fault in the memory manager has this ID.
            Fault fault = modMain.MemoryManager.Faults.First(f => f.FaultID == _faultID);
            if (fault.Name != txtName.Text)
            {
                fault.Name = txtName.Text;
                // Only an Unchanged fault is marked Modified; any other state is left as it is.
                if (fault.ChangeState == ChangeState.Unchanged)
                {
                    fault.ChangeState = ChangeState.Modified;
                }
            }

            modMain.MemoryManager.Persist(this, true);
            modMain.FrmMainForm.SetSbText("Fault changes saved...", false, 1);

            var service = new DataStateService();
            var dataState = new clsDataState();
            // Sets the data-state depths from this fault's MD and the DipLastMD of a new
            // clsDataState.
            service.SetDepths(PublicDef.DataState, _md, dataState.DipLastMD);
            
            modMain.MemoryManager.FormTVD.FillTVDData(0d);

            Cursor = Cursors.Default;
            Close();
            modMain.FrmMainForm.Cursor = Cursors.Default;
            modMain.FrmMainForm.CallUpdateCharts(false);

            var faultListForm = Application.OpenForms.OfType<frmFaultEditMenu>().FirstOrDefault();
            faultListForm?.RefreshList();
        }

        private void frmFaultDyna_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        /// <summary>
        /// The cast truncates toward zero: md 1234.7 with step 0.5 gives 2469.4, which becomes
        /// slider value 2469.
        /// </summary>
        private int CalculateValueFromMD(double md)
        {
            return (int)(md / _lateralStep);
        }

        private double CalculateMDFromValue(int value)
        {
            return value * _lateralStep;
        }

        /// <summary>
        /// The sign is inverted for the slider. Direction 1, throw 10 at scale 0.25 gives (int)40 *
        /// -1 = -40, and CalculateThrowWithDirectionFromValue(-40) gives -40 * 0.25 * -1 = 10. A
        /// throw of 10.1 truncates to 40 ticks and returns as 10.0.
        /// </summary>
        private int CalculateValueFromDirectionAndThrow(int direction, double @throw)
        {
            return (int)(@throw * direction / _throwSteps[_throwStepIndex]) * -1;
        }

        private double CalculateThrowWithDirectionFromValue(int value)
        {
            return value * _throwSteps[_throwStepIndex] * -1;
        }

        private void frmFaultDyna_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            txtName.Text = _name;
            txtName.Focus();
            txtMD.Text = $@"{_md}";
            // The text box shows the signed throw, magnitude times direction.
            txtThrow.Text = $@"{(_throw * _direction):0.00}";
            try
            {
                sldMD.SmallChange = 1;
                sldMD.LargeChange = 1;
                sldMD.RightToLeft = RightToLeft.No;

                sldThrow.SmallChange = 1;
                sldThrow.LargeChange = 1;

                _lateralStep = modMain.MemoryManager.Lateral.Step ?? 1;

                _throwStepIndex = 3;
                
                SetSliders();

                // Collects every dynamic graph from all chart displays once; OK aside, these are
                // the only curves redrawn after edits and on Cancel.
                _curves.AddRange(modMain.FrmChartsDisplayList
                    .SelectMany(cd => cd.VReport.AllTracks
                        .SelectMany(t => t.VGraphs
                            .Where(vg => vg.Graph.IsDynamicGraph == true))));
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the sliders may then be left without their ranges
                // set.
                Logger.Error(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        protected override Point? DefaultLocation
        {
            get
            {
                // The dialog opens below the report-data form when it is visible, otherwise to the
                // right of the top chart display.
                if (modMain.FrmRptData?.Visible ?? false)
                {
                    return GetLocationBelow(modMain.FrmRptData);
                }
                return GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);
            }
        }

        private void mnuIncrease_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Pre-increment, then clamp: at the last index 7, the index becomes 8 and Min brings
            // it back to 7.
            _throwStepIndex = Math.Min(_throwSteps.Length - 1, ++_throwStepIndex);
            SetSlider();
        }

        private void mnuDecrease_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            _throwStepIndex = Math.Max(0, --_throwStepIndex);
            SetSlider();
        }

        private void SetSliders()
        {
            SetSlider();
            SetSliderMD();
        }

        private void SetSliderMD()
        {
            // The MD slider covers ±200 of depth around the current MD. With step 1 and MD 1000
            // the range is 1000 ticks 800..1200, and it is recentred after each release.
            double mdOffset = 200;
            sldMD.Minimum = CalculateValueFromMD(_md - mdOffset);
            sldMD.Maximum = CalculateValueFromMD(_md  + mdOffset);
            sldMD.SmallChange = 1;
            sldMD.LargeChange = 1;
            sldMD.Value = CalculateValueFromMD(_md);
            Refresh();
        }

        private void SetSlider()
        {
            // The throw slider covers ±100 ticks around the current throw, so its reach in throw
            // units depends on the scale: ±25 at 0.25, ±10000 at 100.
            int throwOffset = 100;

            sldThrow.Minimum = CalculateValueFromDirectionAndThrow(_direction, _throw) - throwOffset;
            sldThrow.Maximum = CalculateValueFromDirectionAndThrow(_direction, _throw) + throwOffset;
            sldThrow.SmallChange = 1;
            sldThrow.LargeChange = 1;
            sldThrow.Value = CalculateValueFromDirectionAndThrow(_direction, _throw);

            // The menu captions name the neighbouring scale. At either end of the array the index
            // is clamped and that menu item is disabled.
            int newThrowIncreaseIndex = Math.Min(_throwStepIndex + 1, _throwSteps.Length - 1);
            int newThrowDecreaseIndex = Math.Max(_throwStepIndex - 1, 0);
            double newThrowIncrease = _throwSteps[newThrowIncreaseIndex];
            double newThrowDecrease = _throwSteps[newThrowDecreaseIndex];

            mnuIncrease.Enabled = _throwStepIndex != _throwSteps.Length - 1;
            mnuDecrease.Enabled = _throwStepIndex != 0;
            mnuIncrease.Text = $"Increase Throw scale to {newThrowIncrease}";
            mnuDecrease.Text = $"Decrease Throw scale to {newThrowDecrease}";

            Refresh();
        }

        private void frmFaultDyna_Closing(System.Object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
        {
            int cancel = eventArgs.Cancel ? -1 : 0;

            // FaultComplete runs on every close, whether from OK, Cancel or otherwise.
            modMain.FrmRptData?.FaultComplete();

            Owner?.Activate();
            eventArgs.Cancel = cancel != 0;
        }

        private void sldThrow_MouseUp(System.Object eventSender, MouseEventArgs eventArgs)
        {
            switch (eventArgs.Button)
            {
                case MouseButtons.Left:
                    // Converts the slider value back to a signed throw: the sign goes to
                    // _direction and the magnitude to _throw. Value 0 gives direction 0.
                    var throwWD = CalculateThrowWithDirectionFromValue(sldThrow.Value);
                    txtThrow.Text = throwWD.ToString("0.00");
                    _direction = Math.Sign(throwWD);
                    _throw = Math.Abs(throwWD);
                    var fault = modMain.MemoryManager.Faults.First(f => f.FaultID == _faultID);
                    if (fault.ChangeState == ChangeState.Unchanged)
                    {
                        fault.ChangeState = ChangeState.Modified;
                    }
                    // All three values are written so the fault matches the dialog even though
                    // only the throw moved.
                    fault.MeasureDepth = _md;
                    fault.ThrowValue = (float) _throw;
                    fault.Direction = (float) _direction;
                    CalcEngine.CalculateFaultEdit(false);
                    
                    VisualizerTrack.UpdateAllChartSegments(_curves);

                    // Recentres the slider range on the new throw.
                    SetSlider();
                    
                    break;

                case MouseButtons.Right:
                    // A right click shows the scale menu at the cursor, since MainMenu1 is hidden.
                    Ctx_NoSeeum.Show(this, PointToClient(Control.MousePosition).X, PointToClient(Control.MousePosition).Y);
                    break;
            }
        }

        private void sldMD_MouseUp(object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            if (eventArgs.Button != MouseButtons.Left)
            {
                return;
            }

            _md = CalculateMDFromValue(sldMD.Value);
            txtMD.Text = _md.ToString(CultureInfo.InvariantCulture);

            // An MD of 0 or less is shown in the text box but not written to the fault. The slider
            // is recentred either way.
            if (_md > 0)
            {
                var fault = modMain.MemoryManager.Faults.First(f => f.FaultID == _faultID);
                if (fault.ChangeState == ChangeState.Unchanged)
                {
                    fault.ChangeState = ChangeState.Modified;
                }

                fault.MeasureDepth = _md;
                fault.ThrowValue = (float) _throw;
                fault.Direction = (float) _direction;
                CalcEngine.CalculateFaultEdit(false);

                VisualizerTrack.UpdateAllChartSegments(_curves);
            }

            SetSliderMD();
        }

        private void Ctx_NoSeeum_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Adding a ToolStripItem to another collection moves it out of its owner, so the items
            // are copied to a list first; adding them while enumerating NoSeeum.DropDownItems
            // would change that collection mid-loop.
            var noSeeumsItem = new List<ToolStripItem>();

            Ctx_NoSeeum.Items.Clear();
            foreach (ToolStripItem dropDownItem in NoSeeum.DropDownItems)
            {
                noSeeumsItem.Add(dropDownItem);
            }

            foreach (ToolStripItem item in noSeeumsItem)
            {
                Ctx_NoSeeum.Items.Add(item);
            }
            e.Cancel = false;

        }

        private void Ctx_NoSeeum_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Moves the items back to the hidden NoSeeum menu, so the next Opening finds them
            // there again.
            var noSeeumsItem = new List<ToolStripItem>();
            foreach (ToolStripItem ctxMenuItem in Ctx_NoSeeum.Items)
            {
                noSeeumsItem.Add(ctxMenuItem);
            }

            foreach (ToolStripItem item in noSeeumsItem)
            {
                NoSeeum.DropDownItems.Add(item);
            }
        }
    }
}
