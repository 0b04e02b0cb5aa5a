/*
 * Logs for the main form and repaints _client whenever the form is resized or scrolled; each
 * handler does nothing until _client has been set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace LatNavNet
{
    partial class frmMain
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmMain));

        private delegate void SetTextCallback(string text, Color color);

        // this is to stop scroll bar artifacts when dragging mdi padlock window.
        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Guarded because Resize can fire before _client exists.
            if (_client != null)
                _client.Invalidate();
        }

        private void frmMain_Scroll(object sender, ScrollEventArgs e)
        {
            if (_client != null)
                _client.Invalidate();
        }

    }
}
