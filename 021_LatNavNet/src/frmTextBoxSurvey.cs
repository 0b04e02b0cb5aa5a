/*
 * Collects MD, inclination and azimuth, plus TVD, N/S and E/W when the station is the first, and
 * checks each value. It passes the values to whoever handles CompletedEdit and does not close
 * itself on OK. The parameterless constructor gives an empty insert form. The other constructor
 * fills the boxes from an existing row and sets the flag that decides whether the tie-in rows are
 * used. The Load handler shows or hides those rows, and cmdOK_Click reads them or leaves them null
 * based on the same flag.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace LatNavNet
{
    /// <summary>
    /// Entry dialog for one survey station, opened by frmSurveyEditFull to insert or edit a row.
    /// OK raises CompletedEdit with the values; the owner checks them, closes this dialog and
    /// recalculates. TVD, N/S and E/W are shown only for the first (tie-in) station.
    /// </summary>
    internal class frmTextBoxSurvey : FormBase
    {
        /// <summary>
        /// Handlers receive azimuth before inclination, the same order the editing constructor
        /// takes. The three nullable values stay null unless the first station supplied them.
        /// </summary>
        public delegate void CompletedEditHandler(double md, double sngAzi, double sngInc, double? tvd = null, double? ns = null, double? ew = null);

        public event CompletedEditHandler CompletedEdit;

        /// <summary>
        /// Stays false with the parameterless constructor, so a new entry never shows or returns
        /// the tie-in values.
        /// </summary>
        private readonly bool _isFirst;

        private ToolTip _toolTip;
        private TableLayoutPanel _table;
        private TextBox txtMD;
        private TextBox txtInc;
        private TextBox txtAzi;
        private TextBox txtTVD;
        private TextBox txtNS;
        private TextBox txtEW;
        private Button cmdOK;
        private Button cmdCancel;

        public frmTextBoxSurvey()
        {
            InitializeComponent();
            Text = "Survey Entry";
        }

        public frmTextBoxSurvey(double md, double azi, double inc, double? tvd, double? ns, double? ew, bool isFirst)
            : this()
        {
            _isFirst = isFirst;
            Text = "Edit Survey Entry";
            txtMD.Text = md.ToString(CultureInfo.CurrentCulture);
            txtAzi.Text = azi.ToString(CultureInfo.CurrentCulture);
            txtInc.Text = inc.ToString(CultureInfo.CurrentCulture);
            txtTVD.Text = tvd?.ToString(CultureInfo.CurrentCulture) ?? "";
            txtNS.Text = ns?.ToString(CultureInfo.CurrentCulture) ?? "";
            txtEW.Text = ew?.ToString(CultureInfo.CurrentCulture) ?? "";
        }

        public string MyCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        public string MyToolTip
        {
            get { return _toolTip.GetToolTip(txtMD); }
            set { _toolTip.SetToolTip(txtMD, value); }
        }

        private void frmTextBoxSurvey_Load(object sender, EventArgs e)
        {
            // The tie-in rows are hidden unless this is the first station.
            for (var row = 3; row < 6; row++)
            {
                // Rows 3 to 5 hold TVD, N/S and E/W. Column 0 is the label and column 1 the box,
                // so both are hidden or shown together.
                _table.GetControlFromPosition(0, row).Visible = _isFirst;
                _table.GetControlFromPosition(1, row).Visible = _isFirst;
            }
            txtMD.Focus();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            double md, inc, azi;
            // The same checks as frmSurveyAdd: MD numeric, inclination and azimuth in [0, 360).
            if (!ReadValue(txtMD, "MD", double.MinValue, double.MaxValue, out md) || !ReadValue(txtInc, "Inclination", 0, 360, out inc)
                || !ReadValue(txtAzi, "Azimuth", 0, 360, out azi))
                return;

            double? tvd = null, ns = null, ew = null;
            if (_isFirst)
            {
                double value;
                // An empty box keeps the stored value.
                if (txtTVD.Text.Trim().Length > 0) { if (!ReadValue(txtTVD, "TVD", double.MinValue, double.MaxValue, out value)) return; tvd = value; }
                if (txtNS.Text.Trim().Length > 0) { if (!ReadValue(txtNS, "N/S", double.MinValue, double.MaxValue, out value)) return; ns = value; }
                if (txtEW.Text.Trim().Length > 0) { if (!ReadValue(txtEW, "E/W", double.MinValue, double.MaxValue, out value)) return; ew = value; }
            }

            CompletedEdit?.Invoke(md, azi, inc, tvd, ns, ew);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads a number in [min, max); on failure the message is shown and the box selected.
        /// </summary>
        private bool ReadValue(TextBox box, string name, double min, double max, out double value)
        {
            // The range is half open: with min 0 and max 360, "359.9" passes and "360" fails.
            // Parsing uses the current culture, so decimal and group separators follow the user's
            // settings.
            if (double.TryParse(box.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) && value >= min && value < max)
                return true;
            // Only a finite upper bound is printed, shown as max minus 0.01. The azimuth message
            // therefore reads between 0 and 359.99, while MD and the tie-in values get the plain
            // numeric message.
            MessageBox.Show(max < double.MaxValue
                    ? $"{name} must be a numeric value between {min} and {max - 0.01}."
                    : $"{name} must be a numeric value.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            box.Focus();
            box.SelectAll();
            return false;
        }

        private void InitializeComponent()
        {
            _toolTip = new ToolTip();
            _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 6, Padding = new Padding(8) };
            txtMD = new TextBox();
            txtInc = new TextBox();
            txtAzi = new TextBox();
            txtTVD = new TextBox();
            txtNS = new TextBox();
            txtEW = new TextBox();
            var labels = new[] { "MD", "Inc", "Azi", "TVD", "N/S", "E/W" };
            var boxes = new[] { txtMD, txtInc, txtAzi, txtTVD, txtNS, txtEW };
            for (var i = 0; i < boxes.Length; i++)
            {
                _table.Controls.Add(new Label { Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                boxes[i].Width = 120;
                boxes[i].TabIndex = i;
                _table.Controls.Add(boxes[i], 1, i);
            }

            cmdOK = new Button { Text = "&OK", Size = new Size(75, 23), Location = new Point(60, 6), TabIndex = 6 };
            cmdOK.Click += cmdOK_Click;
            cmdCancel = new Button { Text = "&Cancel", Size = new Size(75, 23), Location = new Point(141, 6), TabIndex = 7 };
            cmdCancel.Click += cmdCancel_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 35 };
            buttons.Controls.Add(cmdOK);
            buttons.Controls.Add(cmdCancel);

            Controls.Add(_table);
            Controls.Add(buttons);
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(230, 215);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTextBoxSurvey";
            StartPosition = FormStartPosition.CenterParent;
            Load += frmTextBoxSurvey_Load;
        }
    }
}
