/*
 * Lets the user set a formation dip over a measured-depth window and previews it on open charts
 * before saving. The dip comes from the text box, the slider, the +/- buttons, or a search over a
 * dip range that keeps the dip with the best gamma correlation. Each applied dip goes through
 * CalcEngine.CalculateDipSegment, and the dynamic chart curves are switched into a temporary
 * display for the window. OK persists through modMain.MemoryManager, recalculates formation
 * penetrations and stores the range and dip in PublicDef.goLastDip. Cancel, Undo and closing the
 * form call MemoryManager.Cancel. The slider indexes a 400-entry dip table that is re-centred on
 * the current dip after each interaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.Well.Calculations.Correlation;
using DRANEREL.Infrastructure.Double;
using log4net;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    partial class frmFormationDip : FormBase
    {
        #region Constants

        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmFormationDip));

        /// <summary>
        /// Slider scale choices: the gap between neighbouring dips in _dipSteps, picked by
        /// _whichDipStepIndex and changed from the context menu.
        /// </summary>
        static readonly double[] DipSteps = { .01, .02, .1, .5, 1.0, 2.0 };

        /// <summary>
        /// Starts at 6 / 2 - 1 = 2, the 0.1 step; being static, a scale picked in one form instance
        /// carries over to the next one opened.
        /// </summary>
        static int _whichDipStepIndex = DipSteps.Length / 2 - 1;

        #endregion

        #region Fields

        /// <summary>
        /// Filled from the data state's StartingInterpMD; it is the fallback start MD and the "Min
        /// MD" in the caption.
        /// </summary>
        private double _minMdGamma;
        private double _maxMdGamma;
        private double _minMdSurvey;
        private double _maxMdSurvey;
        /// <summary>
        /// Refreshed by SetDipMax after each save.
        /// </summary>
        private double _maxDipMd;
        /// <summary>
        /// Last interpreted MD: the latest allowed start MD when non-zero, the start of the next
        /// window in cmdNext_Click, and set to _endMd after every applied dip.
        /// </summary>
        private double _lastDipMd;
        /// <summary>
        /// Filled from the data state's MinimumMD; start MDs below it are rejected and replaced by
        /// _minMdGamma.
        /// </summary>
        private double _startingMdGamma;
        private double _endMd;
        private double _startMd;
        private double _dip;

        /// <summary>
        /// True while SetSlider writes the slider value, so sldDip_ValueChanged ignores that change
        /// instead of applying a dip.
        /// </summary>
        bool _recenterSlider;
        /// <summary>
        /// Holds the +/- repeat loop open; the buttons' MouseUp handlers clear it.
        /// </summary>
        private bool _buttonDown;
        /// <summary>
        /// Mirrors chkHideBefore; saved as UseTransparency for the next session.
        /// </summary>
        private bool _hideBefore;

        /// <summary>
        /// Dynamic graphs gathered from the open chart displays; switched into temporary-dip mode
        /// to preview and back out after saving, undoing or closing.
        /// </summary>
        readonly List<VisualizerGraph> _modCurves = new List<VisualizerGraph>();
        /// <summary>
        /// Candidate dips the slider positions map to, ascending, rebuilt by ShiftArray around
        /// _dip.
        /// </summary>
        private readonly double[] _dipSteps = new double[400];

        readonly DoubleUtility _doubleUtility = new DoubleUtility();
        /// <summary>
        /// Offset-well gamma readings; the call is made once, when the form is created, and every
        /// correlation compares against them.
        /// </summary>
        readonly IEnumerable<GammaReading> _offsetReadings = CalcEngine.GetOffsetGammaReadings();
        /// <summary>
        /// Best correlation from the last dip search, written to the log by cmdAll_Click.
        /// </summary>
        private double _cor;
        /// <summary>
        /// Set by Cancel so a running cmdAll_Click loop stops at its next pass.
        /// </summary>
        private bool _cancelled;
        private bool _hidePost;

        /// <summary>
        /// Set once the slider applies a dip; while set, depth clicks from the charts are ignored,
        /// until OK or Undo clears it.
        /// </summary>
        private bool _changingDip;
        
        #endregion

        #region ctor

        /// <summary>
        /// Designer-friendly constructor; it passes a null report.
        /// </summary>
        public frmFormationDip() : this(null)
        { }

        public frmFormationDip(VisualizerReport vReport)
        {
            VReport = vReport;
            InitializeComponent();

            // Called before the data state is read in SetInstanceVariables.
            modMain.MemoryManager.WaitForPersist();
            // Must run before SetFieldsFromInitialState, whose defaults and clamps use the MD
            // limits read here; it throws if the data state is not idle or formations are not
            // loaded.
            SetInstanceVariables();
            SetFieldsFromInitialState();
            SetContextMenuState();
            UpdateCaption();
            ShiftArray();
            // Puts the slider on the entry for the starting dip with Value-changed handling
            // suppressed, so opening the form applies no dip.
            SetSlider();
            SetLabelToolTips();
            SetMinMaxLabels();
            SetButtonEnabled();
            txtStartMD.Focus();
            txtStartMD.SelectAll();
            RebuildCurveList();
            cmdUndo.Enabled = false;

            chkSetColor.Visible = false;
            cmdChooseColor.Visible = false;
        }

        #endregion

        #region Methods

        private void SetStartMDField(double startMd)
        {
            // Used when a depth is clicked on a chart; end is pushed up to at least the new start,
            // then the dip shown is reset to the one at that depth.
            _startMd = startMd;
            txtStartMD.Text = $"{startMd:0.0}";
            _endMd = Math.Max(startMd, _endMd);
            txtEndMD.Text = $"{_endMd:0.0}";
            SetDefaultDip(startMd);
        }

        private void SetEndMDField(double endMd)
        {
            // Clamped so the window never ends above its start.
            _endMd = Math.Max(endMd, _startMd);
            txtEndMD.Text = $"{_endMd:0.0}";
        }
        #endregion

        #region Event Handlers

        void cmdCancel_Click(Object eventSender, EventArgs eventArgs)
        {
            // cmdAll_Click checks this flag between windows.
            _cancelled = true;
            Close();
        }

        void cmdOK_Click(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                // Cancel is disabled while saving; the finally block re-enables it and restores
                // the cursor even when a step below returns early.
                cmdCancel.Enabled = false;
                Cursor = Cursors.WaitCursor;
                // Validates the boxes and applies the dip once more, so the saved segment matches
                // the fields as typed.
                if (!AdjustDip())
                {
                    return;
                }
                modMain.MemoryManager.WaitForPersist();

                ShowCorrelationCoefficient();
                
                RecalculateFormationPenetrations();

                if (!CanLockMemoryManager())
                {
                    return;
                }

                // A colour is recorded only when the colour checkbox is ticked; the constructor
                // hides that checkbox.
                if (chkSetColor.Checked)
                {
                    SegmentColorFunctions.RecordSegSave(VReport, null, _startMd, _endMd, cmdChooseColor.BackColor);
                }

                // The charts leave preview mode before the persist and the rebuild of the curve
                // list.
                UpdateChartsRemoveTempDip();
                UpdateDataState();
                RebuildCurveList();
                modMain.MemoryManager.FormTVD.FillTVDData(0);
                modMain.MemoryManager.Persist(this, true);
                SaveLastDipToGlobal();
                cmdCancel.Text = "&Close";
                // Reloads the max and last interpreted MDs from the data state now that the
                // segment is saved.
                SetDipMax();
                ResetDip();
                // Lets chart depth clicks set the MD boxes again.
                _changingDip = false;
                // Re-centres the slider table on the saved dip.
                ShiftArray();
                SetSlider();
                UpdateCaption();
                cmdUndo.Enabled = false;
            }
            finally
            {
                Cursor = Cursors.Default;
                cmdCancel.Enabled = true;
            }
        }

        private void ShowCorrelationCoefficient()
        {

            // Shows zero in the correlation box; only cmdTryDips_Click shows a computed
            // correlation.
            var cor = 0.00;
            ShowCorrelationCoefficient(cor);
        }

        private void ShowCorrelationCoefficient(double cor)
        {
            txtCorrelation.Text = cor.ToString(CultureInfo.InvariantCulture);
        }

        void SaveLastDipToGlobal()
        {
            // Created on first save; SetFieldsFromInitialState reads these values when the form is
            // next opened.
            if (PublicDef.goLastDip == null)
            {
                PublicDef.goLastDip = new LastDip();
            }

            PublicDef.goLastDip.StartMD = _startMd;
            PublicDef.goLastDip.EndMD = _endMd;
            // Stored as a float, so the dip brought back on reopening may differ in low digits.
            PublicDef.goLastDip.Dip = (float) _dip;
            PublicDef.goLastDip.UseTransparency = _hideBefore;
        }

        void UpdateDataState()
        {
            new DataStateService().SetDepths(PublicDef.DataState, _startMd, _endMd);
        }

        void UpdateChartsRemoveTempDip()
        {
            // Undoes what UpdateChartsShowTempDip turned on for each collected curve.
            foreach (var curve in _modCurves)
            {
                curve.TurnOffDynamicMode();
            }

            if (modMain.FrmChartsDisplayList.Any())
            {
                modMain.FrmMainForm.SetSbText("Chart Data Updated...");
            }
        }

        void RecalculateFormationPenetrations()
        {
            modMain.FrmMainForm.CalcFormationPenetration(this, false);
        }

        void UpdateCaption()
        {
            Text = "Min MD: " + _minMdGamma + "  Last Interp'ed MD: " + _lastDipMd;
        }

        void RebuildCurveList()
        {
            // Walks every open chart display, then every track, then every graph, keeping only
            // graphs whose Graph is marked dynamic.
            foreach (var vg in modMain.FrmChartsDisplayList
                .SelectMany(cd => cd.VReport.AllTracks)
                .SelectMany(t => t.VGraphs, (t, vg) => new { t, vg})
                .Where(a => a.vg.Graph.IsDynamicGraph)
                .Select(a => a.vg)
            )
            {
                _modCurves.Add(vg);
            }
        }

        void SetButtonEnabled()
        {
            // Only checks that each box has text; whether it parses is checked when OK is pressed.
            cmdOK.Enabled =
                !string.IsNullOrEmpty(txtStartMD.Text) &&
                !string.IsNullOrEmpty(txtEndMD.Text) &&
                !string.IsNullOrEmpty(txtDip.Text);
        }

        void SetLabelToolTips()
        {
            ToolTip1.SetToolTip(Label1, $"Min Gamma MD: {_minMdGamma} Survey MD: {_minMdSurvey}");
            ToolTip1.SetToolTip(Label2, $"Max Gamma MD: {_maxMdGamma} Survey MD: {_maxMdSurvey}");
        }

        void SetMinMaxLabels()
        {
            lblStartInfo.Text = $"Min MD Gamma: {_minMdGamma:0.0} Survey: {_minMdSurvey:0.0}";
            lblEndInfo.Text = $"Max MD Gamma: {_maxMdGamma:0.0} Survey: {_maxMdSurvey:0.0}";
        }

        void SetFieldsFromInitialState()
        {
            // A saved start MD that is not zero means an earlier session saved a dip, so its
            // window is reused.
            if (!_doubleUtility.IsZero(PublicDef.goLastDip.StartMD))
            {
                _startMd = PublicDef.goLastDip.StartMD;
                _endMd = PublicDef.goLastDip.EndMD;
            }
            else
            {
                // Otherwise the window starts at the later of the last interpreted MD and the
                // minimum MD, and runs 300 further, stopping at the shallower of the gamma and
                // survey maximums. Example: last 5000, minimum 4800, maxima 5200 and 5600 give
                // 5000 to 5200.
                _startMd = Math.Max(_lastDipMd, _minMdGamma);
                _endMd = Math.Min(_startMd + 300, Math.Min(_maxMdGamma, _maxMdSurvey));
            }

            // Leaves at least one unit of survey data below the start.
            _startMd = Math.Min(_startMd, _maxMdSurvey - 1);

            txtStartMD.Text = $"{_startMd:0.0}";
            txtEndMD.Text = $"{_endMd:0.0}";
            SetDefaultDip(_startMd);

            // The handler is detached while the saved state is restored, so the
            // validate-and-redraw in chkHideBefore_CheckedChanged does not run during
            // construction.
            chkHideBefore.CheckedChanged -= chkHideBefore_CheckedChanged;
            chkHideBefore.Checked = PublicDef.goLastDip.UseTransparency;
            chkHideBefore.CheckedChanged += chkHideBefore_CheckedChanged;
            _hideBefore = chkHideBefore.Checked;
            _hidePost = chkHideAfter.Checked;
        }

        void SetInstanceVariables()
        {
            var dataState = new clsDataState();
            if (dataState.State != clsDataState.StateEnum.Idle)
            {
                // The form can only open while the data state is idle.
                throw new Exception("clsDataState error in CalcFormDip");
            }
            if (dataState.DBStatus < clsDataState.DBStatusEnum.NeedsFormations)
            {
                throw new Exception("Database error loading Dip form...");
            }
            _startingMdGamma = dataState.MinimumMD;
            _minMdGamma = dataState.StartingInterpMD;
            _maxDipMd = dataState.LastCalculated;
            _lastDipMd = dataState.DipLastMD;
            _maxMdGamma = dataState.MaximumMD;
            _minMdSurvey = dataState.SurveyMinMD;
            _maxMdSurvey = dataState.SurveyMaxMD;
        }

        void ResetDip()
        {
            txtDip.Focus();
            txtDip.SelectAll();
        }

        /// <summary>
        /// Returns the index of the table entry equal to sDip or, if none is equal, the first
        /// larger entry, capped at the slider maximum. Example: with step 0.1 and the table centred
        /// on 1.23, 1.234 is not found and maps to the 1.33 entry.
        /// </summary>
        int FindValue(double sDip)
        {
            var index = Array.BinarySearch(_dipSteps, sDip);
            if (index < 0)
            {
                index = ~index;
            }

            return Math.Min(index, sldDip.Maximum);
        }

        void SetSlider()
        {
            // MIN VALUE MUST BE FIRST!
            sldDip.Minimum = 0;
            // With 400 entries this is 399; entry 200 holds the centre dip.
            sldDip.Maximum = _dipSteps.GetUpperBound(0);
            var i = FindValue(_dip);
            // Raised only around the assignment, so just this programmatic move is skipped by
            // sldDip_ValueChanged.
            _recenterSlider = true;
            sldDip.Value = i;
            _recenterSlider = false;
            Refresh();
        }

        void SetSliderToolTip()
        {
            ToolTip1.SetToolTip(sldDip, string.Format("{0:0.00}", _dipSteps[sldDip.Value]));
        }

        private void frmFormationDip_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing makes the same MemoryManager.Cancel call as Undo, then drops the main
            // module's reference to this form and takes the charts out of preview.
            modMain.MemoryManager?.Cancel();
            modMain.FrmDr = null;
            UpdateChartsRemoveTempDip();
        }
        
        void sldDip_Scroll(Object eventSender, EventArgs eventArgs)
        {
            SetSliderToolTip();
        }

        bool AdjustDip()
        {
            // Reads end, start and dip from their boxes into the fields first; a failure has
            // already shown its message.
            if (!ValidateFieldsAndSetVars())
            {
                return false;
            }

            var res = AdjustDip(_startMd, _endMd, _dip);

            if (_doubleUtility.Equals(_dip, 1.0))
                modMain.FrmMainForm.SetSbText("Dip value of 1 detected");

            else if (_doubleUtility.IsZero(_dip))
                modMain.FrmMainForm.SetSbText("Dip value of 0 detected");

            // Recorded even when the calculation returned false; cmdTryDips_Click and
            // cmdNext_Click use this value.
            _lastDipMd = _endMd;
            cmdUndo.Enabled = true;
            return res;
        }

        bool AdjustDip(double startMd, double endMd, double dip)
        {
            return CalcEngine.CalculateDipSegment(startMd, endMd, dip);
        }

        Double CalculateCorrelation(int extraCount = 0)
        {
            // extraCount is passed to ExtrapolateGammaReadings; if no readings come back, the
            // correlation is 0.
            var lateralReadings = CalcEngine.GetLateralGammaReadings(_startMd, _endMd).ToList();
            lateralReadings = CalcEngine.ExtrapolateGammaReadings(lateralReadings, extraCount).ToList();

            if (!lateralReadings.Any())
            {
                return 0;
            }

            var corr = new CalculateCorrelation();

            double res;
            if (chkReverse.Checked)
            {
                // Grouping on a constant puts every reading in one group, so First always finds
                // the min and max adjusted depth of the non-empty list.
                var groups = from lr in lateralReadings
                             group lr by true
                                into g
                                select new
                                {
                                    Min = g.Min(lr => lr.TSPAdjustedDepth),
                                    Max = g.Max(lr => lr.TSPAdjustedDepth)
                                };

                var minMax = groups.First();

                // In reverse mode only the offset readings whose MD lies within that depth span
                // are used, and they are passed as the first argument.
                var aln = _offsetReadings.Where(gr => gr.MeasureDepth >= minMax.Min && gr.MeasureDepth <= minMax.Max);

                res = corr.Calculate(aln, lateralReadings);
            }
            else
            {
                res = corr.Calculate(lateralReadings, _offsetReadings);
            }

            return res;
        }

        bool TryAdjustDip(double minDip, double maxDip, double step, out double bestDip, out double bestCor)
        {
            // A failed validation returns with bestDip still the current dip. Since bestCor starts
            // at -1, any higher correlation replaces it.
            bestDip = _dip;
            bestCor = -1;

            if (!ValidateFieldsAndSetVars())
            {
                return false;
            }

            // Each candidate is applied to the window and then scored. Values are rounded to 2
            // decimals so repeated steps do not drift: -5 to 5 by 0.1 tries 101 dips. If min is
            // above max, no candidate runs and the current dip is reapplied.
            for (var dip = minDip; dip <= maxDip; dip = Math.Round(dip + step, 2))
            {
                if (!AdjustDip(_startMd, _endMd, dip))
                {
                    return false;
                }

                var cor = CalculateCorrelation(5);
                if (cor > bestCor)
                {
                    bestCor = cor;
                    bestDip = dip;
                }

                // Stops when the rounded step no longer moves the dip, as with a step of 0 or
                // below, or 0.004, where -5 + 0.004 rounds back to -5.
                if (Math.Round(dip + step, 2) <= dip)
                {
                    break;
                }
            }

            // Redo best result ...
            return AdjustDip(_startMd, _endMd, bestDip);
        }

        bool ValidateFieldsAndSetVars()
        {
            // End is read before start because the start check compares against _endMd, which must
            // already hold the new end; each check stops the chain on failure.
            if (!SetEndMdAndCheckForValid(true))
            {
                return false;
            }
            if (!SetStartMdAndCheckForValid(true))
            {
                return false;
            }
            if (!SetDipAndCheckForValid())
            {
                return false;
            }

            return true;
        }

        void UpdateChartsShowTempDip()
        {
            // Nothing to preview without dynamic curves or open chart displays.
            if (_modCurves.Count == 0)
            {
                return;
            }

            if (!modMain.FrmChartsDisplayList.Any())
            {
                return;
            }

            foreach (var curve in _modCurves)
            {
                // The hide flags ask the curves to hide data above or below the window while it is
                // previewed.
                curve.TurnOnDynamicMode(_startMd, _endMd, _hideBefore, _hidePost);
            }

            if (modMain.FrmChartsDisplayList.Any())
            {
                modMain.FrmMainForm.SetSbText("Chart Data Updated...");
            }
        }

        void mnuIncrease_Click(Object eventSender, EventArgs eventArgs)
        {
            AdjustStep(1);
        }

        void mnuDecrease_Click(Object eventSender, EventArgs eventArgs)
        {
            AdjustStep(-1);
        }

        void AdjustStep(int increment)
        {
            // Clamped to the valid indexes 0 through 5 of DipSteps, then the slider table and
            // position are rebuilt at the new scale.
            _whichDipStepIndex = Math.Max(Math.Min(_whichDipStepIndex + increment, DipSteps.Length - 1), 0);
            SetContextMenuState();
            ShiftArray();
            SetSlider();
        }

        void SetContextMenuState()
        {
            var s = _whichDipStepIndex;

            // Each menu item is enabled only when a neighbouring step exists, and its text names
            // that step.
            mnuDecrease.Enabled = s > 0;
            mnuDecrease.Text =
                mnuDecrease.Enabled
                    ? "Decrease scale to " + string.Format("{0:0.00}", DipSteps[s - 1])
                    : "Decrease scale";

            mnuIncrease.Enabled = s < DipSteps.Length - 1;
            mnuIncrease.Text =
                mnuIncrease.Enabled
                    ? "Increase scale to " + string.Format("{0:0.00}", DipSteps[s + 1])
                    : "Increase scale";
        }

        void txtDip_Enter(Object eventSender, EventArgs eventArgs)
        {
            txtDip.SelectAll();
        }

        void txtEndMD_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            SetButtonEnabled();
        }

        void txtEndMD_Enter(Object eventSender, EventArgs eventArgs)
        {
            txtEndMD.SelectAll();
        }

        void txtStartMD_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            SetButtonEnabled();
        }

        void txtStartMD_Enter(Object eventSender, EventArgs eventArgs)
        {
            txtStartMD.SelectAll();
        }

        void SetDipMax()
        {
            // If the data state is busy, the previous max and last MDs are kept.
            var dataState = new clsDataState();
            if (dataState.State != clsDataState.StateEnum.Idle)
            {
                return;
            }
            
            _maxDipMd = dataState.DipMaxMD;
            _lastDipMd = dataState.DipLastMD;
        }

        void ShiftArray()
        {
            // Shift the dip steps based on _dip value ...
            var dp = DipSteps[_whichDipStepIndex];
            // Centres the table on _dip: the first entry is _dip minus 200 steps. Example: step
            // 0.1 and dip 1.5 give -18.5, -18.4 and so on up to 21.4, with 1.5 at index 200.
            var shift = -_dipSteps.Length*dp/2 + _dip;
            for (var i = 0; i < _dipSteps.Length; i++)
            {
                // Each entry is rounded to 2 decimals so that an exact value in FindValue's binary
                // search can match despite the running sum.
                _dipSteps[i] = Math.Round(shift, 2);
                shift += dp;
            }
        }

        bool SetStartMdAndCheckForValid(bool showMessage)
        {
            double val;
            var isValid = false;
            var res = double.TryParse(txtStartMD.Text, NumberStyles.Number,
                CultureInfo.CurrentCulture.NumberFormat, out val);
            var sProblem = string.Empty;
            // Checks run in order and the first failure wins. A start equal to the survey maximum
            // is rejected, while the end may equal it.
            if (!res)
            {
                sProblem = "Starting MD must be numeric value.";
            }
            else if (val < _minMdSurvey)
            {
                sProblem =
                    "The value you entered is shallower than survey database.\nSurvey data is required for interpretation.";
            }
            else if (val >= _maxMdSurvey)
            {
                sProblem =
                    "The value you entered is deeper than survey database.\nSurvey data is required for interpretation.";
            }
            else if (val > _endMd)
            {
                sProblem = "Invalid Depth values!\nStart depth must be less then ending depth.";
            }
            else if (!_doubleUtility.IsZero(_lastDipMd) && (val > _lastDipMd))
            {
                sProblem =
                    "The Starting dip MD is greater than the last interpreted MD.\n The largest value that can be entered into the Start MD field is: " +
                    _lastDipMd;
                // The rejected start is replaced in the field, but the text box keeps what was
                // typed.
                _startMd = _lastDipMd;
            }
            else if (val < _startingMdGamma)
            {
                sProblem = "The value you entered does not exist in database.";
                // Here both the field and the text box are replaced with the minimum MD.
                _startMd = _minMdGamma;
                txtStartMD.Text = string.Format("{0:0.0}", _minMdGamma);
            }
            else
            {
                isValid = true;
            }

            // With showMessage false, as when the box loses focus, an invalid value is dropped
            // without a message.
            if (!isValid & showMessage)
            {

                MessageBox.Show(sProblem, "Formation Dip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            else if(isValid && !_doubleUtility.Equals(_startMd, val))
            {
                _startMd = val;
                UpdateChartsShowTempDip();
            }

            return isValid;
        }

        bool SetEndMdAndCheckForValid(bool showMessage)
        {
            double val;
            var isValid = false;
            var res = double.TryParse(txtEndMD.Text, NumberStyles.Number,
                CultureInfo.CurrentCulture.NumberFormat, out val);
            var sProblem = string.Empty;
            if (!res)
            {
                sProblem = "Ending MD must be a numeric value.";
            }
            else if (val < _minMdSurvey)
            {
                sProblem =
                    "The value you entered is shallower than survey database.\nSurvey data is required for interpretation.";
            }
            else if (val > _maxMdSurvey)
            {
                sProblem =
                    "The value you entered is deeper than survey database.\nSurvey data is required for interpretation.";
            }
            else if (val <= 0)
            {
                sProblem = "Invalid Depth values!\nEnd depth must be greater than zero.";
            }
            else
            {
                isValid = true;
            }

            if (!isValid & showMessage)
            {
                MessageBox.Show(sProblem, "Formation Dip", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtEndMD.SelectAll();
                txtEndMD.Focus();
            }
            else if(isValid && !_doubleUtility.Equals(_endMd, val))
            {
                _endMd = val;
                UpdateChartsShowTempDip();
            }

            return isValid;
        }

        bool SetDipAndCheckForValid()
        {
            double val;
            // Any number is accepted; there is no range limit on the dip.
            var res = double.TryParse(txtDip.Text, NumberStyles.Number,
                CultureInfo.CurrentCulture.NumberFormat, out val);
            if (!res)
            {
                MessageBox.Show("Dip must be a numeric value.", Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return false;
            }

            _dip = val;
            return true;
        }

        void sldDip_ValueChanged(object sender, EventArgs e)
        {
            // Skips programmatic moves made by SetSlider.
            if (_recenterSlider)
            {
                return;
            }

            // CanLockMemoryManager must succeed before a dip is applied.
            if (!CanLockMemoryManager())
            {
                return;
            }

            _changingDip = true;

            var slider = (TrackBar) sender;
            // The text box is filled from the table first, because AdjustDip reads the dip back
            // from the text box.
            txtDip.Text = string.Format("{0:0.00}", _dipSteps[slider.Value]);

            if (!AdjustDip())
            {
                return;
            }

            ShowCorrelationCoefficient();
            UpdateChartsShowTempDip();
        }

        void MoveSliderAndUpdateDipAndChartsLoop(int increment)
        {
            // Dip buttons ...
            if (!ValidateFieldsAndSetVars())
            {
                return;
            }

            // The first move happens right away, then a 100 ms pause, then moves repeat with no
            // pause. DoEvents lets the button's MouseUp handler run and clear _buttonDown.
            var sleep = 100;
            _buttonDown = true;
            while (_buttonDown)
            {
                var raw = sldDip.Value + increment;

                // Clamped to the slider range; at an end the value stops changing, and no further
                // dip is applied.
                sldDip.Value = Math.Min( Math.Max(raw, sldDip.Minimum), sldDip.Maximum);

                Thread.Sleep(sleep);
                Application.DoEvents();

                if (_buttonDown)
                {
                    sleep = 0; // Remove wait after first one ...
                }
            }

            // After release, the table and slider are re-centred on the dip reached, so there is
            // room to move both ways.
            ShiftArray();
            SetSlider();

        }

        void sldDip_MouseUp(object sender, MouseEventArgs e)
        {
            // Re-centres after a drag, as after key presses below.
            ShiftArray();
            SetSlider();
        }

        void sldDip_KeyUp(object sender, KeyEventArgs e)
        {
            ShiftArray();
            SetSlider();
        }

        void cmdDecrement_MouseDown(object sender, MouseEventArgs e)
        {
            MoveSliderAndUpdateDipAndChartsLoop(-1);
        }

        void cmdDecrement_MouseUp(object sender, MouseEventArgs e)
        {
            _buttonDown = false;
        }

        void cmdIncrement_MouseDown(object sender, MouseEventArgs e)
        {
            MoveSliderAndUpdateDipAndChartsLoop(1);
        }

        void cmdIncrement_MouseUp(object sender, MouseEventArgs e)
        {
            _buttonDown = false;
        }

        private void txtDip_Leave(object sender, EventArgs e)
        {
            // An unparsable dip keeps focus in the box; the old dip stays in the field.
            var oldDip = _dip;
            if (!SetDipAndCheckForValid())
            {
                txtDip.SelectAll();
                txtDip.Focus();
                return;
            }

            if (!_doubleUtility.Equals(oldDip, _dip))
            {
                // The table is re-centred on the typed dip. When the slider sits at its centre
                // position 200, that entry is the typed dip rounded to 2 decimals, and calling the
                // handler directly applies it and redraws the preview.
                ShiftArray();
                sldDip_ValueChanged(sldDip, null);
            }
        }

        protected override Point? DefaultLocation
        {
            get
            {
                // Opens below the report data form when it is visible, otherwise to the right of
                // the top chart display.
                return modMain.FrmRptData?.Visible == true
                    ? GetLocationBelow(modMain.FrmRptData)
                    : GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);
            }
        }

        void cmdTryDips_Click(object sender, EventArgs e)
        {
            var oldCursor = Cursor.Current;
            try
            {
                double min, max, step;
                // Unlike the main boxes, these fields accept exponents and thousands separators.
                var styles = NumberStyles.Float | NumberStyles.AllowThousands;
                if (!double.TryParse(txtMinDip.Text, styles, CultureInfo.CurrentCulture, out min) ||
                    !double.TryParse(txtMaxDip.Text, styles, CultureInfo.CurrentCulture, out max) ||
                    !double.TryParse(txtStep.Text, styles, CultureInfo.CurrentCulture, out step))
                {
                    MessageBox.Show("Min, max and step must be numeric values.", "Formation Dip", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;

                double bestDip;
                double bestCor;
                // On failure _lastDipMd is left as it was, which stops cmdAll_Click.
                if (!TryAdjustDip(min, max, step, out bestDip, out bestCor))
                {
                    return;
                }

                // A successful search counts as interpreting through the window end.
                _lastDipMd = _endMd;

                _dip = bestDip;
                _cor = bestCor;
                // The best dip is written at full precision and the table is centred on it.
                txtDip.Text = bestDip.ToString(CultureInfo.CurrentCulture);
                ShiftArray();
                SetSlider();
                ShowCorrelationCoefficient(bestCor);

                UpdateChartsShowTempDip();
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        void cmdNext_Click(object sender, EventArgs e)
        {
            if (!ValidateFieldsAndSetVars())
            {
                return;
            }

            // Nothing happens without a lateral step object.
            var step = modMain.MemoryManager.Lateral.Step;
            if (step == null)
            {
                return;
            }

            // The next window starts where interpretation stopped, not later than the current end,
            // and keeps the current length, stopping at the shallower of the gamma and survey
            // maximums. Example: 5000 to 5300 with maxima 5500 and 5600 becomes 5300 to 5500.
            var newStart = Math.Min(_lastDipMd, _endMd);
            var stepSize = _endMd - _startMd;

            var newEnd = Math.Min(newStart + stepSize, Math.Min(_maxMdGamma, _maxMdSurvey));
            // Only the text boxes change; the fields are updated at the next validation.
            txtStartMD.Text = newStart.ToString(CultureInfo.CurrentCulture);
            txtEndMD.Text = newEnd.ToString(CultureInfo.CurrentCulture);
        }

        void cmdAll_Click(object sender, EventArgs e)
        {
            if (!ValidateFieldsAndSetVars())
            {
                return;
            }

            while (!_cancelled)
            {
                cmdTryDips_Click(sender, e);
                // A try that could not run leaves the last dip MD short of the end MD, so the run
                // stops there instead of trying the same window again.
                if (!_doubleUtility.Equals(_lastDipMd, _endMd))
                {
                    break;
                }

                // Each finished window is logged with its best dip and correlation.
                Logger.Info($"Set Dip for {_startMd} to {_endMd} to {_dip} with correlation of {_cor}.");

                // Stops once a window reaches the deepest MD that has both gamma and survey data.
                if (_doubleUtility.Equals(_endMd, Math.Min(_maxMdGamma, _maxMdSurvey)))
                {
                    break;
                }

                cmdNext_Click(sender, e);
                // Lets the Cancel button's click be handled between windows.
                Application.DoEvents();
            }
        }

        void cmdCalculate_Click(object sender, EventArgs e)
        {
            if (!ValidateFieldsAndSetVars())
            {
                return;
            }
            ShowCorrelationCoefficient();
        }

        void cmdReset_Click(object sender, EventArgs e)
        {
            if (!ValidateFieldsAndSetVars())
            {
                return;
            }

            var dlgResult = MessageBox.Show(string.Format(
                                                "Are you sure you want to reset all interpreted dip after {0:0.00}?",
                                                _startMd), "Reset Dip", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (dlgResult == DialogResult.No)
            {
                return;
            }

            // Asks CalcEngine to reset the range from the start MD, after confirmation.
            CalcEngine.ResetRange(_startMd);

            UpdateChartsShowTempDip();
        }

        void chkAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            pnlAdvanced.Visible = chkAdvanced.Checked;
            // Runs the form's resize handling so the layout follows the panel's new visibility.
            OnResize(e);
        }

        void cmdChooseColor_Click(object sender, EventArgs e)
        {
            
        }
    
        private void txtStartMD_Leave(object sender, EventArgs e)
        {
            // Silent check on leaving the box. A valid change updates the preview, but an invalid
            // one can still move _startMd.
            SetStartMdAndCheckForValid(false);
        }

        private void chkHideAfter_CheckedChanged(object sender, EventArgs e)
        {
            // Invalid fields undo the tick. The handler is detached so the reverted state does not
            // run this method again.
            if (!ValidateFieldsAndSetVars())
            {
                chkHideAfter.CheckedChanged -= chkHideAfter_CheckedChanged;
                chkHideAfter.Checked = !chkHideAfter.Checked;
                chkHideAfter.CheckedChanged += chkHideAfter_CheckedChanged;
                return;
            }
            _hidePost = chkHideAfter.Checked;
            UpdateChartsShowTempDip();
        }

        private void chkHideBefore_CheckedChanged(object sender, EventArgs e)
        {
            if (!ValidateFieldsAndSetVars())
            {
                chkHideBefore.CheckedChanged -= chkHideBefore_CheckedChanged;
                chkHideBefore.Checked = !chkHideBefore.Checked;
                chkHideBefore.CheckedChanged += chkHideBefore_CheckedChanged;
                return;
            }
            _hideBefore = chkHideBefore.Checked;
            UpdateChartsShowTempDip();
        }

        void SetDefaultDip(double md)
        {
            // Uses the dip at this MD, else the dip at the last interpreted MD, else 0. Callers
            // recentre the slider themselves.
            _dip = DipHelper.GetDip(md) ?? DipHelper.GetDip(_lastDipMd) ?? 0.0;
            txtDip.Text = $"{_dip:0.00}";
            ShiftArray();
        }

        // Undoes all changes from opening the window ...
        private void cmdUndo_Click(object sender, EventArgs e)
        {
            // Resets the dip to the one at the start MD and allows chart depth clicks again.
            modMain.MemoryManager.Cancel();
            UpdateChartsRemoveTempDip();
            cmdUndo.Enabled = false;
            _changingDip = false;
            SetDefaultDip(_startMd);
            SetSlider();
            
        }

        private void chkSetColor_CheckedChanged(object sender, EventArgs e)
        {
            cmdChooseColor.Enabled = chkSetColor.Checked;
        }

        public void SetMeasureDepthClicked(double depth, bool setStart = true)
        {
            // Clicks are ignored once the slider has applied a dip, until OK or Undo.
            if (_changingDip)
            {
                return;
            }

            // While the end box has focus, a click sets the end even when the start was asked for.
            setStart = setStart && (ActiveControl != txtEndMD);
            if (setStart)
            {
                SetStartMDField(depth);
            }
            else
            {
                SetEndMDField(depth);
            }
            
            var tb = setStart ? txtStartMD : txtEndMD;

            tb.Focus();
            tb.SelectAll();
        }

        private void Ctx_mnuPopTop_Opening(object sender, CancelEventArgs e)
        {
            // Move them (do not copy) on opening of menu ...
            var items = new List<ToolStripItem>();
            // The context menu borrows the hidden menu's items; they are collected first because
            // adding an item to another strip takes it out of its current one, which would disturb
            // enumerating that live collection.
            Ctx_mnuPopTop.Items.Clear();

            foreach (ToolStripItem item in mnuPopTop.DropDownItems)
            {
                items.Add(item);
            }

            foreach (var item in items)
            {
                Ctx_mnuPopTop.Items.Add(item);
            }

            e.Cancel = false;
        }

        private void Ctx_mnuPopTop_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            var items = new List<ToolStripItem>();

            // Hands the items back to the hidden menu, ready for the next opening.
            foreach (ToolStripItem item in Ctx_mnuPopTop.Items)
            {
                items.Add(item);
            }

            foreach (var item in items)
            {
                mnuPopTop.DropDownItems.Add(item);
            }
        }

        #endregion
    }
}
