using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Charting;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    /// <summary>
    /// X and Y scale of one track of a chart window. Apply goes through frmChartsDisplay's scale
    /// setters, so a horizontal track's X scale is shared by the report, a vertical track's Y scale
    /// likewise, and the scales are kept on the track.
    /// </summary>
    internal class frmReportScale : FormBase
    {
        private readonly frmChartsDisplay _chartForm;
        private readonly VisualizerTrack _track;

        private ComboBox cmbTracks;
        private TextBox[] _xBoxes;
        private TextBox[] _yBoxes;
        private CheckBox chkXInverted;
        private CheckBox chkYInverted;
        private Button cmdApply;
        private Button cmdClose;

        public frmReportScale(frmChartsDisplay chartForm, VisualizerTrack track = null)
        {
            _chartForm = chartForm;
            _track = track;
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);

        private VisualizerTrack SelectedTrack => cmbTracks.SelectedItem as VisualizerTrack;

        private void frmReportScale_Load(object sender, EventArgs e)
        {
            // Horizontal tracks come first, because false sorts before true on IsVertical. Within
            // each group, tracks follow their position on the report.
            var tracks = _chartForm.VReport.AllTracks.OrderBy(t => t.IsVertical).ThenBy(t => t.Track.PositionOnReport).ToList();
            cmbTracks.DataSource = tracks;
            cmbTracks.DisplayMember = "TrackWithAxisName";
            // Without a given track the first one is selected. With no tracks at all nothing is
            // selected, and ShowScales then leaves the boxes empty.
            cmbTracks.SelectedItem = _track ?? tracks.FirstOrDefault();
            ShowScales();
        }

        private void cmbTracks_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowScales();
        }

        private void ShowScales()
        {
            var track = SelectedTrack;
            if (track == null)
            {
                return;
            }
            ShowScale(track.Scale.XScale, _xBoxes, chkXInverted);
            ShowScale(track.Scale.YScale, _yBoxes, chkYInverted);
        }

        /// <summary>
        /// The boxes are in the order Min, Max, Major, Minor. That order matches the column headers
        /// and the indices ReadScale uses.
        /// </summary>
        private static void ShowScale(Scale scale, TextBox[] boxes, CheckBox inverted)
        {
            boxes[0].Text = $"{scale.Min}";
            boxes[1].Text = $"{scale.Max}";
            boxes[2].Text = $"{scale.Major}";
            boxes[3].Text = $"{scale.Minor}";
            inverted.Checked = scale.Inverted;
        }

        /// <summary>
        /// Null, after a message, when a box is not a number or Min is not below Max.
        /// </summary>
        private static Scale ReadScale(string axis, TextBox[] boxes, CheckBox inverted)
        {
            var values = new double[boxes.Length];
            for (var i = 0; i < boxes.Length; i++)
            {
                // Parsing uses the current culture, as ShowScale's formatting does, so the values
                // shown read back the same.
                if (!double.TryParse(boxes[i].Text, out values[i]))
                {
                    boxes[i].Focus();
                    MessageBox.Show($"Please enter a numeric value for the {axis} axis.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
            }
            // Only Min below Max is checked. Major and Minor are taken as parsed, zero and
            // negative included.
            if (values[0] >= values[1])
            {
                boxes[0].Focus();
                MessageBox.Show($"{axis} Axis Min must be less than {axis} Axis Max.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
            return new Scale { Min = values[0], Max = values[1], Major = values[2], Minor = values[3], Inverted = inverted.Checked };
        }

        private void cmdApply_Click(object sender, EventArgs e)
        {
            var track = SelectedTrack;
            var xScale = ReadScale("X", _xBoxes, chkXInverted);
            // Y is read only once X is valid, so at most one message shows and focus lands on the
            // first bad box.
            var yScale = xScale == null ? null : ReadScale("Y", _yBoxes, chkYInverted);
            // The track is checked after the boxes, so a bad value is still reported when no track
            // is selected.
            if (track == null || yScale == null)
            {
                return;
            }
            frmChartsDisplay.SetXScaleSettings(_chartForm, track, xScale);
            frmChartsDisplay.SetYScaleSettings(_chartForm, track, yScale);
            // The scales are already applied at this point, so the button no longer cancels
            // anything. It still only closes the form.
            cmdClose.Text = "Close";
            // Re-reads the selected track's scales, so the boxes show what the setters stored.
            ShowScales();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            cmbTracks = new ComboBox { Name = "cmbTracks", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(60, 12), Size = new Size(330, 21) };
            cmbTracks.SelectedIndexChanged += cmbTracks_SelectedIndexChanged;
            Controls.Add(new Label { Text = "Track:", AutoSize = true, Location = new Point(12, 15) });
            var headers = new[] { "Min", "Max", "Major", "Minor" };
            for (var i = 0; i < headers.Length; i++)
            {
                Controls.Add(new Label { Text = headers[i], AutoSize = true, Location = new Point(60 + i * 70, 45) });
            }
            _xBoxes = AddScaleRow("X Axis:", 65, out chkXInverted);
            _yBoxes = AddScaleRow("Y Axis:", 95, out chkYInverted);
            cmdApply = new Button { Name = "cmdApply", Text = "Apply", Location = new Point(234, 130), Size = new Size(75, 23) };
            cmdApply.Click += cmdApply_Click;
            cmdClose = new Button { Name = "cmdClose", Text = "Cancel", Location = new Point(315, 130), Size = new Size(75, 23) };
            cmdClose.Click += cmdClose_Click;
            Controls.AddRange(new Control[] { cmbTracks, cmdApply, cmdClose });
            AcceptButton = cmdApply;
            CancelButton = cmdClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(420, 165);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmReportScale";
            Text = "Change Scales";
            Load += frmReportScale_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        private TextBox[] AddScaleRow(string caption, int y, out CheckBox inverted)
        {
            Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(12, y + 3) });
            // The boxes sit at x = 60, 130, 200 and 270, under the headers placed at 60 + i * 70.
            var boxes = Enumerable.Range(0, 4).Select(i => new TextBox { Location = new Point(60 + i * 70, y), Size = new Size(64, 20) }).ToArray();
            Controls.AddRange(boxes);
            inverted = new CheckBox { Text = "Inverted", AutoSize = true, Location = new Point(340, y + 2) };
            Controls.Add(inverted);
            return boxes;
        }
    }
}
