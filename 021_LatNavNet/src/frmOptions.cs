/*
 * Shows two user settings as check boxes, filled from Settings.Default when the form loads. OK
 * writes both back and saves them; Cancel closes without changing either.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LatNavNet.Properties;

namespace LatNavNet
{
    /// <summary>
    /// Preferences the ribbon does not offer: the dip calculation method and whether data is saved
    /// to the database in the background.
    /// </summary>
    public class frmOptions : FormBase
    {
        private CheckBox chkUseCurlyCalc;
        private CheckBox chkDbBackground;
        private Button cmdOK;
        private Button cmdCancel;

        public frmOptions()
        {
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void frmOptions_Load(object sender, EventArgs e)
        {
            chkUseCurlyCalc.Checked = Settings.Default.UseCurlyCalc;
            chkDbBackground.Checked = Settings.Default.DbBackground;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Settings.Default.UseCurlyCalc = chkUseCurlyCalc.Checked;
            Settings.Default.DbBackground = chkDbBackground.Checked;
            // Save writes the values to the user's settings store. Without it, the changes would
            // last only for the current run.
            Settings.Default.Save();
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            chkUseCurlyCalc = new CheckBox { Text = "Calculate dips from the north/south and east/west positions", Location = new Point(12, 12), Size = new Size(380, 24), TabIndex = 0 };
            chkDbBackground = new CheckBox { Text = "Save data to the database in the background", Location = new Point(12, 40), Size = new Size(380, 24), TabIndex = 1 };
            cmdOK = new Button { Text = "&OK", Location = new Point(236, 76), Size = new Size(75, 23), TabIndex = 2 };
            cmdCancel = new Button { Text = "&Cancel", Location = new Point(317, 76), Size = new Size(75, 23), TabIndex = 3 };
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += cmdCancel_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { chkUseCurlyCalc, chkDbBackground, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(404, 111);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmOptions";
            Text = "Options";
            Load += frmOptions_Load;
            ResumeLayout(false);
        }
    }
}
