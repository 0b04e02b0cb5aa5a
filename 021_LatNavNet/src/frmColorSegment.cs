/*
 * Holds a start MD, an end MD and a colour for one report's curves, filled in by typing or by
 * chart clicks that arrive through SetStartEndMD. Apply parses both depths, orders them, records
 * the segment, refreshes the report's chart segments and persists. Remove does the same using only
 * the start MD. Both stop early when a depth does not parse or the memory manager cannot be
 * locked. The chosen colour is held only in the colour button's BackColor.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    /// <summary>
    /// Colours the curves of a report between a start and an end MD. The depths are typed or come
    /// from clicks on the chart (Shift+click gives the end); Apply records the segment through
    /// SegmentColorFunctions, Remove takes away the segment that holds the start MD.
    /// </summary>
    internal class frmColorSegment : FormBase
    {
        /// <summary>
        /// The report whose segments are coloured; it stays the same for the life of the form.
        /// </summary>
        private readonly VisualizerReport _vReport;

        private TextBox txtStartMD;
        private TextBox txtEndMD;
        private Button cmdColor;
        private Button cmdApply;
        private Button cmdRemove;
        private Button cmdClose;

        public frmColorSegment(VisualizerReport vReport, double? depth)
        {
            _vReport = vReport;
            InitializeComponent();
            // A depth passed by the caller fills in the start without moving focus, because the
            // form is not shown yet.
            if (depth.HasValue)
            {
                SetStartMD(depth.Value, false);
            }
        }

        protected override Point? DefaultLocation => GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);

        /// <summary>
        /// With focusEnd the end box takes the focus, so the end depth is typed next.
        /// </summary>
        public void SetStartMD(double depth, bool focusEnd)
        {
            // The depth is written with two decimals in the current culture, the same culture that
            // Apply and Remove use to parse it back.
            txtStartMD.Text = depth.ToString("0.00", CultureInfo.CurrentCulture);
            if (focusEnd)
            {
                txtEndMD.Focus();
                txtEndMD.SelectAll();
            }
        }

        /// <summary>
        /// A chart click: the end depth when setEnd, else the start depth. A closed form ignores it.
        /// </summary>
        public void SetStartEndMD(double depth, bool setEnd)
        {
            // A call that arrives after the form is disposed returns without touching its
            // controls.
            if (IsDisposed)
            {
                return;
            }

            if (setEnd)
            {
                txtEndMD.Text = depth.ToString("0.00", CultureInfo.CurrentCulture);
            }
            else
            {
                // Clicking a start depth moves focus to the end box, so the next typing goes into
                // the end depth.
                SetStartMD(depth, true);
            }
        }

        private void cmdColor_Click(object sender, EventArgs e)
        {
            using (var dialog = new ColorDialog {Color = cmdColor.BackColor})
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Cancelling the dialog keeps the previous colour, which is black at first.
                    cmdColor.BackColor = dialog.Color;
                }
            }
        }

        private void cmdApply_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(txtStartMD.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var startMd) ||
                !double.TryParse(txtEndMD.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var endMd))
            {
                MessageBox.Show(@"Enter a start and an end MD.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Nothing is recorded when the memory manager cannot be locked.
            if (!CanLockMemoryManager())
            {
                return;
            }

            // The shallower depth is the start, as in the chart's colour-segment mode.
            SegmentColorFunctions.RecordSegSave(_vReport, null, Math.Min(startMd, endMd), Math.Max(startMd, endMd), cmdColor.BackColor);
            // With a start of 8500 and an end of 8300, the recorded segment runs from 8300 to
            // 8500. The chart segments are refreshed before the change is persisted.
            _vReport.UpdateChartSegments();
            modMain.MemoryManager.Persist(this, true);
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(txtStartMD.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var startMd))
            {
                MessageBox.Show(@"Enter an MD inside the segment to remove.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!CanLockMemoryManager())
            {
                return;
            }

            // Only the start MD is passed; it names a depth inside the segment to remove.
            SegmentColorFunctions.RemoveColorSegment(_vReport, startMd);
            _vReport.UpdateChartSegments();
            modMain.MemoryManager.Persist(this, true);
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The colour button has visual styles turned off so that its BackColor, which is the
        /// chosen colour, is visible.
        /// </summary>
        private void InitializeComponent()
        {
            txtStartMD = new TextBox {Location = new Point(90, 12), Size = new Size(90, 20), TabIndex = 0};
            txtEndMD = new TextBox {Location = new Point(90, 40), Size = new Size(90, 20), TabIndex = 1};
            cmdColor = new Button {Location = new Point(90, 68), Size = new Size(90, 23), TabIndex = 2, BackColor = Color.Black, UseVisualStyleBackColor = false};
            cmdApply = new Button {Location = new Point(12, 104), Size = new Size(75, 23), TabIndex = 3, Text = @"&Apply"};
            cmdRemove = new Button {Location = new Point(93, 104), Size = new Size(75, 23), TabIndex = 4, Text = @"&Remove"};
            cmdClose = new Button {Location = new Point(174, 104), Size = new Size(75, 23), TabIndex = 5, Text = @"&Close", DialogResult = DialogResult.Cancel};
            cmdColor.Click += cmdColor_Click;
            cmdApply.Click += cmdApply_Click;
            cmdRemove.Click += cmdRemove_Click;
            cmdClose.Click += cmdClose_Click;

            Controls.Add(new Label {Location = new Point(12, 15), AutoSize = true, Text = @"Start MD:"});
            Controls.Add(new Label {Location = new Point(12, 43), AutoSize = true, Text = @"End MD:"});
            Controls.Add(new Label {Location = new Point(12, 73), AutoSize = true, Text = @"Colour:"});
            Controls.AddRange(new Control[] {txtStartMD, txtEndMD, cmdColor, cmdApply, cmdRemove, cmdClose});

            AcceptButton = cmdApply;
            CancelButton = cmdClose;
            ClientSize = new Size(261, 139);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmColorSegment";
            StartPosition = FormStartPosition.Manual;
            Text = @"Color Segments";
        }
    }
}
