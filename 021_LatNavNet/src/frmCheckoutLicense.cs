/*
 * Sends the server a check-out request for the current client licence, carrying the chosen
 * check-in date, the user login and the machine profile hash. On success it records the returned
 * values in the locally stored licence. A refusal or an exception is logged and shown and leaves
 * the form open, and only a successful save closes it. The OK button stays disabled while the
 * request is awaited and is re-enabled in every outcome.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Windows.Forms;
using DeployLX.Licensing.v5;
using DRANEREL.Application.Rest;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Licensing.DataAccess;
using ClientLicense = DRANEREL.Licensing.Entity.ClientLicense;
using DRANEREL.Rest.Model.License;
using log4net;
using RestLicense = DRANEREL.Rest.Model.License.License;

namespace LatNavNet
{
    /// <summary>
    /// Asks the server to check the licence in use out to this machine until a check-in date, so
    /// the program can run offline. Only the server grants it.
    /// </summary>
    public class frmCheckoutLicense : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmCheckoutLicense));

        private Label lblInfo;
        private Label lblCheckIn;
        private DateTimePicker dtpCheckIn;
        private Button cmdOK;
        private Button cmdCancel;

        public frmCheckoutLicense()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is an async void event handler that nothing awaits, so every failure has to be
        /// caught inside it.
        /// </summary>
        private async void cmdOK_Click(object sender, EventArgs e)
        {
            // Taking .Date drops the time of day, so only the picked calendar date is sent.
            var checkOut = new LicenseCheckOut
            {
                LicenseID = PublicDef.ClientLicense.LicenseID,
                IsCheckedOut = true,
                CheckInDate = dtpCheckIn.Value.Date,
                UserLogin = PublicDef.gUserLogonID,
                MachineProfileHash = MachineProfile.Profile.Hash
            };

            // This stops a second click from sending another request while the first one is still
            // awaited.
            cmdOK.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                RestLicense license;
                using (var client = new RestClientService().GetHttpClient(PublicDef.BasicAuthToken))
                {
                    var response = await client.PutAsJsonAsync(string.Format("api/v1/licenses/{0}/checkout", checkOut.LicenseID), checkOut);
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.WarnFormat("The server refused the licence check-out ({0}): {1}", response.StatusCode, await response.Content.ReadAsStringAsync());
                        MessageBox.Show("The server did not check the licence out to this machine.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // This return still runs the finally block, so the cursor and the button
                        // are restored.
                        return;
                    }
                    license = await response.Content.ReadAsAsync<RestLicense>();
                }

                var clientLicense = PublicDef.ClientLicense;
                clientLicense.IsCheckedOut = true;
                // The server's values take precedence. If the server sends no expiry, the chosen
                // check-in date is stored, and if it sends no XML, the existing XML is kept.
                clientLicense.ClientLicenseExpirationDate = license.DateLicenseExpiration ?? checkOut.CheckInDate;
                clientLicense.LicenseXML = license.LicenseXML ?? clientLicense.LicenseXML;
                clientLicense.UpdateDate = DateTime.Now;
                clientLicense.ChangeState = ChangeState.Modified;
                // The local record is written only after the server has accepted the check-out.
                new LicensingRepository<ClientLicense>().Save(clientLicense);

                MessageBox.Show(string.Format("The licence is checked out to this machine until {0:d}.", clientLicense.ClientLicenseExpirationDate), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show("The licence could not be checked out: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor = Cursors.Default;
                cmdOK.Enabled = true;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The picker allows dates from tomorrow onward and starts one week ahead.
        /// </summary>
        private void InitializeComponent()
        {
            lblInfo = new Label { Text = "Check the licence out to this machine to work without the server.", Location = new Point(12, 12), Size = new Size(360, 20) };
            lblCheckIn = new Label { Text = "Check in by:", Location = new Point(12, 43), Size = new Size(90, 20) };
            dtpCheckIn = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(108, 40), Size = new Size(120, 20), MinDate = DateTime.Today.AddDays(1), Value = DateTime.Today.AddDays(7), TabIndex = 0 };
            cmdOK = new Button { Text = "Check &Out", Location = new Point(216, 76), Size = new Size(75, 23), TabIndex = 1 };
            cmdCancel = new Button { Text = "&Cancel", Location = new Point(297, 76), Size = new Size(75, 23), TabIndex = 2 };
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += cmdCancel_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblInfo, lblCheckIn, dtpCheckIn, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(384, 111);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCheckoutLicense";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Check Out Licence";
            ResumeLayout(false);
        }
    }
}
