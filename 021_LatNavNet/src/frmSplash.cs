/*
 * Splash form that fills in its version label on load. It then closes when the two-second timer
 * ticks or when the form or any of its labels is clicked, whichever comes first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LatNavNet
{
    /// <summary>
    /// The start-up screen: the program's name and version. It is shown modal and closes itself
    /// after a moment, or at a click.
    /// </summary>
    public class frmSplash : FormBase
    {
        private Label lblProduct;
        private Label lblVersion;
        private Label lblStatus;
        private Timer tmrClose;

        public frmSplash()
        {
            InitializeComponent();
        }

        private void frmSplash_Load(object sender, EventArgs e)
        {
            lblVersion.Text = "Version " + frmAbout.GetVersion();
            tmrClose.Enabled = true;
        }

        private void Splash_Close(object sender, EventArgs e)
        {
            // The timer is stopped first so that a later tick cannot call Close again on the
            // closing form.
            tmrClose.Enabled = false;
            Close();
        }

        private void InitializeComponent()
        {
            lblProduct = new Label { Text = PublicDef.CAPTIONSTR, Location = new Point(20, 40), Size = new Size(380, 40), Font = new Font(Font.FontFamily, 22F, FontStyle.Bold), ForeColor = Color.White };
            lblVersion = new Label { Location = new Point(22, 90), Size = new Size(380, 20), ForeColor = Color.White };
            lblStatus = new Label { Text = "Starting...", Location = new Point(22, 150), Size = new Size(380, 20), ForeColor = Color.Silver };
            tmrClose = new Timer { Interval = 2000 };
            tmrClose.Tick += Splash_Close;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblProduct, lblVersion, lblStatus });
            foreach (Control c in Controls) c.Click += Splash_Close;
            Click += Splash_Close;
            BackColor = Color.FromArgb(70, 70, 70);
            ClientSize = new Size(420, 190);
            FormBorderStyle = FormBorderStyle.None;
            Name = "frmSplash";
            StartPosition = FormStartPosition.CenterScreen;
            Text = PublicDef.CAPTIONSTR;
            Load += frmSplash_Load;
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tmrClose.Dispose();
            base.Dispose(disposing);
        }
    }
}
