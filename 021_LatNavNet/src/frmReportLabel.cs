using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Reports;
using DRANEREL.Charting.Entity;
using LatNavNet.Custom.Classes;
using LatNavNet.Properties;

namespace LatNavNet
{
    /// <summary>
    /// Label editor of one report. A click on a chart hands over the track and either the label
    /// under the cursor (GraphLabel) or the clicked point (SetDataPoint); Save creates or changes
    /// the label through LabelEditService and redraws the track's labels, Delete removes it.
    /// </summary>
    internal class frmReportLabel : FormBase
    {
        private readonly LabelEditService _labelEditService = new LabelEditService();
        private VisualizerReport _vReport;
        private VisualizerTrack _track;
        private GraphLabel _graphLabel;
        private Font _labelFont = new Font("Microsoft Sans Serif", 8);
        /// <summary>
        /// Set while the lists are filled from code, so their change events do not act.
        /// </summary>
        private bool _filling;

        private ListBox lstLabels;
        private ComboBox cboTrack;
        private TextBox txtText;
        private TextBox txtX;
        private TextBox txtY;
        private CheckBox chkXY;
        private ComboBox cboGraph;
        private CheckBox chkConnected;
        private NumericUpDown nudOffset;
        private ComboBox cboOrientation;
        private ComboBox cboRotation;
        private ComboBox cboAlignment;
        private ComboBox cboBorder;
        private Button cmdFont;
        private Button cmdNew;
        private Button cmdSave;
        private Button cmdDelete;
        private Button cmdClose;

        public frmReportLabel(VisualizerReport vReport)
        {
            InitializeComponent();
            VReport = vReport;
            GraphLabel = null;
        }

        protected override Point? DefaultLocation => GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);

        public VisualizerReport VReport
        {
            get => _vReport;
            set
            {
                if (_vReport == value)
                {
                    return;
                }

                _vReport = value;
                _track = null;
                _graphLabel = null;
                ResetLists();
            }
        }

        /// <summary>
        /// A label being edited stays only while it belongs to the track set here.
        /// </summary>
        public VisualizerTrack Track
        {
            get => _track;
            set
            {
                var changed = value != _track;
                _track = value;
                _filling = true;
                cboTrack.SelectedItem = value;
                if (changed)
                {
                    cboGraph.Items.Clear();
                    cboGraph.Items.Add("(none)");
                    if (value != null)
                    {
                        cboGraph.Items.AddRange(value.VGraphs.Select(vg => vg.Graph).Cast<object>().ToArray());
                    }

                    cboGraph.SelectedIndex = 0;
                }

                _filling = false;
                if (_graphLabel != null && _graphLabel.TrackID != value?.TrackID)
                {
                    GraphLabel = null;
                }
            }
        }

        /// <summary>
        /// Null starts a new label at the current position.
        /// </summary>
        public GraphLabel GraphLabel
        {
            get => _graphLabel;
            set
            {
                _graphLabel = value;
                _filling = true;
                lstLabels.SelectedItem = value;
                _filling = false;
                cmdDelete.Enabled = value != null;
                if (value == null)
                {
                    txtText.Text = string.Empty;
                    return;
                }

                var location = new LabelLocation(value);
                var appearance = new LabelAppearance(value);
                txtText.Text = value.LabelText;
                SetDataPoint(new PointD(location.X, location.Y), location.IsXY);
                cboGraph.SelectedItem = cboGraph.Items.OfType<Graph>().FirstOrDefault(g => g.GraphID == value.GraphID) ?? cboGraph.Items[0];
                chkConnected.Checked = location.IsConnected;
                nudOffset.Value = Math.Max(nudOffset.Minimum, Math.Min(nudOffset.Maximum, location.Offset));
                cboOrientation.SelectedItem = location.Orientation;
                cboRotation.SelectedItem = location.Rotation;
                cboAlignment.SelectedItem = location.HorizontalAlignment;
                cboBorder.SelectedItem = appearance.Border;
                SetFont(appearance.Font);
            }
        }

