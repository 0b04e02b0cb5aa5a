/*
 * Checks that user name, password and server are filled in and that the server is an absolute URI.
 * It then stores the address in RestClientService.WDMSUrl before verifying the credentials through
 * MainSupport. A rejected login clears the password and keeps the form open. Ok becomes true only
 * on the path that accepts the user and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRANEREL.Application.Rest;

namespace LatNavNet
{
    /// <summary>
    /// Logs the user in to the WDMS server (or, with a checked-out licence, against the password
    /// kept locally). Ok tells the caller whether the login went through.
    /// </summary>
    public class frmLogin : FormBase
    {
        private Label lblUserName;
        private Label lblPassword;
        private Label lblServer;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private TextBox txtServer;
        private Button cmdOK;
        private Button cmdCancel;

        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True once the user is logged in.
        /// </summary>
        public bool Ok { get; private set; }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            // Prefilled with the address currently in use, so the user normally only retypes it to
            // change servers.
            txtServer.Text = RestClientService.WDMSUrl;
        }

        private async void cmdOK_Click(object sender, EventArgs e)
        {
            var userName = txtUserName.Text.Trim();
            var server = txtServer.Text.Trim();

            if (userName.Length == 0 || txtPassword.Text.Length == 0 || server.Length == 0)
            {
                MessageBox.Show("Please enter your user name, password and server.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Uri serverUri;
            if (!Uri.TryCreate(server, UriKind.Absolute, out serverUri))
            {
                MessageBox.Show(server + " is not a valid server address.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            RestClientService.WDMSUrl = serverUri.ToString();

            cmdOK.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                var info = await MainSupport.CheckUserPasswordAsync(userName, txtPassword.Text);

                // A null result and a rejected user level are handled the same way: the password
                // is cleared and focused for a retry, and Ok stays false.
                if (info == null || !MainSupport.SetUserLevel(info))
                {
                    txtPassword.Clear();
                    txtPassword.Focus();
                    return;
                }

                Ok = true;
                Close();
            }
            finally
            {
                // Runs on success, early return and exception alike, so the button is never left
                // disabled or the cursor left busy.
                Cursor = Cursors.Default;
                cmdOK.Enabled = true;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Ok is set to false explicitly, so Cancel after an earlier attempt still reports no
            // login.
            Ok = false;
            Close();
        }

        private void InitializeComponent()
        {
            lblUserName = new Label { Text = "User name:", Location = new Point(12, 15), Size = new Size(80, 20) };
            txtUserName = new TextBox { Location = new Point(98, 12), Size = new Size(250, 20), TabIndex = 0 };
            lblPassword = new Label { Text = "Password:", Location = new Point(12, 41), Size = new Size(80, 20) };
            txtPassword = new TextBox { Location = new Point(98, 38), Size = new Size(250, 20), UseSystemPasswordChar = true, TabIndex = 1 };
            lblServer = new Label { Text = "Server:", Location = new Point(12, 67), Size = new Size(80, 20) };
            txtServer = new TextBox { Location = new Point(98, 64), Size = new Size(250, 20), TabIndex = 2 };
            cmdOK = new Button { Text = "&Login", Location = new Point(192, 98), Size = new Size(75, 23), TabIndex = 3 };
            cmdCancel = new Button { Text = "&Cancel", Location = new Point(273, 98), Size = new Size(75, 23), TabIndex = 4 };
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += cmdCancel_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblUserName, txtUserName, lblPassword, txtPassword, lblServer, txtServer, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(360, 133);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "frmLogin";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "LatNavNET Login";
            TopMost = true;
            Load += frmLogin_Load;
            ResumeLayout(false);
        }
    }
}
