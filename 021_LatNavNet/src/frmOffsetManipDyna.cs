/*
 * Lets the user shift one offset's depth or its gamma (correlation) curve, by slider or typed
 * value, and keeps running totals of those shifts per offset in two dictionaries keyed by offset
 * ID. Each shift goes through OffsetManip, and the affected chart graphs are then redrawn. Load
 * waits for any pending persist, gathers the graphs to redraw, records the primary offset ID and
 * calls Reset before any other handler uses the totals. Apply persists the work and zeroes the
 * totals. Cancel discards the work through the MemoryManager, moves each chart's shared axis back
 * by the primary's depth total, and closes the form.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LatNavNet.Custom.Classes;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Infrastructure.Double;
using System.Drawing;
using System.ComponentModel;

// ReSharper disable once CheckNamespace
namespace LatNavNet
{
    /// <summary>
    /// Floating tool window; its state lives in the two delta dictionaries, the two graph lists,
    /// and the offset ID currently selected in cboOffsets.
    /// </summary>
    internal class frmOffsetManipDyna : FormBase
    {
        /// <summary>
        /// Gamma shift added to each offset since the last Reset. Reset clears this before adding
        /// the primary key, because IDictionary.Add throws on a duplicate key.
        /// </summary>
        private readonly IDictionary<Guid, double> _transGdelta = new ConcurrentDictionary<Guid, double>();
        /// <summary>
        /// Depth shift added to each offset since the last Reset. cmdCancel_Click and OffsetChanged
        /// index this by the primary ID, so that entry must exist; Reset guarantees it.
        /// </summary>
        private readonly IDictionary<Guid, double> _transDdelta = new ConcurrentDictionary<Guid, double>();

        /// <summary>
        /// Dynamic graphs from every track of every open chart. They are redrawn after a whole-log
        /// depth shift of the primary offset, and on cancel.
        /// </summary>
        private readonly List<VisualizerGraph> _listVc = new List<VisualizerGraph>();
        /// <summary>
        /// Offset graphs from the first track named "Gamma Track" across all charts, or an empty
        /// list if there is no such track.
        /// </summary>
        private readonly List<VisualizerGraph> _listVcOffsetLogs = new List<VisualizerGraph>();
        public RadioButton[] optCorse = new RadioButton[4];
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(frmOffsetManipDyna));
        private static readonly DRANEREL.Infrastructure.Double.DoubleUtility DoubleUtility = new DRANEREL.Infrastructure.Double.DoubleUtility();
        #region Constructors

        /// <summary>
        /// Offset being edited. Guid.Empty means Load preselects the primary;
        /// cboOffsets_SelectedIndexChanged then replaces the value with the chosen item's ID.
        /// </summary>
        private Guid _offID;

        private const string Tglabel = "Translate Gamma Value: ";
        private const string Tdlabel = "Translate Depth Value: ";

        /// <summary>
        /// A null offsetId becomes Guid.Empty, which Load reads as "start on the primary offset".
        /// </summary>
        public frmOffsetManipDyna(Guid? offsetId = default(Guid?))
        {
            _offID = offsetId ?? Guid.Empty;
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Checked means shift the entire log, so the start-depth box is cleared and greyed out.
        /// Unchecked enables the box and fills it from FrmOffHist.MDorgPick when that value is
        /// nonzero. Load sets Checked, so this handler also runs during Load.
        /// </summary>
        private void cbTransDepth_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            if (cbTransDepth.CheckState == CheckState.Checked)
            {
                txtTransDepthStart.Text = "";
                txtTransDepthStart.Enabled = false;
                txtTransDepthStart.BackColor = SystemColors.GrayText;
                lblTransDepthMD.Visible = false;
            }
            else if (cbTransDepth.CheckState == CheckState.Unchecked)
            {
                txtTransDepthStart.Enabled = true;
                txtTransDepthStart.BackColor = Color.White;
                txtTransDepthStart.Focus();
                lblTransDepthMD.Visible = true;


                // A missing FrmOffHist counts as 0, so the box is left as the user typed it.
                if (!DoubleUtility.IsZero(modMain.FrmOffHist?.MDorgPick ?? 0))
                {
                    txtTransDepthStart.Text = modMain.FrmOffHist?.MDorgPick.ToString((IFormatProvider)CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the MemoryManager lock is obtained. It fills TVD data, persists
        /// without updating the base, saves axis values and refreshes the charts, then zeroes the
        /// totals so a later Cancel does not shift the axis for work that was already applied. The
        /// cursor is restored in finally even if a step throws.
        /// </summary>
        private void cmdApply_Click(object eventSender, EventArgs eventArgs)
        {
            if (!CanLockMemoryManager()) return;
            try
            {
                Cursor = Cursors.WaitCursor;
                modMain.MemoryManager.FormTVD.FillTVDData(0);
                modMain.MemoryManager.Persist(this, false); //False do not update Base
                SaveAxisChanges();
                modMain.FrmMainForm.CallUpdateCharts(true); //PDM-7793

                Reset();

                var dataStateService = new DataStateService();
                dataStateService.SetAllDepths(PublicDef.DataState);
                dataStateService.SetOffsetNeedsSave(PublicDef.DataState, true);
                cmdCancel.Text = @"&Close";
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Stores each chart report's current axis values so the persisted shifts keep their view.
        /// </summary>
        private void SaveAxisChanges()
        {
            foreach (var vReport in modMain.FrmChartsDisplayList.Select(f => f.VReport))
            {
                vReport.SaveCurrentAxisValues();
            }
        }

        /// <summary>
        /// Empties both running totals and seeds the primary with 0 for both gamma and depth, then
        /// redraws both labels. It needs _primaryOffsetID, so it must run after Load has set that
        /// ID.
        /// </summary>
        private void Reset()
        {
            _transDdelta.Clear();
            _transGdelta.Clear();
            //Always have one set of values for the primary offset
            _transDdelta.Add(_primaryOffsetID, 0);
            _transGdelta.Add(_primaryOffsetID, 0);
            UpdateTransGammaSlider();
            UpdateTransDepthSlider();
        }

        /// <summary>
        /// After a Yes, drops the pending changes through the MemoryManager and redraws each
        /// report's segments. Pending window messages are processed before the totals are zeroed.
        /// </summary>
        private void cmdUndoAll_Click(object eventSender, EventArgs eventArgs)
        {
            if (MessageBox.Show("This will reset the offset to its original state.\nDo you wish to continue?", @"Reset Offset", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                modMain.MemoryManager.Cancel();
                foreach (var vReport in modMain.FrmChartsDisplayList.Select(f => f.VReport))
                {
                    vReport.UpdateChartSegments();
                }
                Application.DoEvents();
                Reset();
            }
        }

        /// <summary>
        /// Rebuilds both graph lists from the charts open at the moment of the call. Charts opened
        /// later are not included until this runs again.
        /// </summary>
        private void GetVisualizerCurves()
        {
            _listVc.Clear();
            _listVc.AddRange(modMain.FrmChartsDisplayList.SelectMany(cd => cd.VReport.AllTracks)
                .SelectMany(t => t.VGraphs.Where(vg => vg.Graph.IsDynamicGraph)));
            _listVcOffsetLogs.Clear();
            _listVcOffsetLogs.AddRange(modMain.FrmChartsDisplayList.SelectMany(cd => cd.VReport.AllTracks)
                .FirstOrDefault(t => t.TrackName == "Gamma Track")?.VGraphs?.Where(c => c.IsOffset).ToList() ??
                                       new List<VisualizerGraph>());
        }

        private Guid _primaryOffsetID;
        /// <summary>
        /// WaitForPersist runs first so the offsets read afterward reflect any persist still in
        /// progress. Setting SelectedValue picks the starting offset and, through the combo's
        /// handler, sets _offID.
        /// </summary>
        private void frmOffsetManipDyna_Load(object eventSender, EventArgs eventArgs)
        {
            modMain.MemoryManager.WaitForPersist();
            GetVisualizerCurves();
            _primaryOffsetID = modMain.MemoryManager.OffsetsManager.Primary.OffsetID;
            var selectedOffsetId = _offID == Guid.Empty ? _primaryOffsetID : _offID;
            Reset();

            var offsetGuids = modMain.MemoryManager.OffsetsManager.GetAll().Select(od => od.OffsetID);
            // Builds one combo item per offset and adds " - Primary" to the primary offset's name.
            var offsetItems = (from od in modMain.MemoryManager.OffsetsManager.GetAll()
                               where offsetGuids.Contains(od.OffsetID)
                               select new OffsetItem
                               {
                                   OffsetID = od.OffsetID,
                                   Name = od.IsPrimary ? $"{od.Offset.Name} - Primary" : od.Offset.Name
                               }).ToList();

            cboOffsets.ValueMember = "OffsetID";
            cboOffsets.DisplayMember = "Name";
            cboOffsets.DataSource = offsetItems;
            cboOffsets.SelectedValue = selectedOffsetId;
            cmdApply.TabIndex = 2;
            cmdApply.Enabled = false;
            lblTransGamma.Text = Tglabel;
            // Setting Checked runs cbTransDepth_CheckStateChanged, which disables the start-depth
            // box.
            cbTransDepth.CheckState = CheckState.Checked;
            txtTransDepthStart.Enabled = false;
            lblTransDepthValue.Text = Tdlabel;
            // These calls replace the slider ranges set in InitializeComponent with -250..250
            // centered on 0.
            SetSliderTransDepth();
            SetSliderTransGamma();
            //Default to right side tab
            tabMethods.SelectedIndex = 1;
        }

        /// <summary>
        /// DefaultLocation is a window location, and should always be set. It is used if a window opens and the FormsDefaultProjectRecord
        /// is not set (meaning no Defaults have been saved instance.)
        /// </summary>

        protected override Point? DefaultLocation
        {
            get
            {
                return GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);
            }
        }

        /// <summary>
        /// Shows the variance from DbTools for the current offset and lateral to one decimal, then
        /// the running depth total to two decimals. For example, 12.34 and -3.5 give "Translate
        /// Depth Value: 12.3 (-3.50)". An offset with no entry shows 0.
        /// </summary>
        private void UpdateTransDepthSlider()
        {
            var dblNmb = DbTools.GetVariance(_offID, PublicDef.gLateralNumber);
            var dblPrevNmb = _transDdelta.ContainsKey(_offID) ? _transDdelta[_offID] : 0;
            lblTransDepthValue.Text = $"{Tdlabel}{dblNmb:0.0} ({dblPrevNmb:0.00})";
        }

        /// <summary>
        /// Shows only the running gamma total. For example, 2 becomes "Translate Gamma Value:
        /// (2.00)".
        /// </summary>
        private void UpdateTransGammaSlider()
        {
            var dblPrevNmb = _transGdelta.ContainsKey(_offID) ? _transGdelta[_offID] : 0;
            lblTransGamma.Text = $"{Tglabel} ({dblPrevNmb:0.00})";
        }

        private double GetTransGammaValue()
        {
            return sldTransGamma.Value;
        }

        /// <summary>
        /// Divides the slider position by the Tag of the checked coarseness radio button, parsed
        /// with the invariant culture. Tags are V. Coarse 0.5, Coarse 1, Fine 4 and V. Fine 10. A
        /// slider position of 20 gives 40, 20, 5 or 2 respectively. First() throws if no radio
        /// button is checked; Coarse starts checked.
        /// </summary>
        private double GetTransDepthValue()
        {
            //Get the depth frequency adjustment
            var dfa = Convert.ToDouble((from rb in fTDsetting.Controls.OfType<RadioButton>() where rb.Checked select rb).First().Tag, CultureInfo.InvariantCulture);
            var dblNmb = sldTransDepth.Value / dfa;

            return dblNmb;
        }

        private void ApplyTransDepthValue()
        {
            var sngDelta = GetTransDepthValue();
            ApplyTransDepthValue(sngDelta);
        }
        /// <summary>
        /// Applies the depth shift to the offset selected in cboOffsets.
        /// </summary>
        /// <param name="sngDelta"></param>
        private void ApplyTransDepthValue(double sngDelta)
        {
            try
            {
                if (!_transDdelta.ContainsKey(_offID))
                {
                    _transDdelta.Add(_offID, 0);
                }
                // For example, a previous total of 5 plus a delta of 2.5 stores 7.5.
                _transDdelta[_offID] = _transDdelta[_offID] + sngDelta;
                var primaryOffset = modMain.MemoryManager.OffsetsManager[_offID].IsPrimary;
                sldTransDepth.Value = 0;
                UpdateTransDepthSlider();
                double dblUdoc;
                //and change the start depth of base logs
                if (cbTransDepth.CheckState == CheckState.Unchecked && double.TryParse(txtTransDepthStart.Text, NumberStyles.Number, CultureInfo.CurrentCulture.NumberFormat, out dblUdoc))
                {
                    OffsetManip.TranslateDepth(sngDelta, _offID, dblUdoc);
                }
                else
                {
                    OffsetManip.TranslateDepthAll(sngDelta, _offID, primaryOffset);
                }
                if (primaryOffset && cbTransDepth.Checked)
                {
                    VisualizerTrack.UpdateAllChartSegments(_listVc);
                    foreach (var cd in modMain.FrmChartsDisplayList.Select(cd => cd.VReport))
                    {
                        //Move the Depth Log if axis is being translated
                        cd.TranslateSharedAxis(sngDelta);
                    }
                }
                else
                {
                    VisualizerTrack.UpdateAllChartSegments(_listVcOffsetLogs);
                }
                cmdApply.Enabled = true;
                UpdateTransDepthSlider();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Data changes only on left-button release. Scroll only relabels, so a drag is applied
        /// once, as a single relative step.
        /// </summary>
        private void sldTransDepth_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ApplyTransDepthValue();
        }

        private void sldTransDepth_Scroll(object eventSender, EventArgs eventArgs)
        {
            UpdateTransDepthSlider();
        }

        private void ApplyTransGammaValue()
        {
            var sngVal = GetTransGammaValue();
            ApplyTransGammaValue(sngVal);
        }
        /// <summary>
        /// Same accumulate, reset and shift pattern as the depth version. A gamma shift always
        /// redraws only the offset logs, never the shared axis.
        /// </summary>
        private void ApplyTransGammaValue(double delta)
        {
            try
            {
                if (!_transGdelta.ContainsKey(_offID))
                {
                    _transGdelta.Add(_offID, 0);
                }
                _transGdelta[_offID] = _transGdelta[_offID] + delta;
                sldTransGamma.Value = 0;
                UpdateTransGammaSlider();
                OffsetManip.TranslateGammaAll(delta, _offID);
                //when the gamma is shifted apply the offsets to the segments immediately
                VisualizerTrack.UpdateAllChartSegments(_listVcOffsetLogs);
                cmdApply.Enabled = true;
                UpdateTransGammaSlider();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message);
            }
        }
        private void sldTransGamma_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ApplyTransGammaValue();
        }

        private void sldTransGamma_Scroll(object eventSender, EventArgs eventArgs)
        {
            UpdateTransGammaSlider();
        }

        /// <summary>
        /// Switching tabs while partial translation is chosen refreshes the start MD from
        /// FrmOffHist when that value is nonzero.
        /// </summary>
        private void tabMethods_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            if (cbTransDepth.CheckState != CheckState.Unchecked) return;
            if (!DoubleUtility.IsZero(modMain.FrmOffHist?.MDorgPick ?? 0))
            {
                txtTransDepthStart.Text = modMain.FrmOffHist?.MDorgPick.ToString((IFormatProvider)CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// With a range of ±250 and the slider reset to 0 after each apply, each drag is a relative
        /// nudge. Under V. Fine (10), one drag moves at most 25.
        /// </summary>
        private void SetSliderTransDepth()
        {
            //Set ranges
            sldTransDepth.Minimum = -250;
            sldTransDepth.Maximum = 250;
            //Set Increments
            sldTransDepth.SmallChange = 1;
            sldTransDepth.LargeChange = 1;
            sldTransDepth.Value = 0;

            UpdateTransDepthSlider();
        }

        private void SetSliderTransGamma()
        {
            //Set ranges
            sldTransGamma.Minimum = -250;
            sldTransGamma.Maximum = 250;
            //Set Increments
            sldTransGamma.SmallChange = 1;
            sldTransGamma.LargeChange = 1;
            sldTransGamma.Value = 0;

            UpdateTransGammaSlider();
        }

        /// <summary>
        /// Refreshes both labels. When charts exist and the newly selected offset is the primary,
        /// it moves every shared axis by the negative of the primary's running depth total.
        /// </summary>
        private void OffsetChanged()
        {
            UpdateTransGammaSlider();
            UpdateTransDepthSlider();
            if (modMain.FrmChartsDisplayList.Any() && modMain.MemoryManager.OffsetsManager[_offID].IsPrimary)
            {
                foreach (var vReport in modMain.FrmChartsDisplayList.Select(cd => cd.VReport))
                {
                    vReport.TranslateSharedAxis(-_transDdelta[_primaryOffsetID]);
                }
            }
        }

        /// <summary>
        /// Undoes the on-screen axis movement: after depth shifts of +3 and +2, each shared axis
        /// moves by -5. Then it redraws both graph sets and closes.
        /// </summary>
        private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
        {
            modMain.MemoryManager.Cancel();
            foreach (var vReport in modMain.FrmChartsDisplayList.Select(cd => cd.VReport))
            {
                vReport.TranslateSharedAxis(-_transDdelta[_primaryOffsetID]);
            }
            VisualizerTrack.UpdateAllChartSegments(_listVc);
            VisualizerTrack.UpdateAllChartSegments(_listVcOffsetLogs);
            Close();
        }

        /// <summary>
        /// Takes the ID from the item at SelectedIndex. Apply is disabled because nothing has been
        /// shifted for this offset yet.
        /// </summary>
        private void cboOffsets_SelectedIndexChanged(object sender, EventArgs e)
        {
            var offsetItem = (OffsetItem)cboOffsets.Items[cboOffsets.SelectedIndex];
            _offID = offsetItem.OffsetID;
            OffsetChanged();
            cmdApply.Enabled = false;
        }

        /// <summary>
        /// Accepts only an integer after trimming. The value is first added to the slider position,
        /// and the TrackBar throws if that leaves -250..250 (typing 300 from 0 does). The error is
        /// caught and shown before any shift happens. ApplyTransGammaValue then snaps the slider
        /// back to 0.
        /// </summary>
        private void btnApplyTextValue_Click(object sender, EventArgs e)
        {
            int gammaValue;
            if (!int.TryParse(txtGammaValue.Text.Trim(), out gammaValue))
            {
                MessageBox.Show(@"Please use only numerical values for gamma value.");
                txtGammaValue.SelectAll();
                txtGammaValue.Focus();
                return;
            }
            try
            {
                sldTransGamma.Value += gammaValue;
                ApplyTransGammaValue(gammaValue);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The text is parsed as an integer without trimming and applied directly. It is not
        /// divided by the coarseness divisor, so 5 shifts by 5 whatever radio button is checked.
        /// </summary>
        private void btnApplyDepth_Click(object sender, EventArgs e)
        {
            int depthValue;
            if (!int.TryParse(txtDepthValue.Text, out depthValue))
            {
                MessageBox.Show(@"Please use only numerical values for depth value.");
                txtDepthValue.SelectAll();
                txtDepthValue.Focus();
                return;
            }
            try
            {
                ApplyTransDepthValue(depthValue);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message);
            }
        }

        #endregion Methods
        public System.Windows.Forms.Button cmdUndoAll;
        public System.Windows.Forms.GroupBox FScale; 
        private System.Windows.Forms.TabPage _SSTab1_TabPage2;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.Button cmdApply;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.ComboBox cboOffsets;
        private System.Windows.Forms.Label lblOffsets;
        private System.Windows.Forms.TabControl tabMethods;
        private System.Windows.Forms.TabPage tpTranslateCorrelationCurve;
        private System.Windows.Forms.TabPage tpTranslateDepth;
        private System.Windows.Forms.Button btnApplyTextValue;
        private System.Windows.Forms.TextBox txtGammaValue;
        public System.Windows.Forms.TrackBar sldTransGamma;
        public System.Windows.Forms.Label lblTransGamma;
        private System.Windows.Forms.Button btnApplyDepth;
        private System.Windows.Forms.TextBox txtDepthValue;
        public System.Windows.Forms.TextBox txtTransDepthStart;
        public System.Windows.Forms.CheckBox cbTransDepth;
        /// <summary>
        /// Holds the four coarseness radio buttons whose Tag supplies the divisor used by
        /// GetTransDepthValue.
        /// </summary>
        public System.Windows.Forms.GroupBox fTDsetting;
        private System.Windows.Forms.RadioButton _optCorse_3;
        private System.Windows.Forms.RadioButton _optCorse_2;
        private System.Windows.Forms.RadioButton _optCorse_0;
        private System.Windows.Forms.RadioButton _optCorse_1;
        public System.Windows.Forms.Label lblTransDepthValue;
        public System.Windows.Forms.Label lblTransDepthMD;
        public System.Windows.Forms.TrackBar sldTransDepth;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        /// <summary>
        /// When disposing, disposes the designer container, which owns ToolTip1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. The Undo All button is created hidden and disabled.
        /// The CheckedChanged event of cbTransDepth is wired to cbTransDepth_CheckStateChanged. The
        /// slider maximums set here are overridden by SetSliderTransDepth and SetSliderTransGamma
        /// in Load.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            cmdUndoAll = new System.Windows.Forms.Button();
            _SSTab1_TabPage2 = new System.Windows.Forms.TabPage();
            FScale = new System.Windows.Forms.GroupBox();
            cmdCancel = new System.Windows.Forms.Button();
            cmdApply = new System.Windows.Forms.Button();
            cboOffsets = new System.Windows.Forms.ComboBox();
            lblOffsets = new System.Windows.Forms.Label();
            tabMethods = new System.Windows.Forms.TabControl();
            tpTranslateCorrelationCurve = new System.Windows.Forms.TabPage();
            btnApplyTextValue = new System.Windows.Forms.Button();
            txtGammaValue = new System.Windows.Forms.TextBox();
            sldTransGamma = new System.Windows.Forms.TrackBar();
            lblTransGamma = new System.Windows.Forms.Label();
            tpTranslateDepth = new System.Windows.Forms.TabPage();
            btnApplyDepth = new System.Windows.Forms.Button();
            txtDepthValue = new System.Windows.Forms.TextBox();
            txtTransDepthStart = new System.Windows.Forms.TextBox();
            cbTransDepth = new System.Windows.Forms.CheckBox();
            fTDsetting = new System.Windows.Forms.GroupBox();
            _optCorse_3 = new System.Windows.Forms.RadioButton();
            _optCorse_2 = new System.Windows.Forms.RadioButton();
            _optCorse_0 = new System.Windows.Forms.RadioButton();
            _optCorse_1 = new System.Windows.Forms.RadioButton();
            lblTransDepthValue = new System.Windows.Forms.Label();
            lblTransDepthMD = new System.Windows.Forms.Label();
            sldTransDepth = new System.Windows.Forms.TrackBar();
            panel1 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            _SSTab1_TabPage2.SuspendLayout();
            tabMethods.SuspendLayout();
            tpTranslateCorrelationCurve.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)sldTransGamma).BeginInit();
            tpTranslateDepth.SuspendLayout();
            fTDsetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)sldTransDepth).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // cmdUndoAll
            // 
            cmdUndoAll.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            cmdUndoAll.BackColor = System.Drawing.SystemColors.Control;
            cmdUndoAll.Cursor = System.Windows.Forms.Cursors.Default;
            cmdUndoAll.Enabled = false;
            cmdUndoAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            cmdUndoAll.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdUndoAll.Location = new System.Drawing.Point(172, 3);
            cmdUndoAll.Name = "cmdUndoAll";
            cmdUndoAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdUndoAll.Size = new System.Drawing.Size(75, 23);
            cmdUndoAll.TabIndex = 0;
            cmdUndoAll.Text = "&Undo All";
            cmdUndoAll.UseVisualStyleBackColor = false;
            cmdUndoAll.Visible = false;
            cmdUndoAll.Click += cmdUndoAll_Click;
            // 
            // _SSTab1_TabPage2
            // 
            _SSTab1_TabPage2.BackColor = System.Drawing.Color.Gray;
            _SSTab1_TabPage2.Controls.Add(FScale);
            _SSTab1_TabPage2.Location = new System.Drawing.Point(4, 22);
            _SSTab1_TabPage2.Name = "_SSTab1_TabPage2";
            _SSTab1_TabPage2.Size = new System.Drawing.Size(370, 127);
            _SSTab1_TabPage2.TabIndex = 2;
            _SSTab1_TabPage2.Text = "Tab 2";
            // 
            // FScale
            // 
            FScale.BackColor = System.Drawing.Color.Gray;
            FScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            FScale.ForeColor = System.Drawing.SystemColors.ControlLight;
            FScale.Location = new System.Drawing.Point(4, 4);
            FScale.Name = "FScale";
            FScale.RightToLeft = System.Windows.Forms.RightToLeft.No;
            FScale.Size = new System.Drawing.Size(353, 117);
            FScale.TabIndex = 16;
            FScale.TabStop = false;
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdCancel.Location = new System.Drawing.Point(334, 3);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdCancel.Size = new System.Drawing.Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "&Cancel";
            cmdCancel.UseVisualStyleBackColor = false;
            cmdCancel.Click += cmdCancel_Click;
            // 
            // cmdApply
            // 
            cmdApply.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            cmdApply.BackColor = System.Drawing.SystemColors.Control;
            cmdApply.Cursor = System.Windows.Forms.Cursors.Default;
            cmdApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            cmdApply.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdApply.Location = new System.Drawing.Point(253, 3);
            cmdApply.Name = "cmdApply";
            cmdApply.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdApply.Size = new System.Drawing.Size(75, 23);
            cmdApply.TabIndex = 1;
            cmdApply.Text = "&Apply";
            cmdApply.UseVisualStyleBackColor = false;
            cmdApply.Click += cmdApply_Click;
            // 
            // cboOffsets
            // 
            cboOffsets.DisplayMember = "Name";
            cboOffsets.FormattingEnabled = true;
            cboOffsets.Location = new System.Drawing.Point(15, 32);
            cboOffsets.Name = "cboOffsets";
            cboOffsets.Size = new System.Drawing.Size(382, 21);
            cboOffsets.TabIndex = 0;
            cboOffsets.ValueMember = "OffsetID";
            cboOffsets.SelectedIndexChanged += cboOffsets_SelectedIndexChanged;
            // 
            // lblOffsets
            // 
            lblOffsets.AutoSize = true;
            lblOffsets.BackColor = System.Drawing.Color.Transparent;
            lblOffsets.ForeColor = System.Drawing.SystemColors.ControlLight;
            lblOffsets.Location = new System.Drawing.Point(12, 10);
            lblOffsets.Name = "lblOffsets";
            lblOffsets.Size = new System.Drawing.Size(83, 13);
            lblOffsets.TabIndex = 26;
            lblOffsets.Text = "Select an Offset";
            // 
            // tabMethods
            // 
            tabMethods.Controls.Add(tpTranslateCorrelationCurve);
            tabMethods.Controls.Add(tpTranslateDepth);
            tabMethods.Location = new System.Drawing.Point(15, 59);
            tabMethods.Name = "tabMethods";
            tabMethods.SelectedIndex = 0;
            tabMethods.Size = new System.Drawing.Size(382, 165);
            tabMethods.TabIndex = 0;
            tabMethods.SelectedIndexChanged += tabMethods_SelectedIndexChanged;
            // 
            // tpTranslateCorrelationCurve
            // 
            tpTranslateCorrelationCurve.BackColor = System.Drawing.Color.Gray;
            tpTranslateCorrelationCurve.Controls.Add(btnApplyTextValue);
            tpTranslateCorrelationCurve.Controls.Add(txtGammaValue);
            tpTranslateCorrelationCurve.Controls.Add(sldTransGamma);
            tpTranslateCorrelationCurve.Controls.Add(lblTransGamma);
            tpTranslateCorrelationCurve.ForeColor = System.Drawing.SystemColors.ControlLight;
            tpTranslateCorrelationCurve.Location = new System.Drawing.Point(4, 22);
            tpTranslateCorrelationCurve.Name = "tpTranslateCorrelationCurve";
            tpTranslateCorrelationCurve.Padding = new System.Windows.Forms.Padding(3);
            tpTranslateCorrelationCurve.Size = new System.Drawing.Size(374, 139);
            tpTranslateCorrelationCurve.TabIndex = 0;
            tpTranslateCorrelationCurve.Text = "Translate Correlation Curve ";
            // 
            // btnApplyTextValue
            // 
            btnApplyTextValue.BackColor = System.Drawing.SystemColors.Control;
            btnApplyTextValue.ForeColor = System.Drawing.SystemColors.ControlText;
            btnApplyTextValue.Location = new System.Drawing.Point(76, 35);
            btnApplyTextValue.Name = "btnApplyTextValue";
            btnApplyTextValue.Size = new System.Drawing.Size(75, 23);
            btnApplyTextValue.TabIndex = 1;
            btnApplyTextValue.Text = "Apply";
            btnApplyTextValue.UseVisualStyleBackColor = false;
            btnApplyTextValue.Click += btnApplyTextValue_Click;
            // 
            // txtGammaValue
            // 
            txtGammaValue.Location = new System.Drawing.Point(21, 38);
            txtGammaValue.MaxLength = 6;
            txtGammaValue.Name = "txtGammaValue";
            txtGammaValue.Size = new System.Drawing.Size(49, 20);
            txtGammaValue.TabIndex = 0;
            // 
            // sldTransGamma
            // 
            sldTransGamma.Location = new System.Drawing.Point(9, 64);
            sldTransGamma.Maximum = 1000;
            sldTransGamma.Name = "sldTransGamma";
            sldTransGamma.Size = new System.Drawing.Size(359, 45);
            sldTransGamma.TabIndex = 2;
            sldTransGamma.TickStyle = System.Windows.Forms.TickStyle.None;
            sldTransGamma.Scroll += sldTransGamma_Scroll;
            sldTransGamma.MouseUp += sldTransGamma_MouseUp;
            // 
            // lblTransGamma
            // 
            lblTransGamma.AutoSize = true;
            lblTransGamma.BackColor = System.Drawing.Color.Transparent;
            lblTransGamma.Cursor = System.Windows.Forms.Cursors.Default;
            lblTransGamma.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            lblTransGamma.ForeColor = System.Drawing.SystemColors.ControlLight;
            lblTransGamma.Location = new System.Drawing.Point(6, 12);
            lblTransGamma.Name = "lblTransGamma";
            lblTransGamma.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblTransGamma.Size = new System.Drawing.Size(126, 13);
            lblTransGamma.TabIndex = 9;
            lblTransGamma.Text = Tglabel;
            // 
            // tpTranslateDepth
            // 
            tpTranslateDepth.BackColor = System.Drawing.Color.Gray;
            tpTranslateDepth.Controls.Add(btnApplyDepth);
            tpTranslateDepth.Controls.Add(txtDepthValue);
            tpTranslateDepth.Controls.Add(txtTransDepthStart);
            tpTranslateDepth.Controls.Add(cbTransDepth);
            tpTranslateDepth.Controls.Add(fTDsetting);
            tpTranslateDepth.Controls.Add(lblTransDepthValue);
            tpTranslateDepth.Controls.Add(lblTransDepthMD);
            tpTranslateDepth.Controls.Add(sldTransDepth);
            tpTranslateDepth.ForeColor = System.Drawing.SystemColors.ControlLight;
            tpTranslateDepth.Location = new System.Drawing.Point(4, 22);
            tpTranslateDepth.Name = "tpTranslateDepth";
            tpTranslateDepth.Padding = new System.Windows.Forms.Padding(3);
            tpTranslateDepth.Size = new System.Drawing.Size(374, 139);
            tpTranslateDepth.TabIndex = 1;
            tpTranslateDepth.Text = "Translate Depth";
            // 
            // btnApplyDepth
            // 
            btnApplyDepth.BackColor = System.Drawing.SystemColors.Control;
            btnApplyDepth.ForeColor = System.Drawing.SystemColors.ControlText;
            btnApplyDepth.Location = new System.Drawing.Point(76, 35);
            btnApplyDepth.Name = "btnApplyDepth";
            btnApplyDepth.Size = new System.Drawing.Size(75, 23);
            btnApplyDepth.TabIndex = 1;
            btnApplyDepth.Text = "Apply";
            btnApplyDepth.UseVisualStyleBackColor = false;
            btnApplyDepth.Click += btnApplyDepth_Click;
            // 
            // txtDepthValue
            // 
            txtDepthValue.Location = new System.Drawing.Point(21, 38);
            txtDepthValue.Name = "txtDepthValue";
            txtDepthValue.Size = new System.Drawing.Size(49, 20);
            txtDepthValue.TabIndex = 0;
            // 
            // txtTransDepthStart
            // 
            txtTransDepthStart.AcceptsReturn = true;
            txtTransDepthStart.BackColor = System.Drawing.SystemColors.Window;
            txtTransDepthStart.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtTransDepthStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            txtTransDepthStart.ForeColor = System.Drawing.SystemColors.WindowText;
            txtTransDepthStart.Location = new System.Drawing.Point(178, 100);
            txtTransDepthStart.MaxLength = 0;
            txtTransDepthStart.Name = "txtTransDepthStart";
            txtTransDepthStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtTransDepthStart.Size = new System.Drawing.Size(81, 20);
            txtTransDepthStart.TabIndex = 5;
            // 
            // cbTransDepth
            // 
            cbTransDepth.BackColor = System.Drawing.Color.Transparent;
            cbTransDepth.Cursor = System.Windows.Forms.Cursors.Default;
            cbTransDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            cbTransDepth.ForeColor = System.Drawing.SystemColors.ControlLight;
            cbTransDepth.Location = new System.Drawing.Point(17, 94);
            cbTransDepth.Name = "cbTransDepth";
            cbTransDepth.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cbTransDepth.Size = new System.Drawing.Size(174, 33);
            cbTransDepth.TabIndex = 4;
            cbTransDepth.Text = "Translate &entire offset log";
            cbTransDepth.UseVisualStyleBackColor = false;
            cbTransDepth.CheckedChanged += cbTransDepth_CheckStateChanged;
            // 
            // fTDsetting
            // 
            fTDsetting.BackColor = System.Drawing.Color.Transparent;
            fTDsetting.Controls.Add(_optCorse_3);
            fTDsetting.Controls.Add(_optCorse_2);
            fTDsetting.Controls.Add(_optCorse_0);
            fTDsetting.Controls.Add(_optCorse_1);
            fTDsetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            fTDsetting.ForeColor = System.Drawing.SystemColors.ControlLight;
            fTDsetting.Location = new System.Drawing.Point(274, 3);
            fTDsetting.Name = "fTDsetting";
            fTDsetting.RightToLeft = System.Windows.Forms.RightToLeft.No;
            fTDsetting.Size = new System.Drawing.Size(97, 85);
            fTDsetting.TabIndex = 3;
            fTDsetting.TabStop = false;
            // 
            // _optCorse_3
            // 
            _optCorse_3.BackColor = System.Drawing.Color.Transparent;
            _optCorse_3.Cursor = System.Windows.Forms.Cursors.Default;
            _optCorse_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            _optCorse_3.ForeColor = System.Drawing.SystemColors.ControlLight;
            _optCorse_3.Location = new System.Drawing.Point(8, 64);
            _optCorse_3.Name = "_optCorse_3";
            _optCorse_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _optCorse_3.Size = new System.Drawing.Size(67, 15);
            _optCorse_3.TabIndex = 3;
            _optCorse_3.Tag = "10";
            _optCorse_3.Text = "V. Fine";
            _optCorse_3.UseVisualStyleBackColor = false;
            // 
            // _optCorse_2
            // 
            _optCorse_2.BackColor = System.Drawing.Color.Transparent;
            _optCorse_2.Cursor = System.Windows.Forms.Cursors.Default;
            _optCorse_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            _optCorse_2.ForeColor = System.Drawing.SystemColors.ControlLight;
            _optCorse_2.Location = new System.Drawing.Point(8, 47);
            _optCorse_2.Name = "_optCorse_2";
            _optCorse_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _optCorse_2.Size = new System.Drawing.Size(67, 15);
            _optCorse_2.TabIndex = 2;
            _optCorse_2.Tag = "4";
            _optCorse_2.Text = "Fine";
            _optCorse_2.UseVisualStyleBackColor = false;
            // 
            // _optCorse_0
            // 
            _optCorse_0.BackColor = System.Drawing.Color.Transparent;
            _optCorse_0.Cursor = System.Windows.Forms.Cursors.Default;
            _optCorse_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            _optCorse_0.ForeColor = System.Drawing.SystemColors.ControlLight;
            _optCorse_0.Location = new System.Drawing.Point(8, 12);
            _optCorse_0.Name = "_optCorse_0";
            _optCorse_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _optCorse_0.Size = new System.Drawing.Size(73, 15);
            _optCorse_0.TabIndex = 0;
            _optCorse_0.Tag = "0.5";
            _optCorse_0.Text = "V. Coarse";
            _optCorse_0.UseVisualStyleBackColor = false;
            // 
            // _optCorse_1
            // 
            _optCorse_1.BackColor = System.Drawing.Color.Transparent;
            _optCorse_1.Checked = true;
            _optCorse_1.Cursor = System.Windows.Forms.Cursors.Default;
            _optCorse_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            _optCorse_1.ForeColor = System.Drawing.SystemColors.ControlLight;
            _optCorse_1.Location = new System.Drawing.Point(8, 29);
            _optCorse_1.Name = "_optCorse_1";
            _optCorse_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _optCorse_1.Size = new System.Drawing.Size(67, 15);
            _optCorse_1.TabIndex = 1;
            _optCorse_1.TabStop = true;
            _optCorse_1.Tag = "1";
            _optCorse_1.Text = "Coarse";
            _optCorse_1.UseVisualStyleBackColor = false;
            // 
            // lblTransDepthValue
            // 
            lblTransDepthValue.AutoSize = true;
            lblTransDepthValue.BackColor = System.Drawing.Color.Transparent;
            lblTransDepthValue.Cursor = System.Windows.Forms.Cursors.Default;
            lblTransDepthValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            lblTransDepthValue.ForeColor = System.Drawing.SystemColors.ControlLight;
            lblTransDepthValue.Location = new System.Drawing.Point(6, 12);
            lblTransDepthValue.Name = "lblTransDepthValue";
            lblTransDepthValue.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblTransDepthValue.Size = new System.Drawing.Size(119, 13);
            lblTransDepthValue.TabIndex = 22;
            lblTransDepthValue.Text = Tdlabel;
            // 
            // lblTransDepthMD
            // 
            lblTransDepthMD.AutoSize = true;
            lblTransDepthMD.BackColor = System.Drawing.Color.Transparent;
            lblTransDepthMD.Cursor = System.Windows.Forms.Cursors.Default;
            lblTransDepthMD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            lblTransDepthMD.ForeColor = System.Drawing.SystemColors.ControlLight;
            lblTransDepthMD.Location = new System.Drawing.Point(265, 103);
            lblTransDepthMD.Name = "lblTransDepthMD";
            lblTransDepthMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblTransDepthMD.Size = new System.Drawing.Size(101, 13);
            lblTransDepthMD.TabIndex = 19;
            lblTransDepthMD.Text = "Starting Original MD";
            // 
            // sldTransDepth
            // 
            sldTransDepth.BackColor = System.Drawing.Color.Gray;
            sldTransDepth.LargeChange = 1;
            sldTransDepth.Location = new System.Drawing.Point(9, 64);
            sldTransDepth.Maximum = 400;
            sldTransDepth.Name = "sldTransDepth";
            sldTransDepth.Size = new System.Drawing.Size(260, 45);
            sldTransDepth.TabIndex = 2;
            sldTransDepth.TickStyle = System.Windows.Forms.TickStyle.None;
            sldTransDepth.Scroll += sldTransDepth_Scroll;
            sldTransDepth.MouseUp += sldTransDepth_MouseUp;
            // 
            // panel1
            // 
            panel1.Controls.Add(cmdUndoAll);
            panel1.Controls.Add(cmdApply);
            panel1.Controls.Add(cmdCancel);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 238);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(412, 29);
            panel1.TabIndex = 1;
            // 
            // panel2
            // 
            panel2.Controls.Add(lblOffsets);
            panel2.Controls.Add(cboOffsets);
            panel2.Controls.Add(tabMethods);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(412, 238);
            panel2.TabIndex = 0;
            // 
            // frmOffsetManipDyna
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            AutoSize = true;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(412, 267);
            ControlBox = false;
            Controls.Add(panel2);
            Controls.Add(panel1);
            Cursor = System.Windows.Forms.Cursors.Default;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Location = new System.Drawing.Point(184, 250);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmOffsetManipDyna";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Manipulate Offset";
            VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.System;
            Load += frmOffsetManipDyna_Load;
            _SSTab1_TabPage2.ResumeLayout(false);
            tabMethods.ResumeLayout(false);
            tpTranslateCorrelationCurve.ResumeLayout(false);
            tpTranslateCorrelationCurve.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)sldTransGamma).EndInit();
            tpTranslateDepth.ResumeLayout(false);
            tpTranslateDepth.PerformLayout();
            fTDsetting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)sldTransDepth).EndInit();
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
