using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DRANEREL.Application.Rest;

namespace LatNavNet
{
    /// <summary>
    /// Help → About: the program's name and version, the chart and ribbon library's version and the
    /// server in use.
    /// </summary>
    public class frmAbout : FormBase
    {
        private Label lblProduct;
        private Label lblVersion;
        private Label lblC1Version;
        private Label lblServer;
        private Button cmdOK;

        public frmAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The version of this program (its assembly version).
        /// </summary>
        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// The version of the ComponentOne library the ribbon and charts come from.
        /// </summary>
        public static string GetC1Version()
        {
            return typeof(C1.Win.C1Ribbon.C1Ribbon).Assembly.GetName().Version.ToString();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            lblProduct.Text = PublicDef.CAPTIONSTR;
            lblVersion.Text = "Version " + GetVersion();
            lblC1Version.Text = "ComponentOne version " + GetC1Version();
            lblServer.Text = "Server: " + RestClientService.WDMSUrl;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lblProduct = new Label { Location = new Point(12, 12), Size = new Size(320, 24), Font = new Font(Font.FontFamily, 12F, FontStyle.Bold) };
            lblVersion = new Label { Location = new Point(12, 44), Size = new Size(320, 20) };
            lblC1Version = new Label { Location = new Point(12, 66), Size = new Size(320, 20) };
            lblServer = new Label { Location = new Point(12, 88), Size = new Size(320, 20) };
            cmdOK = new Button { Text = "OK", Location = new Point(257, 118), Size = new Size(75, 23) };
            cmdOK.Click += cmdOK_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblProduct, lblVersion, lblC1Version, lblServer, cmdOK });
            AcceptButton = cmdOK;
            CancelButton = cmdOK;
            ClientSize = new Size(344, 153);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAbout";
            StartPosition = FormStartPosition.CenterParent;
            Text = "About LatNavNET";
            Load += frmAbout_Load;
            ResumeLayout(false);
        }
    }
}