        /// <summary>
        /// The position of the label: data coordinates, or chart pixels when isXY.
        /// </summary>
        public void SetDataPoint(PointD point, bool isXY)
        {
            txtX.Text = point.X.ToString("0.00", CultureInfo.CurrentCulture);
            txtY.Text = point.Y.ToString("0.00", CultureInfo.CurrentCulture);
            chkXY.Checked = isXY;
        }

        /// <summary>
        /// Refills the track list and the list of the report's labels, keeping the current choice.
        /// </summary>
        public void ResetLists()
        {
            _filling = true;
            cboTrack.Items.Clear();
            lstLabels.Items.Clear();
            if (_vReport != null)
            {
                cboTrack.Items.AddRange(_vReport.AllTracks.Cast<object>().ToArray());
                lstLabels.Items.AddRange(_vReport.AllTracks.SelectMany(vt => vt.Labels).Select(vl => vl.GraphLabel).Cast<object>().ToArray());
            }

            cboTrack.SelectedItem = _track;
            lstLabels.SelectedItem = _graphLabel;
            _filling = false;
            // A label deleted elsewhere (the chart's menu) is no longer edited here.
            if (_graphLabel != null && !lstLabels.Items.Contains(_graphLabel))
            {
                GraphLabel = null;
            }
        }

        private void SetFont(Font font)
        {
            _labelFont = font;
            cmdFont.Text = $@"{font.Name}, {font.SizeInPoints:0}";
        }

