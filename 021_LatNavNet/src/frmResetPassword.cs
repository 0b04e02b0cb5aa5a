/*
 * Asks for the new password twice and, on OK, sends the old and new values in one PUT to the
 * server's current-user password endpoint with the stored Basic token. NewPassword is set only
 * after that call returns without an exception, so the caller should read it after the dialog
 * closes. An empty value there means Cancel, a closed window or a change that did not go through.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRANEREL.Application.Rest;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// Shown when the server asks the user to change the password: the new password is set on the
    /// server and handed back in NewPassword (empty when the user gives up or the change fails).
    /// </summary>
    public class frmResetPassword : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmResetPassword));

        /// <summary>
        /// The password the user logged in with, sent as OldPassword in the request body.
        /// </summary>
        private readonly string _currentPassword;
        private Label lblInfo;
        private Label lblNewPassword;
        private Label lblConfirm;
        private TextBox txtNewPassword;
        private TextBox txtConfirm;
        private Button cmdOK;
        private Button cmdCancel;

        public frmResetPassword(string currentPassword)
        {
            _currentPassword = currentPassword;
            InitializeComponent();
        }

        /// <summary>
        /// The password now valid on the server; empty when it was not changed.
        /// </summary>
        public string NewPassword { get; private set; } = string.Empty;

        private async void cmdOK_Click(object sender, EventArgs e)
        {
            // An empty first box or any mismatch stops here before anything is sent. For example,
            // "abc" and "abd" show the message and leave both boxes as typed.
            if (txtNewPassword.Text.Length == 0 || txtNewPassword.Text != txtConfirm.Text)
            {
                MessageBox.Show("Please enter the new password twice.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Disabled across the await so that a second click or Enter cannot send a second
            // request while the first is still running.
            cmdOK.Enabled = false;
            try
            {
                using (var rest = new RestData(PublicDef.BasicAuthToken))
                {
                    await rest.PutAsync("api/v1/users/current/password",
                        new { OldPassword = _currentPassword, NewPassword = txtNewPassword.Text, ConfirmPassword = txtConfirm.Text });
                }

                NewPassword = txtNewPassword.Text;
                Close();
            }
            catch (Exception ex)
            {
                // Any failure of the request ends up here. NewPassword stays empty and the dialog
                // stays open for another try.
                Logger.Error(ex);
                MessageBox.Show("The server did not change the password.  Please try again.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                cmdOK.Enabled = true;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lblInfo = new Label { Text = "Your password has to be changed before you can log in.", Location = new Point(12, 12), Size = new Size(340, 20) };
            lblNewPassword = new Label { Text = "New password:", Location = new Point(12, 41), Size = new Size(100, 20) };
            txtNewPassword = new TextBox { Location = new Point(118, 38), Size = new Size(230, 20), UseSystemPasswordChar = true, TabIndex = 0 };
            lblConfirm = new Label { Text = "Confirm:", Location = new Point(12, 67), Size = new Size(100, 20) };
            txtConfirm = new TextBox { Location = new Point(118, 64), Size = new Size(230, 20), UseSystemPasswordChar = true, TabIndex = 1 };
            cmdOK = new Button { Text = "&OK", Location = new Point(192, 98), Size = new Size(75, 23), TabIndex = 2 };
            cmdCancel = new Button { Text = "&Cancel", Location = new Point(273, 98), Size = new Size(75, 23), TabIndex = 3 };
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += cmdCancel_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblInfo, lblNewPassword, txtNewPassword, lblConfirm, txtConfirm, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(360, 133);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmResetPassword";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Change Password";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
