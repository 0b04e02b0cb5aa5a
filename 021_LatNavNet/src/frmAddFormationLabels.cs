using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Reports;
using LatNavNet.Custom.Classes;
using LatNavNet.Properties;

namespace LatNavNet
{
    /// <summary>
    /// Puts one label per primary formation top on a track of the report, all at the Y typed
    /// here; the labels are made or reset by LabelEditService.CreateOrGetFormationLabels.
    /// </summary>
    internal class frmAddFormationLabels : FormBase
    {
        private readonly LabelEditService _labelEditService = new LabelEditService();
        private readonly VisualizerReport _vReport;

        private ComboBox cboTrack;
        private TextBox txtY;
        private Button cmdOK;
        private Button cmdCancel;

        public frmAddFormationLabels(VisualizerReport vReport)
        {
            _vReport = vReport;
            InitializeComponent();
            cboTrack.Items.AddRange(_vReport.AllTracks.Where(vt => vt.Chart != null).Cast<object>().ToArray());
            if (cboTrack.Items.Count > 0)
            {
                cboTrack.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The Y box starts in the middle of the chosen track's Y axis.
        /// </summary>
        private void cboTrack_SelectedIndexChanged(object sender, EventArgs e)
        {
            var scale = (cboTrack.SelectedItem as VisualizerTrack)?.GetYScaleFromChart();
            if (scale != null)
            {
                txtY.Text = ((scale.Min + scale.Max) / 2).ToString("0.00", CultureInfo.CurrentCulture);
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (!(cboTrack.SelectedItem is VisualizerTrack track))
            {
                MessageBox.Show(@"Choose a track.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!double.TryParse(txtY.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var y))
            {
                MessageBox.Show(@"Enter the Y value for the labels.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var labels = _labelEditService.CreateOrGetFormationLabels(_vReport.Report.LateralID, track.TrackID, y);

            // A label that was already on the track is replaced by the one just saved.
            foreach (var graphLabel in labels)
            {
                var old = track.GetLabel(graphLabel.GraphLabelID);
                if (old != null)
                {
                    track.Labels.Remove(old);
                }

                track.Labels.Add(new VisualizerLabel(graphLabel, track, _vReport));
            }

            track.RestoreLabels(new BuildChartOptions
            {
                ShowLegend = Settings.Default.ShowLegends,
                ShowShading = Settings.Default.ShowShading,
                ShowLabels = Settings.Default.ShowLabels
            });
            if (modMain.FrmReportLabel?.Visible ?? false)
            {
                modMain.FrmReportLabel.ResetLists();
            }

            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            cboTrack = new ComboBox {Location = new Point(70, 12), Size = new Size(220, 21), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "TrackWithAxisName", TabIndex = 0};
            txtY = new TextBox {Location = new Point(70, 40), Size = new Size(90, 20), TabIndex = 1};
            cmdOK = new Button {Location = new Point(134, 72), Size = new Size(75, 23), TabIndex = 2, Text = @"&OK"};
            cmdCancel = new Button {Location = new Point(215, 72), Size = new Size(75, 23), TabIndex = 3, Text = @"&Cancel", DialogResult = DialogResult.Cancel};
            cboTrack.SelectedIndexChanged += cboTrack_SelectedIndexChanged;
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += cmdCancel_Click;

            Controls.Add(new Label {Location = new Point(12, 15), AutoSize = true, Text = @"Track:"});
            Controls.Add(new Label {Location = new Point(12, 43), AutoSize = true, Text = @"Label Y:"});
            Controls.AddRange(new Control[] {cboTrack, txtY, cmdOK, cmdCancel});

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(302, 107);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAddFormationLabels";
            StartPosition = FormStartPosition.CenterParent;
            Text = @"Add Formation Labels";
        }
    }
}
