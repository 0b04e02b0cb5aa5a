/*
 * A small dialog for entering survey stations one at a time for the current lateral, each as a
 * measured depth (MD), an inclination and an azimuth. On load it reads the last stored MD into
 * _lastMD. Each Add validates the three boxes and rejects any MD not greater than _lastMD. It then
 * passes the station to SurveyEdit.AddSurvey and SurveyEdit.ProcessAfterChange, reports the
 * outcome on the main form, and makes the entered MD the new lower bound. The boxes are cleared
 * after each station, so several can be entered without reopening the dialog.
 */
#region Using


using log4net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using DRANEREL.Application.Transfer.Service;

#endregion


namespace LatNavNet
{
    internal class frmSurveyAdd : FormBase
    {
        /// <summary>
        /// Records each newly added depth into PublicDef.DataState after a successful add.
        /// </summary>
        private readonly DataStateService _dsService = new DataStateService();
        /// <summary>
        /// Deepest MD so far. It is seeded in Load, passed by ref to ProcessAfterChange, and then
        /// overwritten with the MD just entered.
        /// </summary>
        private double _lastMD;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmSurveyAdd));

        private IContainer components;
        public ToolTip ToolTip1;
        public Button cmdCancel;
        public Button cmdAdd;
        public TextBox txtLastMD;
        public TextBox txtAzi;
        public TextBox txtInc;
        public TextBox txtMD;
        public Label Label6;
        public Label Label5;
        public Label Label4;
        public Label lblLastMD;
        private Panel panel1;
        private Panel panel2;

        public frmSurveyAdd()
        {
            InitializeComponent();
        }

        #region Overrides
        protected override Point? DefaultLocation => GetLocationCenter();

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
                components.Dispose();
            base.Dispose(Disposing);
        }
        #endregion


        #region Handlers


        private void cmdCancel_Click(Object eventSender, EventArgs eventArgs)
        {
            Close();
        }


        private void cmdAdd_Click(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                // Checks run in the same order as the tab order, and the first failing check stops
                // the add with focus on its box.
                if (!ValidateMD())
                    return;
                if (!ValidateInc())
                    return;
                if (!ValidateAzi())
                    return;

                // The check is strict: with a last MD of 1500, entering 1500 or 1499.5 is refused
                // and 1500.1 is accepted.
                if (double.Parse(txtMD.Text) <= _lastMD)
                {
                    MessageBox.Show("The MD you entered is smaller or equal to the last MD value entered.",
                        "Add Survey Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtMD.Focus();
                    txtMD.SelectAll();
                    return;
                }

                // Add is disabled while the station is written, and DoEvents repaints it in that
                // state.
                cmdAdd.Enabled = false;
                Application.DoEvents();

                // MD is passed as a double but inclination and azimuth as float.
                SurveyEdit.AddSurvey(PublicDef.gLateralNumber, double.Parse(txtMD.Text), float.Parse(txtInc.Text),
                    float.Parse(txtAzi.Text));
                Application.DoEvents();

                // Lateral number and _lastMD go by ref, so this call may change them; _lastMD is
                // reassigned a few lines later either way.
                if (SurveyEdit.ProcessAfterChange(this, ref PublicDef.gLateralNumber, ref _lastMD))
                {
                    modMain.FrmMainForm.SetSbText("Database updated to reflect new survey data...", false, 1);
                    modMain.FrmMainForm.CallUpdateCharts(false);
                }
                else
                {
                    modMain.FrmMainForm.SetSbText("Could not update Database to reflect new survey data...", false, 1);
                    Logger.Error("Could not complete ProcessAfterChange");
                }

                // The station has already been written by AddSurvey at this point, whatever
                // ProcessAfterChange returned, so the button now reads Close.
                cmdCancel.Text = "&Close";

                // Must run before ResetDlg; after the boxes are cleared this parse would fail on
                // empty text.
                _lastMD = double.Parse(txtMD.Text);
                _dsService.IncludeDepth(PublicDef.DataState, _lastMD);
                // Written in invariant culture to match how Load writes and reads this box.
                txtLastMD.Text = _lastMD.ToString(CultureInfo.InvariantCulture);
                ResetDlg();
                txtMD.Focus();
              
                cmdAdd.Enabled = true;
                Application.DoEvents();

            }
            catch (Exception e)
            {
                // Errors are only logged; the user sees no message.
                Logger.Error(e);
            }
            finally
            {
                Application.DoEvents();
                Cursor = Cursors.Default;
            }
        }


        private void frmSurveyAdd_Load(Object eventSender, EventArgs eventArgs)
        {
            // The stored value is formatted and parsed back with the invariant culture, so the
            // round trip gives the same number whatever the user's locale.
            txtLastMD.Text = DbTools.SurveyReadingLastMD().ToString(CultureInfo.InvariantCulture);
            _lastMD = double.Parse(txtLastMD.Text, CultureInfo.InvariantCulture);
            // These runtime tab indices replace the designer values, so focus moves MD, Inc, Azi,
            // then Add.
            txtMD.TabIndex = 0;
            txtMD.CausesValidation = true;
            txtInc.TabIndex = 1;
            txtInc.CausesValidation = true;
            txtAzi.TabIndex = 2;
            txtAzi.CausesValidation = true;
            cmdAdd.TabIndex = 3;
            cmdCancel.TabIndex = 6;
            ResetDlg();
        }


        /// <summary>
        /// Selecting existing text on entry means typing replaces it; an empty box needs no
        /// selection.
        /// </summary>
        private void txtAzi_Enter(Object eventSender, EventArgs eventArgs)
        {
            if (string.IsNullOrEmpty(txtAzi.Text))
                return;
            txtAzi.SelectAll();
        }


        private void txtInc_Enter(Object eventSender, EventArgs eventArgs)
        {
            if (string.IsNullOrEmpty(txtInc.Text))
                return;
            txtInc.SelectAll();
        }

        private void txtMD_Enter(Object eventSender, EventArgs eventArgs)
        {
            if (string.IsNullOrEmpty(txtMD.Text))
                return;
            txtMD.SelectAll();
        }

        #endregion


        #region Utilities


        private void ResetDlg()
        {
            // Only the three input boxes are cleared; the Last MD box keeps showing the bound.
            txtMD.Text = "";
            txtInc.Text = "";
            txtAzi.Text = "";
        }


        /// <summary>
        /// An empty box gives a "required" message. Otherwise the text is tried with
        /// NumberStyles.Number in the current culture, which accepts signs and group separators;
        /// failure shows a message and selects the text.
        /// </summary>
        private bool ValidateMD()
        {
            if (string.IsNullOrEmpty(txtMD.Text))
            {
                MessageBox.Show("MD is a required value.", "Add Survey", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtMD.Focus();
                return false;
            }
            double mdVal;
            // There is no range check on MD here; its only bound is the comparison with the last
            // MD in the add handler.
            if (double.TryParse(txtMD.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out mdVal))
                return true;
            MessageBox.Show("MD must be a numeric value.", "Add Survey", MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtMD.Focus();
            txtMD.SelectAll();
            return false;
        }


        private bool ValidateAzi()
        {
            if (string.IsNullOrEmpty(txtAzi.Text))
            {
                MessageBox.Show("Azi is a required value.", "Add Survey", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtAzi.Focus();
                return false;
            }
            double aziVal;
            if (!double.TryParse(txtAzi.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out aziVal))
            {
                MessageBox.Show("Azi must be a numeric value.", "Add Survey", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtAzi.Focus();
                txtAzi.SelectAll();
                return false;
            }
            // The range is half-open: 359.99 passes, while 360 is refused and the box is cleared.
            if (aziVal >= 0 && aziVal < 360)
                return true;
            MessageBox.Show("Azimuth must be a numeric value between 0 and 359.99.", "Add Survey", MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtAzi.Text = "";
            txtAzi.Focus();
            txtAzi.SelectAll();
            return false;
        }


        private bool ValidateInc()
        {
            if (string.IsNullOrEmpty(txtInc.Text))
            {
                MessageBox.Show("Inc is a required value.", "Add Survey", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtInc.Focus();
                return false;
            }
            double incVal;
            if (!double.TryParse(txtInc.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out incVal))
            {
                MessageBox.Show("Inc must be a numeric value.", "Add Survey", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtInc.Focus();
                txtInc.SelectAll();
                return false;
            }
            // Inclination uses the same [0, 360) bounds as azimuth, so 180 passes.
            if (incVal >= 0 && incVal < 360)
                return true;
            MessageBox.Show("Inclination must be a numeric value between 0 and 359.99.", "Add Survey", MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtInc.Text = "";
            txtInc.Focus();
            txtInc.SelectAll();
            return false;
        }

        #endregion


        #region Designer

        /// <summary>
        /// Cancel does not trigger validation and is the form's CancelButton, so Esc closes the
        /// dialog. With ControlBox off, Cancel/Close is the way out on the form itself. The tab
        /// indices set here are replaced in Load.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new Container();
            ToolTip1 = new ToolTip(components);
            cmdCancel = new Button();
            cmdAdd = new Button();
            txtLastMD = new TextBox();
            Label5 = new Label();
            Label6 = new Label();
            txtMD = new TextBox();
            txtAzi = new TextBox();
            txtInc = new TextBox();
            lblLastMD = new Label();
            Label4 = new Label();
            panel1 = new Panel();
            panel2 = new Panel();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdCancel.BackColor = SystemColors.Control;
            cmdCancel.CausesValidation = false;
            cmdCancel.Cursor = Cursors.Default;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdCancel.ForeColor = SystemColors.ControlText;
            cmdCancel.Location = new Point(116, 3);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = RightToLeft.No;
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 1;
            cmdCancel.Text = "&Cancel";
            cmdCancel.UseVisualStyleBackColor = false;
            cmdCancel.Click += cmdCancel_Click;
            // 
            // cmdAdd
            // 
            cmdAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdAdd.BackColor = SystemColors.Control;
            cmdAdd.Cursor = Cursors.Default;
            cmdAdd.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdAdd.ForeColor = SystemColors.ControlText;
            cmdAdd.Location = new Point(35, 3);
            cmdAdd.Name = "cmdAdd";
            cmdAdd.RightToLeft = RightToLeft.No;
            cmdAdd.Size = new Size(75, 23);
            cmdAdd.TabIndex = 0;
            cmdAdd.Text = "&Add";
            cmdAdd.UseVisualStyleBackColor = false;
            cmdAdd.Click += cmdAdd_Click;
            // 
            // txtLastMD
            // 
            txtLastMD.AcceptsReturn = true;
            txtLastMD.BackColor = SystemColors.Window;
            txtLastMD.BorderStyle = BorderStyle.FixedSingle;
            txtLastMD.Cursor = Cursors.IBeam;
            txtLastMD.Enabled = false;
            txtLastMD.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtLastMD.ForeColor = SystemColors.WindowText;
            txtLastMD.Location = new Point(85, 7);
            txtLastMD.MaxLength = 0;
            txtLastMD.Name = "txtLastMD";
            txtLastMD.RightToLeft = RightToLeft.No;
            txtLastMD.Size = new Size(79, 20);
            txtLastMD.TabIndex = 0;
            txtLastMD.TabStop = false;
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.BackColor = Color.Transparent;
            Label5.Cursor = Cursors.Default;
            Label5.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Label5.ForeColor = SystemColors.ControlLight;
            Label5.Location = new Point(14, 73);
            Label5.Name = "Label5";
            Label5.RightToLeft = RightToLeft.No;
            Label5.Size = new Size(55, 13);
            Label5.TabIndex = 10;
            Label5.Text = "Inclination";
            // 
            // Label6
            // 
            Label6.AutoSize = true;
            Label6.BackColor = Color.Transparent;
            Label6.Cursor = Cursors.Default;
            Label6.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Label6.ForeColor = SystemColors.ControlLight;
            Label6.Location = new Point(14, 105);
            Label6.Name = "Label6";
            Label6.RightToLeft = RightToLeft.No;
            Label6.Size = new Size(44, 13);
            Label6.TabIndex = 11;
            Label6.Text = "Azimuth";
            // 
            // txtMD
            // 
            txtMD.AcceptsReturn = true;
            txtMD.BackColor = SystemColors.Window;
            txtMD.Cursor = Cursors.IBeam;
            txtMD.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtMD.ForeColor = SystemColors.WindowText;
            txtMD.Location = new Point(85, 38);
            txtMD.MaxLength = 0;
            txtMD.Name = "txtMD";
            txtMD.RightToLeft = RightToLeft.No;
            txtMD.Size = new Size(79, 20);
            txtMD.TabIndex = 1;
            txtMD.Enter += txtMD_Enter;
            // 
            // txtAzi
            // 
            txtAzi.AcceptsReturn = true;
            txtAzi.BackColor = SystemColors.Window;
            txtAzi.Cursor = Cursors.IBeam;
            txtAzi.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtAzi.ForeColor = SystemColors.WindowText;
            txtAzi.Location = new Point(85, 102);
            txtAzi.MaxLength = 0;
            txtAzi.Name = "txtAzi";
            txtAzi.RightToLeft = RightToLeft.No;
            txtAzi.Size = new Size(79, 20);
            txtAzi.TabIndex = 3;
            txtAzi.Enter += txtAzi_Enter;
            // 
            // txtInc
            // 
            txtInc.AcceptsReturn = true;
            txtInc.BackColor = SystemColors.Window;
            txtInc.Cursor = Cursors.IBeam;
            txtInc.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtInc.ForeColor = SystemColors.WindowText;
            txtInc.Location = new Point(85, 70);
            txtInc.MaxLength = 0;
            txtInc.Name = "txtInc";
            txtInc.RightToLeft = RightToLeft.No;
            txtInc.Size = new Size(79, 20);
            txtInc.TabIndex = 2;
            txtInc.Enter += txtInc_Enter;
            // 
            // lblLastMD
            // 
            lblLastMD.AutoSize = true;
            lblLastMD.BackColor = Color.Transparent;
            lblLastMD.Cursor = Cursors.Default;
            lblLastMD.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblLastMD.ForeColor = SystemColors.ControlLight;
            lblLastMD.Location = new Point(14, 9);
            lblLastMD.Name = "lblLastMD";
            lblLastMD.RightToLeft = RightToLeft.No;
            lblLastMD.Size = new Size(47, 13);
            lblLastMD.TabIndex = 6;
            lblLastMD.Text = "Last MD";
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.BackColor = Color.Transparent;
            Label4.Cursor = Cursors.Default;
            Label4.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Label4.ForeColor = SystemColors.ControlLight;
            Label4.Location = new Point(14, 41);
            Label4.Name = "Label4";
            Label4.RightToLeft = RightToLeft.No;
            Label4.Size = new Size(24, 13);
            Label4.TabIndex = 9;
            Label4.Text = "MD";
            // 
            // panel1
            // 
            panel1.Controls.Add(cmdAdd);
            panel1.Controls.Add(cmdCancel);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 144);
            panel1.Name = "panel1";
            panel1.Size = new Size(194, 30);
            panel1.TabIndex = 1;
            // 
            // panel2
            // 
            panel2.Controls.Add(lblLastMD);
            panel2.Controls.Add(Label4);
            panel2.Controls.Add(txtLastMD);
            panel2.Controls.Add(Label5);
            panel2.Controls.Add(txtInc);
            panel2.Controls.Add(Label6);
            panel2.Controls.Add(txtAzi);
            panel2.Controls.Add(txtMD);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(194, 144);
            panel2.TabIndex = 0;
            // 
            // frmSurveyAdd
            // 
            AutoScaleBaseSize = new Size(5, 13);
            AutoSize = true;
            CancelButton = cmdCancel;
            ClientSize = new Size(194, 174);
            ControlBox = false;
            Controls.Add(panel2);
            Controls.Add(panel1);
            Cursor = Cursors.Default;
            Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Location = new Point(184, 250);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSurveyAdd";
            RightToLeft = RightToLeft.No;
            ShowInTaskbar = false;
            Text = "Add Survey";
            VisualStyleHolder = VisualStyle.Office2010Blue;
            Load += frmSurveyAdd_Load;
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