        private void lstLabels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_filling || !(lstLabels.SelectedItem is GraphLabel label))
            {
                return;
            }

            Track = _vReport.AllTracks.FirstOrDefault(vt => vt.TrackID == label.TrackID);
            GraphLabel = label;
        }

        private void cboTrack_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_filling)
            {
                Track = cboTrack.SelectedItem as VisualizerTrack;
            }
        }

        private void cmdFont_Click(object sender, EventArgs e)
        {
            using (var dialog = new FontDialog {Font = _labelFont})
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SetFont(dialog.Font);
                }
            }
        }

        private void cmdNew_Click(object sender, EventArgs e)
        {
            GraphLabel = null;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            if (_track == null || txtText.Text.Length == 0 ||
                !double.TryParse(txtX.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var x) ||
                !double.TryParse(txtY.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var y))
            {
                MessageBox.Show(@"Choose a track, type the text and give the position (click the chart).", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var location = new LabelLocation
            {
                AttachedToGraph = cboGraph.SelectedItem as Graph,
                IsXY = chkXY.Checked,
                X = x,
                Y = y,
                IsConnected = chkConnected.Checked,
                Offset = (short) nudOffset.Value,
                Orientation = (LabelOrientation) cboOrientation.SelectedItem,
                Rotation = (LabelRotation) cboRotation.SelectedItem,
                HorizontalAlignment = (LabelHorizontalAlignment) cboAlignment.SelectedItem
            };
            var appearance = new LabelAppearance {Font = _labelFont, Border = (LabelBorderType) cboBorder.SelectedItem};

            if (_graphLabel == null)
            {
                _graphLabel = _labelEditService.CreateGraphLabel(_track.TrackID, txtText.Text, location.IsXY, x, y);
                _track.Labels.Add(new VisualizerLabel(_graphLabel, _track, _vReport));
            }

            _labelEditService.SetLabelAttributes(_graphLabel, txtText.Text, location, appearance);
            _track.RestoreLabels(new BuildChartOptions
            {
                ShowLegend = Settings.Default.ShowLegends,
                ShowShading = Settings.Default.ShowShading,
                ShowLabels = Settings.Default.ShowLabels
            });
            ResetLists();
            cmdDelete.Enabled = true;
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            if (_graphLabel == null ||
                MessageBox.Show($@"Delete label ""{_graphLabel.LabelText}""?", @"Delete Label?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            _labelEditService.DeleteLabel(_vReport.Report.LateralID, _graphLabel.GraphLabelID);
            var track = _vReport.AllTracks.FirstOrDefault(vt => vt.TrackID == _graphLabel.TrackID);
            var vLabel = track?.GetLabel(_graphLabel.GraphLabelID);
            if (vLabel != null)
            {
                track.Labels.Remove(vLabel);
                vLabel.RemoveFromChart();
            }

            GraphLabel = null;
            ResetLists();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// An enum list holds every value of the enum, so stored values show as they are.
        /// </summary>
        private static ComboBox NewEnumCombo(Type enumType, int top)
        {
            var combo = new ComboBox {Location = new Point(300, top), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList};
            combo.Items.AddRange(Enum.GetValues(enumType).Cast<object>().ToArray());
            combo.SelectedIndex = 0;
            return combo;
        }

        private void AddCaption(string text, int top)
        {
            Controls.Add(new Label {Location = new Point(220, top + 3), AutoSize = true, Text = text});
        }

        private void InitializeComponent()
        {
            lstLabels = new ListBox {Location = new Point(12, 12), Size = new Size(196, 316), DisplayMember = "Description", IntegralHeight = false};
            cboTrack = new ComboBox {Location = new Point(300, 12), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "TrackWithAxisName"};
            txtText = new TextBox {Location = new Point(300, 40), Size = new Size(200, 20)};
            txtX = new TextBox {Location = new Point(300, 68), Size = new Size(70, 20)};
            txtY = new TextBox {Location = new Point(376, 68), Size = new Size(70, 20)};
            chkXY = new CheckBox {Location = new Point(452, 68), AutoSize = true, Text = @"Pixels"};
            cboGraph = new ComboBox {Location = new Point(300, 96), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name"};
            chkConnected = new CheckBox {Location = new Point(300, 124), AutoSize = true, Text = @"Connected, offset"};
            nudOffset = new NumericUpDown {Location = new Point(420, 123), Size = new Size(60, 20), Maximum = short.MaxValue};
            cboOrientation = NewEnumCombo(typeof(LabelOrientation), 152);
            cboRotation = NewEnumCombo(typeof(LabelRotation), 180);
            cboAlignment = NewEnumCombo(typeof(LabelHorizontalAlignment), 208);
            cboBorder = NewEnumCombo(typeof(LabelBorderType), 236);
            cmdFont = new Button {Location = new Point(300, 264), Size = new Size(200, 23)};
            cmdNew = new Button {Location = new Point(182, 305), Size = new Size(75, 23), Text = @"&New"};
            cmdSave = new Button {Location = new Point(263, 305), Size = new Size(75, 23), Text = @"&Save"};
            cmdDelete = new Button {Location = new Point(344, 305), Size = new Size(75, 23), Text = @"&Delete"};
            cmdClose = new Button {Location = new Point(425, 305), Size = new Size(75, 23), Text = @"&Close", DialogResult = DialogResult.Cancel};
            cboGraph.Items.Add("(none)");
            lstLabels.SelectedIndexChanged += lstLabels_SelectedIndexChanged;
            cboTrack.SelectedIndexChanged += cboTrack_SelectedIndexChanged;
            cmdFont.Click += cmdFont_Click;
            cmdNew.Click += cmdNew_Click;
            cmdSave.Click += cmdSave_Click;
            cmdDelete.Click += cmdDelete_Click;
            cmdClose.Click += cmdClose_Click;
            SetFont(_labelFont);

            AddCaption(@"Track:", 12);
            AddCaption(@"Text:", 40);
            AddCaption(@"X, Y:", 68);
            AddCaption(@"Attach to:", 96);
            AddCaption(@"Compass:", 152);
            AddCaption(@"Rotation:", 180);
            AddCaption(@"Alignment:", 208);
            AddCaption(@"Border:", 236);
            AddCaption(@"Font:", 264);
            Controls.AddRange(new Control[]
            {
                lstLabels, cboTrack, txtText, txtX, txtY, chkXY, cboGraph, chkConnected, nudOffset,
                cboOrientation, cboRotation, cboAlignment, cboBorder, cmdFont, cmdNew, cmdSave, cmdDelete, cmdClose
            });

            CancelButton = cmdClose;
            ClientSize = new Size(512, 340);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmReportLabel";
            StartPosition = FormStartPosition.Manual;
            Text = @"Labels";
        }
    }
}
