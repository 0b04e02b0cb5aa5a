/*
 * Renders one track's chart into a bitmap of the size set in the two boxes and writes it as a PNG,
 * JPEG or BMP file. The track is found by report ID and position among the open chart displays.
 * The constructor clamps the proposed size into the boxes' range. Export looks the chart up again
 * at click time, asks for a file name, draws, saves and then closes the form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace LatNavNet
{
    /// <summary>
    /// Saves the chart of one track of an open report as an image file of the chosen size.
    /// </summary>
    internal class frmChartExport : FormBase
    {
        /// <summary>
        /// The order matches the three entries of the save dialog's filter, because the chosen
        /// FilterIndex picks from this array.
        /// </summary>
        private static readonly ImageFormat[] Formats = { ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Bmp };

        private readonly Guid _reportId;
        private readonly short _position;

        private NumericUpDown numWidth;
        private NumericUpDown numHeight;

        public frmChartExport(Guid reportId, short position, int width, int height)
        {
            _reportId = reportId;
            _position = position;
            InitializeComponent();
            // Setting Value outside 50–10000 would throw, so a width of 20 becomes 50 and 12000
            // becomes 10000. InitializeComponent has to run first because it creates the boxes.
            numWidth.Value = Math.Min(numWidth.Maximum, Math.Max(numWidth.Minimum, width));
            numHeight.Value = Math.Min(numHeight.Maximum, Math.Max(numHeight.Minimum, height));
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void cmdExport_Click(object sender, EventArgs e)
        {
            var chart = modMain.FrmChartsDisplayList.FirstOrDefault(cd => cd.VReport.ReportID == _reportId)?
                .VReport.AllTracks.FirstOrDefault(t => t.Track.PositionOnReport == _position)?.Chart;
            // If the report or track is no longer open, the click does nothing and the form stays
            // open.
            if (chart == null)
            {
                return;
            }

            var size = new Size((int)numWidth.Value, (int)numHeight.Value);
            using (var dlgSave = new SaveFileDialog { Filter = "PNG image (*.png)|*.png|JPEG image (*.jpg)|*.jpg|Bitmap image (*.bmp)|*.bmp", FileName = "Chart.png" })
            {
                if (dlgSave.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // The bitmap (up to 10000 x 10000) is allocated only once a file is chosen.
                using (var bitmap = new Bitmap(size.Width, size.Height))
                {
                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        // A new bitmap starts out transparent, so clearing it to white gives JPEG
                        // and BMP files a white background.
                        graphics.Clear(Color.White);
                        chart.Draw(graphics, new Rectangle(Point.Empty, size));
                    }
                    // FilterIndex is 1-based: choosing JPEG gives 2, which selects Formats[1].
                    bitmap.Save(dlgSave.FileName, Formats[dlgSave.FilterIndex - 1]);
                }
            }
            // Cancelling the save dialog returns earlier, so the form closes only after a file has
            // been written.
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Controls.Add(new Label { Text = "Width (pixels):", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "Height (pixels):", AutoSize = true, Location = new Point(12, 45) });
            numWidth = new NumericUpDown { Name = "numWidth", Minimum = 50, Maximum = 10000, Location = new Point(110, 12), Size = new Size(80, 20) };
            numHeight = new NumericUpDown { Name = "numHeight", Minimum = 50, Maximum = 10000, Location = new Point(110, 42), Size = new Size(80, 20) };
            var cmdExport = new Button { Name = "cmdExport", Text = "Export...", Location = new Point(34, 75), Size = new Size(75, 23) };
            cmdExport.Click += cmdExport_Click;
            var cmdCancel = new Button { Name = "cmdCancel", Text = "Cancel", Location = new Point(115, 75), Size = new Size(75, 23) };
            cmdCancel.Click += cmdCancel_Click;
            Controls.AddRange(new Control[] { numWidth, numHeight, cmdExport, cmdCancel });
            AcceptButton = cmdExport;
            CancelButton = cmdCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(204, 110);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmChartExport";
            Text = "Export Chart to Image";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
