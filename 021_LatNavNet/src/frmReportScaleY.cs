/*
 * Edits the Y-axis scale (min, max, grid spacing, origin, inversion) of one chart track at a time.
 * On load and on every track change, FormatDlg re-reads every track's scale from the chart into
 * parallel arrays, refills the four value combos with suggestions around the current values, and
 * moves the min/max rows to match inversion. Apply validates the combos and sends a new Scale
 * through frmChartsDisplay.SetYScaleSettings, then refreshes the same way. Revert re-sends the
 * values captured by the most recent FormatDlg call, so after an Apply those are the applied
 * values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Charting;
using DRANEREL.Infrastructure.Double;
using Math = System.Math;

namespace LatNavNet
{
	internal class frmReportScaleY : FormBase
	{
		/// <summary>
		/// Parallel snapshot arrays, one slot per HorizontalTracks entry in enumeration order,
		/// sized once in the constructor and overwritten by GetYDataForTrack.
		/// </summary>
		private readonly double[] _axisYMin;
		private readonly double[] _axisYMax;
		private readonly double[] _axisYMajor;
		private readonly double[] _origin;
		private readonly bool[] _inverted;
		private readonly frmChartsDisplay _chartForm;

		private IContainer components;
		public ToolTip ToolTip1;
		public CheckBox chkInvert;
		public Label Label6;
		public Button cmdCancel;
		public Button cmdOK;
		private Panel panel1;
		public Button cmdRevert;
		private Panel panel2;
		private Label label2;
		private ComboBox cmbTracks;
		private ComboBox cmbYAxisGrid;
		private ComboBox cmbYAxisMax;
		private ComboBox cmbYAxisMin;
		public Label lblGrid;
		public Label lblYAxisMin;
		public Label lblYAxisMax;
		public Label label1;
		private ComboBox cmbYOrigin;
		public Label label4;
		private Panel panel3;

		public frmReportScaleY(frmChartsDisplay chartForm)
		{
			InitializeComponent();
			_chartForm = chartForm;
			int count = _chartForm.VReport.HorizontalTracks.Count;
			_axisYMin = new double[count];
			_axisYMax = new double[count];
			_axisYMajor = new double[count];
			_origin = new double[count];
			_inverted = new bool[count];
		}

		private readonly DoubleUtility _doubleUtility = new DoubleUtility();

		private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}

		/// <summary>
		/// Checks run in order and stop at the first failure, each showing its own message; min
		/// must be strictly below max, so min 10 with max 10 is rejected.
		/// </summary>
		private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			double? yAxisMin = GetAndValidateDoubleValue(cmbYAxisMin, "Y Axis Min");
			if (yAxisMin == null)
			{
				return;
			}
			double? yAxisMax = GetAndValidateDoubleValue(cmbYAxisMax, "Y Axis Max");
			if (yAxisMax == null)
			{
				return;
			}
			if (yAxisMin >= yAxisMax)
			{
				MessageBox.Show("Y Axis Min must be less than Y Axis Max.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				return;
			}
			double? major = GetAndValidateDoubleValue(cmbYAxisGrid, "Y Axis Grid");
			if (major == null)
			{
				return;
			}
			double? origin = GetAndValidateDoubleValue(cmbYOrigin, "Origin");
			if (origin == null)
			{
				return;
			}
			var scale = new Scale
			{
				Min = yAxisMin.Value,
				Max = yAxisMax.Value,
				Origin = origin.Value,
				Major = major.Value,
				Inverted = chkInvert.Checked
			};
			frmChartsDisplay.SetYScaleSettings(_chartForm, cmbTracks.SelectedItem as LatNavNet.Custom.Classes.VisualizerTrack, scale);
			// The scale is already applied to the chart, so the button now only closes the dialog.
			cmdCancel.Text = "Close";
			FormatDlg(cmbTracks.SelectedIndex);
		}

		private void BuildCombos(int index)
		{
			// The chart's current scale gives the selected values, and the min/max scale gives the
			// extra bounds entries offered in the min, max and origin combos.
			Scale scale = _chartForm.VReport.HorizontalTracks[index].GetYScaleFromChart();
			Scale minMax = _chartForm.VReport.HorizontalTracks[index].GetYScaleMinMax();
			double major = scale.Major;
			double grid = _doubleUtility.IsZero(major) ? scale.Major : major;
			double yAxisMin = scale.Min;
			double yAxisMax = scale.Max;
			double minimum = minMax.Min;
			double maximum = minMax.Max;
			double origin = scale.Origin;

			FillCombo(cmbYAxisMin, minimum, maximum, yAxisMin, GetScaleOptions(yAxisMin));
			FillCombo(cmbYAxisMax, minimum, maximum, yAxisMax, GetScaleOptions(yAxisMax));
			// The bounds 0 and 100 are already in the grid options, so this combo never gets extra
			// Minimum/Maximum entries.
			FillCombo(cmbYAxisGrid, 0, 100, grid, GetGridOptions(grid));
			FillCombo(cmbYOrigin, minimum, maximum, origin, GetScaleOptions(origin));
		}

		/// <summary>
		/// Suggests neighbours at several step sizes, dropping the rounded value itself; for 437
		/// this gives -1000, 200, 300, 400, 420, 437, 460, 500, 600, 1000. Math.Round rounds halves
		/// to even and the int cast drops any fraction.
		/// </summary>
		private static System.Collections.Generic.IList<double> GetScaleOptions(double current)
		{
			int[] increments = { 1000, 200, 100, 50, 20 };
			var values = new System.Collections.Generic.List<double>();
			foreach (double increment in increments)
			{
				double mid = Math.Round(current / increment, 0) * increment;
				values.Add((int)mid + increment);
				values.Add((int)mid - increment);
			}
			if (!values.Contains(current))
				values.Add(current);
			return values.Distinct().OrderBy(d => d).ToList();
		}

		private static System.Collections.Generic.IList<double> GetGridOptions(double current)
		{
			var values = new System.Collections.Generic.List<double>(new double[] { 0, 1, 5, 10, 20, 25, 50, 100 });
			if (!values.Contains(current))
				values.Add(current);
			return values.OrderBy(d => d).ToList();
		}

		/// <summary>
		/// The bound entries go first and last only when not already among the options, unsorted
		/// with them; current is always in the options, so SelectedValue finds a matching Item1.
		/// </summary>
		private void FillCombo(System.Windows.Forms.ComboBox comboBox, double min, double max, double current, System.Collections.Generic.IList<double> options)
		{
			var comboOptions = new System.Collections.Generic.List<System.Tuple<double, string>>();
			if (!options.Contains(min))
			{
				comboOptions.Add(new System.Tuple<double, string>(min, $"{min:0.0} (Minimum)"));
			}
			FillOptions(comboOptions, current, options);
			if (!options.Contains(max))
			{
				comboOptions.Add(new System.Tuple<double, string>(max, $"{max:0.0} (Maximum)"));
			}
			comboBox.ValueMember = "Item1";
			comboBox.DisplayMember = "Item2";
			comboBox.DataSource = comboOptions;
			comboBox.SelectedValue = current;
		}

		private void FillOptions(System.Collections.Generic.List<System.Tuple<double, string>> comboOptions, double current, System.Collections.Generic.IList<double> options)
		{
			foreach (double option in options)
			{
				// DoubleUtility.AreEqual decides which entry gets the (Current) label.
				string suffix = _doubleUtility.AreEqual(option, current) ? $"{option:0.0} (Current)" : $"{option:0.0}";
				comboOptions.Add(new System.Tuple<double, string>(option, suffix));
			}
		}

		/// <summary>
		/// Focuses the offending combo before the message box, so the user lands on the field to
		/// correct.
		/// </summary>
		private double? GetAndValidateDoubleValue(System.Windows.Forms.ComboBox comboBox, string msg)
		{
			double? value = GetDoubleValue(comboBox);
			if (value != null)
				return value;
			comboBox.Focus();
			MessageBox.Show($"Please enter or select a numeric value for {msg}.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return null;
		}

		/// <summary>
		/// A bound item is read from SelectedValue; typed text is parsed after stripping
		/// parentheses and "current", so "12.5 (Current)" gives 12.5, while text such as
		/// "(Minimum)" fails to parse and yields null.
		/// </summary>
		private static double? GetDoubleValue(System.Windows.Forms.ComboBox comboBox)
		{
			if (comboBox.SelectedValue != null)
				return (double)comboBox.SelectedValue;
			double value;
			return double.TryParse(comboBox.Text.Replace("(", "").Replace(")", "").ToLower().Replace("current", ""), out value) ? value : (double?)null;
		}

		private void frmReportScaleY_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			cmbTracks.DataSource = _chartForm.VReport.HorizontalTracks
				.OrderBy(t => t.Track.PositionOnReport)
				.ToList();
			cmbTracks.DisplayMember = "TrackName";
			FormatDlg(cmbTracks.SelectedIndex);

			SelectInitialText();
		}

		/// <summary>
		/// Focuses whichever of min and max CheckMinMax has placed on the upper row: min when
		/// inverted, max otherwise.
		/// </summary>
		private void SelectInitialText()
		{
			ComboBox comboBox = chkInvert.Checked ? cmbYAxisMin : cmbYAxisMax;
			comboBox.Focus();
			comboBox.SelectAll();
		}

		protected override Point? DefaultLocation
		{
			get { return GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true); }
		}

		/// <summary>
		/// Inversion comes from the checkbox, not from the _inverted snapshot.
		/// </summary>
		private void cmdRevert_Click(System.Object sender, System.EventArgs e)
		{
			int index = cmbTracks.SelectedIndex;
			var scale = new Scale
			{
				Min = _axisYMin[index],
				Max = _axisYMax[index],
				Origin = _origin[index],
				Major = _axisYMajor[index],
				Inverted = chkInvert.Checked
			};
			frmChartsDisplay.SetYScaleSettings(_chartForm, cmbTracks.SelectedItem as LatNavNet.Custom.Classes.VisualizerTrack, scale);
			// Only the combos are rebuilt; the snapshot arrays keep their values, so Revert can be
			// pressed again.
			BuildCombos(index);
		}

		private void cmbTracks_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			int index = cmbTracks.SelectedIndex;
			FormatDlg(index);

			SelectInitialText();
		}

		private void CheckMinMax(bool inverted)
		{
			// In the designer layout min sits above max, and here it moves below max unless
			// inverted. The early return when the rows already match makes repeated calls
			// harmless.
			if ((lblYAxisMax.Top > lblYAxisMin.Top) == inverted)
				return;
			SwapControlLocations(lblYAxisMax, lblYAxisMin);
			SwapControlLocations(cmbYAxisMin, cmbYAxisMax);
		}

		private void SwapControlLocations(System.Windows.Forms.Control controlA, System.Windows.Forms.Control controlB)
		{
			var bLocation = controlB.Location;
			controlB.Location = controlA.Location;
			controlA.Location = bLocation;
		}

		/// <summary>
		/// Reads all tracks, not just the selected one, on every call.
		/// </summary>
		private void GetYDataForTrack()
		{
			int ndx = 0;
			foreach (LatNavNet.Custom.Classes.VisualizerTrack track in _chartForm.VReport.HorizontalTracks)
			{
				Scale scale = track.GetYScaleFromChart();

				_axisYMin[ndx] = scale.Min;
				_axisYMax[ndx] = scale.Max;
				_axisYMajor[ndx] = scale.Major;
				_origin[ndx] = scale.Origin;
				_inverted[ndx] = scale.Inverted;

				ndx++;
			}
		}

		/// <summary>
		/// Setting Checked can fire chkInvert_CheckedChanged, which calls CheckMinMax first; the
		/// explicit call after it then returns at once.
		/// </summary>
		private void FormatDlg(int index)
		{
			GetYDataForTrack();
			BuildCombos(index);
			chkInvert.Checked = _inverted[index];
			CheckMinMax(_inverted[index]);
		}

		private void chkInvert_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			CheckMinMax(chkInvert.Checked);
		}

		private void cmbYAxis_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			SetOriginDefault();
		}

		/// <summary>
		/// The origin should be set to zero if the ratio between the minimum and maximum is negative
		/// </summary>
		private void SetOriginDefault()
		{
			// The origin follows max when inverted and min otherwise: min -50, max 200 gives a
			// ratio of -0.25 and origin 0, while min 10, max 200 gives origin 10. If either value
			// is missing the ratio is null, the comparison is false, and a null origin leaves the
			// text unchanged.
			double? max = GetDoubleValue(cmbYAxisMax);
			double? min = GetDoubleValue(cmbYAxisMin);
			double? origin = chkInvert.Checked ? max : min;
			double? ratio = min / max;

			if (ratio < 0)
			{
				origin = 0;
			}

			if (origin != null)
				cmbYOrigin.Text = $"{origin:0.0}";
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only the min and max combos are wired to SelectionChangeCommitted, which fires on a list
		/// pick, so typing a value does not reset the origin.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new Container();
			this.ToolTip1 = new ToolTip(this.components);
			this.cmbYAxisGrid = new ComboBox();
			this.cmbYAxisMax = new ComboBox();
			this.cmbYAxisMin = new ComboBox();
			this.cmbYOrigin = new ComboBox();
			this.Label6 = new Label();
			this.chkInvert = new CheckBox();
			this.cmdCancel = new Button();
			this.cmdOK = new Button();
			this.panel1 = new Panel();
			this.cmdRevert = new Button();
			this.panel2 = new Panel();
			this.cmbTracks = new ComboBox();
			this.label2 = new Label();
			this.lblGrid = new Label();
			this.lblYAxisMin = new Label();
			this.lblYAxisMax = new Label();
			this.label1 = new Label();
			this.label4 = new Label();
			this.panel3 = new Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			//
			// cmbYAxisGrid
			//
			this.cmbYAxisGrid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmbYAxisGrid.FormattingEnabled = true;
			this.cmbYAxisGrid.Location = new Point(67, 109);
			this.cmbYAxisGrid.Name = "cmbYAxisGrid";
			this.cmbYAxisGrid.Size = new Size(177, 21);
			this.cmbYAxisGrid.TabIndex = 4;
			this.ToolTip1.SetToolTip(this.cmbYAxisGrid, "Choose or type in new value");
			//
			// cmbYAxisMax
			//
			this.cmbYAxisMax.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmbYAxisMax.FormattingEnabled = true;
			this.cmbYAxisMax.Location = new Point(67, 82);
			this.cmbYAxisMax.Name = "cmbYAxisMax";
			this.cmbYAxisMax.Size = new Size(177, 21);
			this.cmbYAxisMax.TabIndex = 3;
			this.ToolTip1.SetToolTip(this.cmbYAxisMax, "Choose or type in new value");
			this.cmbYAxisMax.SelectionChangeCommitted += new EventHandler(this.cmbYAxis_SelectionChangeCommitted);
			//
			// cmbYAxisMin
			//
			this.cmbYAxisMin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmbYAxisMin.FormattingEnabled = true;
			this.cmbYAxisMin.Location = new Point(67, 55);
			this.cmbYAxisMin.Name = "cmbYAxisMin";
			this.cmbYAxisMin.Size = new Size(177, 21);
			this.cmbYAxisMin.TabIndex = 2;
			this.ToolTip1.SetToolTip(this.cmbYAxisMin, "Choose or type in new value");
			this.cmbYAxisMin.SelectionChangeCommitted += new EventHandler(this.cmbYAxis_SelectionChangeCommitted);
			//
			// cmbYOrigin
			//
			this.cmbYOrigin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmbYOrigin.FormattingEnabled = true;
			this.cmbYOrigin.Location = new Point(67, 136);
			this.cmbYOrigin.Name = "cmbYOrigin";
			this.cmbYOrigin.Size = new Size(177, 21);
			this.cmbYOrigin.TabIndex = 5;
			this.ToolTip1.SetToolTip(this.cmbYOrigin, "Choose or type in new value");
			//
			// Label6
			//
			this.Label6.AutoSize = true;
			this.Label6.BackColor = Color.Transparent;
			this.Label6.Cursor = Cursors.Default;
			this.Label6.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.Label6.ForeColor = SystemColors.ControlLight;
			this.Label6.Location = new Point(5, 139);
			this.Label6.Name = "Label6";
			this.Label6.Size = new Size(37, 13);
			this.Label6.TabIndex = 20;
			this.Label6.Text = "Origin:";
			this.Label6.TextAlign = ContentAlignment.TopRight;
			//
			// chkInvert
			//
			this.chkInvert.BackColor = Color.Transparent;
			this.chkInvert.Cursor = Cursors.Default;
			this.chkInvert.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.chkInvert.ForeColor = SystemColors.ControlLight;
			this.chkInvert.Location = new Point(67, 32);
			this.chkInvert.Name = "chkInvert";
			this.chkInvert.RightToLeft = RightToLeft.No;
			this.chkInvert.Size = new Size(10, 17);
			this.chkInvert.TabIndex = 1;
			this.chkInvert.UseVisualStyleBackColor = false;
			this.chkInvert.CheckedChanged += new EventHandler(this.chkInvert_CheckedChanged);
			//
			// cmdCancel
			//
			this.cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.cmdCancel.BackColor = SystemColors.Control;
			this.cmdCancel.Cursor = Cursors.Default;
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.cmdCancel.ForeColor = SystemColors.ControlText;
			this.cmdCancel.Location = new Point(97, 3);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = RightToLeft.No;
			this.cmdCancel.Size = new Size(75, 23);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.UseVisualStyleBackColor = false;
			this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
			//
			// cmdOK
			//
			this.cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.cmdOK.BackColor = SystemColors.Control;
			this.cmdOK.Cursor = Cursors.Default;
			this.cmdOK.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.cmdOK.ForeColor = SystemColors.ControlText;
			this.cmdOK.Location = new Point(178, 3);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.RightToLeft = RightToLeft.No;
			this.cmdOK.Size = new Size(75, 23);
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "Apply";
			this.cmdOK.UseVisualStyleBackColor = false;
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			//
			// panel1
			//
			this.panel1.Controls.Add(this.cmdRevert);
			this.panel1.Controls.Add(this.cmdOK);
			this.panel1.Controls.Add(this.cmdCancel);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 215);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(256, 29);
			this.panel1.TabIndex = 6;
			//
			// cmdRevert
			//
			this.cmdRevert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.cmdRevert.BackColor = SystemColors.Control;
			this.cmdRevert.Cursor = Cursors.Default;
			this.cmdRevert.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.cmdRevert.ForeColor = SystemColors.ControlText;
			this.cmdRevert.Location = new Point(16, 3);
			this.cmdRevert.Name = "cmdRevert";
			this.cmdRevert.RightToLeft = RightToLeft.No;
			this.cmdRevert.Size = new Size(75, 23);
			this.cmdRevert.TabIndex = 0;
			this.cmdRevert.Text = "Revert";
			this.cmdRevert.UseVisualStyleBackColor = false;
			this.cmdRevert.Click += new EventHandler(this.cmdRevert_Click);
			//
			// panel2
			//
			this.panel2.Controls.Add(this.cmbTracks);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = DockStyle.Top;
			this.panel2.Location = new Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(256, 39);
			this.panel2.TabIndex = 0;
			//
			// cmbTracks
			//
			this.cmbTracks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmbTracks.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbTracks.FormattingEnabled = true;
			this.cmbTracks.Location = new Point(78, 10);
			this.cmbTracks.Name = "cmbTracks";
			this.cmbTracks.Size = new Size(166, 21);
			this.cmbTracks.TabIndex = 0;
			this.cmbTracks.SelectedIndexChanged += new EventHandler(this.cmbTracks_SelectedIndexChanged);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.ForeColor = SystemColors.Control;
			this.label2.Location = new Point(3, 13);
			this.label2.Name = "label2";
			this.label2.Size = new Size(71, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Select Track:";
			//
			// lblGrid
			//
			this.lblGrid.AutoSize = true;
			this.lblGrid.BackColor = Color.Transparent;
			this.lblGrid.Cursor = Cursors.Default;
			this.lblGrid.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblGrid.ForeColor = SystemColors.ControlLight;
			this.lblGrid.Location = new Point(5, 112);
			this.lblGrid.Name = "lblGrid";
			this.lblGrid.RightToLeft = RightToLeft.No;
			this.lblGrid.Size = new Size(61, 13);
			this.lblGrid.TabIndex = 31;
			this.lblGrid.Text = "Y Axis Grid:";
			//
			// lblYAxisMin
			//
			this.lblYAxisMin.AutoSize = true;
			this.lblYAxisMin.BackColor = Color.Transparent;
			this.lblYAxisMin.Cursor = Cursors.Default;
			this.lblYAxisMin.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblYAxisMin.ForeColor = SystemColors.ControlLight;
			this.lblYAxisMin.Location = new Point(5, 58);
			this.lblYAxisMin.Name = "lblYAxisMin";
			this.lblYAxisMin.RightToLeft = RightToLeft.No;
			this.lblYAxisMin.Size = new Size(59, 13);
			this.lblYAxisMin.TabIndex = 29;
			this.lblYAxisMin.Text = "Y Axis Min:";
			//
			// lblYAxisMax
			//
			this.lblYAxisMax.AutoSize = true;
			this.lblYAxisMax.BackColor = Color.Transparent;
			this.lblYAxisMax.Cursor = Cursors.Default;
			this.lblYAxisMax.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblYAxisMax.ForeColor = SystemColors.ControlLight;
			this.lblYAxisMax.Location = new Point(5, 85);
			this.lblYAxisMax.Name = "lblYAxisMax";
			this.lblYAxisMax.RightToLeft = RightToLeft.No;
			this.lblYAxisMax.Size = new Size(62, 13);
			this.lblYAxisMax.TabIndex = 30;
			this.lblYAxisMax.Text = "Y Axis Max:";
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.BackColor = Color.Transparent;
			this.label1.Cursor = Cursors.Default;
			this.label1.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label1.ForeColor = SystemColors.ControlLight;
			this.label1.Location = new Point(5, 33);
			this.label1.Name = "label1";
			this.label1.RightToLeft = RightToLeft.No;
			this.label1.Size = new Size(37, 13);
			this.label1.TabIndex = 36;
			this.label1.Text = "Invert:";
			//
			// label4
			//
			this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.label4.BackColor = Color.Transparent;
			this.label4.Cursor = Cursors.Default;
			this.label4.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label4.ForeColor = SystemColors.ControlLight;
			this.label4.Location = new Point(5, 7);
			this.label4.Name = "label4";
			this.label4.RightToLeft = RightToLeft.No;
			this.label4.Size = new Size(239, 22);
			this.label4.TabIndex = 37;
			this.label4.Text = "Enter in a new value, or select from the list.";
			//
			// panel3
			//
			this.panel3.Controls.Add(this.cmbYOrigin);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.lblYAxisMax);
			this.panel3.Controls.Add(this.lblYAxisMin);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.lblGrid);
			this.panel3.Controls.Add(this.cmbYAxisGrid);
			this.panel3.Controls.Add(this.cmbYAxisMin);
			this.panel3.Controls.Add(this.Label6);
			this.panel3.Controls.Add(this.chkInvert);
			this.panel3.Controls.Add(this.cmbYAxisMax);
			this.panel3.Dock = DockStyle.Fill;
			this.panel3.Location = new Point(0, 39);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(256, 176);
			this.panel3.TabIndex = 38;
			//
			// frmReportScaleY
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.AutoSize = true;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(256, 244);
			this.ControlBox = false;
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Cursor = Cursors.Default;
			this.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Location = new Point(184, 250);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmReportScaleY";
			this.RightToLeft = RightToLeft.No;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Chart Y Scale Setting";
			this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
			this.Load += new EventHandler(this.frmReportScaleY_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
