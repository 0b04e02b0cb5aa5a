/*
 * Always-on-top popup for one notification. On load it moves to the bottom-right of the primary
 * screen's working area, uses the well name as its title and shows the message as link text. A
 * one-second timer alternates the background between two greens. Clicking the link opens the
 * server URL for the two recommendation types and the assigned-wells window for all others, then
 * closes the popup. Notification must be set before the form loads, since Load reads it.
 */
using System;
using System.Windows.Forms;
using General.Utilities;
using DRANEREL.Application.Notification;
using DRANEREL.Application.Rest;

namespace LatNavNet
{
    public partial class frmNotificationAlert : BaseTransparentForm
    {
        private bool _changeFormColor = true;
        private string _message = "You have notifications";
        public DRANEREL.Application.Notification.Notification Notification { private get; set; }

        public frmNotificationAlert() : base(true)
        {
            InitializeComponent();
        }

        private void Notification_Load(object sender, EventArgs e)
        {
            _message = Notification.Message;
            var xMax = Screen.PrimaryScreen.WorkingArea.Width;
            var yMax = Screen.PrimaryScreen.WorkingArea.Height;
            // Example: a 1920×1040 working area and a 282×129 form give Left 1638 and Top 911.
            Left = xMax - Width;
            Top = yMax - Height;
            Text = Notification.WellName;
            _timer1.Enabled = true;
            _linkLabel1.Text = _message;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick shows the colour chosen by the flag and then flips the flag, so the
            // colours alternate once per second.
            BackColor = _changeFormColor ? System.Drawing.Color.Green : System.Drawing.Color.LightGreen;

            _changeFormColor = !_changeFormColor;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            switch (Notification.NotificationType)
            {
                case NotificationType.LatNavNetRecommendation:
                    System.Diagnostics.Process.Start(RestClientService.WDMSUrl);
                    break;
                case NotificationType.WellDipLogRecommendationUpdate:
                    System.Diagnostics.Process.Start(RestClientService.WDMSUrl);
                    break;
                default:
                    MainSupport.CheckAssignedWells();
                    break;
            }

            Close();
        }
    }
}
