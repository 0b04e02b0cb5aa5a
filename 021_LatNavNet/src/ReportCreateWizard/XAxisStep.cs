using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;

namespace LatNavNet.ReportCreateWizard
{
    /// <summary>
    /// First wizard step: the report's name, its horizontal X axis and its optional vertical axis,
    /// which side the vertical tracks go and the share of the horizontal tracks.
    /// </summary>
    public class XAxisStep : UserControl, IWizardStep
    {
        private readonly ReportCreateContext _context;
        private readonly IEntityRepository<XAxis> _xaxisRepository = new DranerelRepository<XAxis>();

        private TextBox txtName;
        private ComboBox cmbXAxis;
        private ComboBox cmbVerticalAxis;
        private CheckBox chkVerticalLeft;
        private TextBox txtProportion;

        public XAxisStep(ReportCreateContext context)
        {
            _context = context;
            InitializeComponent();
        }

        public UserControl UserControl => this;

        public bool ShouldSkip => false;

        public void OnShow()
        {
            var axes = _xaxisRepository.FindAll().OrderBy(x => x.Name).ToList();
            // Each combo gets its own list, so the two selections stay independent.
            FillAxisCombo(cmbXAxis, axes, _context.ReportOption.XAxisID);
            FillAxisCombo(cmbVerticalAxis, axes, _context.ReportOption.VerticalYAxisID);

            txtName.Text = _context.ReportOption.ReportName;
            chkVerticalLeft.Checked = _context.ReportOption.IsVerticalLeft;
            txtProportion.Text = $"{(_context.ReportOption.HorizontalProportion == 0 ? 50 : _context.ReportOption.HorizontalProportion)}";
        }

        private static void FillAxisCombo(ComboBox comboBox, IEnumerable<XAxis> axes, Guid? selectedId)
        {
            var items = new List<Tuple<Guid?, string>> { Tuple.Create((Guid?)null, "(none)") };
            items.AddRange(axes.Select(x => Tuple.Create((Guid?)x.XAxisID, x.DisplayName)));
            comboBox.DataSource = items;
            comboBox.DisplayMember = "Item2";
            comboBox.SelectedIndex = Math.Max(0, items.FindIndex(i => i.Item1 == selectedId));
        }

        private static Guid? GetAxisId(ComboBox comboBox) => (comboBox.SelectedItem as Tuple<Guid?, string>)?.Item1;

        public void OnAfterShow()
        {
            txtName.Focus();
        }

        public void OnMoveNext()
        {
            SaveToContext();
        }

        public void OnMoveBack()
        {
            SaveToContext();
        }

        private void SaveToContext()
        {
            _context.ReportOption.ReportName = txtName.Text.Trim();
            _context.ReportOption.XAxisID = GetAxisId(cmbXAxis);
            _context.ReportOption.VerticalYAxisID = GetAxisId(cmbVerticalAxis);
            _context.ReportOption.IsVerticalLeft = chkVerticalLeft.Checked;
            short.TryParse(txtProportion.Text, out var proportion);
            _context.ReportOption.HorizontalProportion = proportion;
        }

        public bool CanMoveBack()
        {
            return true;
        }

        public bool CanMoveNext()
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                txtName.Focus();
                MessageBox.Show("Report name is required.", "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (GetAxisId(cmbXAxis) == null && GetAxisId(cmbVerticalAxis) == null)
            {
                MessageBox.Show("At least one axis must be chosen.", "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (!short.TryParse(txtProportion.Text, out var proportion) || proportion < 0 || proportion > 100)
            {
                txtProportion.Focus();
                MessageBox.Show("Horizontal proportion must be a number from 0 to 100.", "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            return true;
        }

        private Label AddLabel(string text, int y)
        {
            var label = new Label { Text = text, AutoSize = true, Location = new System.Drawing.Point(12, y + 3), ForeColor = System.Drawing.SystemColors.ControlLight };
            Controls.Add(label);
            return label;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AddLabel("Enter the report name and choose its axes.", 9);
            AddLabel("Report Name:", 40);
            AddLabel("Horizontal X Axis:", 70);
            AddLabel("Vertical Axis:", 100);
            AddLabel("Horizontal Proportion (%):", 160);
            txtName = new TextBox { Name = "txtName", Location = new System.Drawing.Point(160, 40), Size = new System.Drawing.Size(260, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            cmbXAxis = new ComboBox { Name = "cmbXAxis", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(160, 70), Size = new System.Drawing.Size(260, 21) };
            cmbVerticalAxis = new ComboBox { Name = "cmbVerticalAxis", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(160, 100), Size = new System.Drawing.Size(260, 21) };
            chkVerticalLeft = new CheckBox { Name = "chkVerticalLeft", Text = "Vertical tracks on the left", AutoSize = true, Location = new System.Drawing.Point(160, 130), ForeColor = System.Drawing.SystemColors.ControlLight };
            txtProportion = new TextBox { Name = "txtProportion", Location = new System.Drawing.Point(160, 160), Size = new System.Drawing.Size(47, 20) };
            Controls.AddRange(new Control[] { txtName, cmbXAxis, cmbVerticalAxis, chkVerticalLeft, txtProportion });
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(139, 139, 139);
            Name = "XAxisStep";
            Size = new System.Drawing.Size(431, 293);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
