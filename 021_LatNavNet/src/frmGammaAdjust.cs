/*
 * Provides a tool window for adjusting gamma-ray curve data over a measured-depth range or the
 * whole table. The user picks an algorithm by radio button and enters a value; Apply validates the
 * inputs and builds an adjustor for the range and value. The adjustor runs against the shared
 * memory manager, the gamma curve is marked modified, the data is persisted and the charts are
 * redrawn. Each radio button's Tag carries its algorithm, and _radios is filled in Load, so Apply
 * relies on Load having run first.
 */
using DRANEREL.Application.Gamma.Adjustor;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using LatNavNet.Custom.Classes;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LatNavNet
{
	internal class frmGammaAdjust
        : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmGammaAdjust));
        /// <summary>
        /// Radio buttons whose Tag holds an AdjustorAlgorithmEnum; cmdOK_Click reads the algorithm
        /// from whichever one is checked.
        /// </summary>
        private readonly List<RadioButton> _radios = new List<RadioButton>();

        private IContainer components;
        public ToolTip ToolTip1;
        public TextBox txtEndMD;
        public TextBox txtStartMD;
        public CheckBox chkEntireDB;
        public Label LblEndMD;
        public Label LblStartMD;
        public Button cmdCancel;
        public Button cmdOK;
        public TextBox txtAdjValue;
        public RadioButton optReset;
        public RadioButton optCurveShift;
        public RadioButton optMultiplier;
        public RadioButton optStraddle;
        public Label lblInstructions;
        private RadioButton optBandPass;
        private Panel panel1;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private FlowLayoutPanel flowLayoutPanel1;

        public frmGammaAdjust() : base()
		{
			InitializeComponent();
		}


		/// <summary>
		/// While the whole table is selected, the depth boxes are disabled because Apply ignores
		/// them and takes the range from the data instead.
		/// </summary>
		private void chkEntireDB_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{

			txtStartMD.Enabled = !chkEntireDB.Checked;
            txtEndMD.Enabled = !chkEntireDB.Checked;
        }


		private void cmdCancel_Click(Object eventSender, EventArgs eventArgs)
		{
			Close();
		}


		/// <summary>
		/// Checks run in order: data present, depths numeric, value numeric, adjustor valid, then
		/// the memory manager lock, so nothing is changed until every check has passed. The finally
		/// block restores the cursor on every exit, including the early returns.
		/// </summary>
		private void cmdOK_Click(Object eventSender, EventArgs eventArgs)
		{
			try
			{

                DataTable data = modMain.MemoryManager.CurveDataTable;
				if (data.Rows.Count == 0)
				{
					MessageBox.Show("No Gamma Ray values present. Cannot continue.", "Gamma Adjust", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					Cursor = Cursors.Default;
					return;
				}

                double startMeasureDepth = 0;
                // When the whole table is selected, parsing is skipped and the depths are filled
                // below.
                if (!chkEntireDB.Checked && !double.TryParse(txtStartMD.Text, out startMeasureDepth))
				{
					MessageBox.Show("Start MD must be numeric.", "Gamma Adjust", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					txtStartMD.Focus();
					return;
				}

                double endMeasureDepth = 0;
                if (!chkEntireDB.Checked && !double.TryParse(txtEndMD.Text, out endMeasureDepth))
				{
					MessageBox.Show("End MD must be numeric.", "Gamma Adjust", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					txtEndMD.Focus();
					return;
				}

				if (chkEntireDB.Checked)
				{
					// Uses the first and last rows as they stand in the table; for example, first
					// MD 1000 and last MD 5000 give the range 1000 to 5000.
					startMeasureDepth = (double)data.Rows.OfType<DataRow>().First<DataRow>()["MeasureDepth"];
					endMeasureDepth = (double)data.Rows.OfType<DataRow>().Last<DataRow>()["MeasureDepth"];
				}

                double adjustValue = 0;
				// Reset takes no value, so adjustValue stays 0 for it.
				if (!optReset.Checked && !double.TryParse(txtAdjValue.Text, out adjustValue))
				{
					MessageBox.Show("Value must be numeric.", "Gamma Adjust", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					txtAdjValue.Focus();
					return;
				}

				Cursor = Cursors.WaitCursor;
				cmdCancel.Text = "&Close";

                // First throws if no button is checked; Load checks optMultiplier to make sure one
                // starts selected.
                AdjustorAlgorithmEnum algorithm = (AdjustorAlgorithmEnum)_radios.First(r => r.Checked).Tag;

                var advanceFactory = new AdjustorFactory();
                // When the lateral has no null value, -999.25 is used as the null marker.
                var adjustor = advanceFactory.CreateAdjustor(algorithm, modMain.MemoryManager, startMeasureDepth, endMeasureDepth, adjustValue, modMain.MemoryManager.Lateral.NullValue ?? -999.25);

                if (!adjustor.IsValid)
                {
                    MessageBox.Show(adjustor.ValidationMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtAdjValue.Focus();
                    return;
                }

				// If the lock cannot be taken, the adjustment is abandoned and no data has been
				// changed.
				if (!CanLockMemoryManager())
				{
					return;
				}

				adjustor.Adjust();

				// Only the first gamma-ray curve gets the new description and the Modified state;
				// if none exists, the data is still persisted.
				var gammaCurve = modMain.MemoryManager.Curves.FirstOrDefault(c => c.CurveType == CurveType.GAMMA_RAY);
                if (gammaCurve != null)
                {
                    gammaCurve.Description = advanceFactory.GetAlgorithmDescription(algorithm, adjustValue);
                    gammaCurve.ChangeState = ChangeState.Modified;
                }
				modMain.MemoryManager.Persist(this, true);

				modMain.FrmMainForm.CallUpdateCharts(false);
				modMain.FrmMainForm.SetSbText("Chart Data Updated...", false, 1);

				return;
			}
			catch (Exception ex)
			{
                MessageBox.Show(ex.Message, "Gamma Adjust", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                Logger.Error(ex);

                Cursor = Cursors.Default;

                return;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}


		/// <summary>
		/// optMultiplier.Checked fires its handler before any Tag is set, which works because that
		/// handler only updates the prompt. Clearing _radios before adding keeps the list free of
		/// duplicates if Load runs again.
		/// </summary>
		private void frmGammaAdjust_Load(Object eventSender, EventArgs eventArgs)
        {
			chkEntireDB.Checked = false;
			optMultiplier.Checked = true;

			txtStartMD.Focus();

            // stored the algorithm in the radio buttons Tag property.
            optBandPass.Tag = AdjustorAlgorithmEnum.BandpassFilter;
            optStraddle.Tag = AdjustorAlgorithmEnum.StraddleAvg;
            optMultiplier.Tag = AdjustorAlgorithmEnum.Multiplier;
            optCurveShift.Tag = AdjustorAlgorithmEnum.CurveShift;
            optReset.Tag = AdjustorAlgorithmEnum.Reset;

            _radios.Clear();
            _radios.Add(optBandPass);
            _radios.Add(optStraddle);
            _radios.Add(optMultiplier);
            _radios.Add(optCurveShift);
            _radios.Add(optReset);
        }

        /// <summary>
        /// Opens the window to the right of the top charts form.
        /// </summary>
        protected override Point? DefaultLocation
        {
            get { return GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true); }
        }


		/// <summary>
		/// CheckedChanged fires for both the button losing its check and the one gaining it; the
		/// guard lets only the newly selected button set the prompt. The other option handlers use
		/// the same guard.
		/// </summary>
		private void optCurveShift_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
			if (!((RadioButton)eventSender).Checked)
			{
				return;
			}

            SetAdjValueVisible("Enter curve shift:", true);
		}


		private void optMultiplier_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
			if (!((RadioButton)eventSender).Checked)
			{
				return;
			}

            SetAdjValueVisible("Enter multiplier:", true);
        }


        private void optReset_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
			if (!((RadioButton)eventSender).Checked)
			{
				return;
			}

            SetAdjValueVisible("", false);
        }


		private void optStraddle_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
			if (!((RadioButton)eventSender).Checked)
			{
				return;
			}

            SetAdjValueVisible("Enter the number of rows to average:", true);
        }

        private void optBandPass_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked)
            {
                return;
            }

            SetAdjValueVisible("Enter bandpass filter width (%):", true);
        }

        /// <summary>
        /// Clearing the text stops a value typed for one algorithm from carrying over to another.
        /// </summary>
        private void SetAdjValueVisible(String text, Boolean visible)
        {
            lblInstructions.Visible = visible;
            lblInstructions.Text = text;
            txtAdjValue.Text = "";
            txtAdjValue.Enabled = visible;
            txtAdjValue.Visible = visible;
            if (visible)
            {
                txtAdjValue.Focus();
            }
        }

		/// <summary>
		/// Without Shift the clicked depth sets the start; with Shift it sets the end. The value is
		/// rounded to two decimals, so 1234.567 becomes "1234.57".
		/// </summary>
		public void SetMeasureDepthClicked(Double depth, Boolean shiftPressed)
		{
			if (!shiftPressed)
			{

				txtStartMD.Text = string.Format("{0:0.00}", depth);
			}
			else
			{
				
				txtEndMD.Text = string.Format("{0:0.00}", depth);
			}
		}


		private void frmGammaAdjust_FormClosing(Object sender, FormClosingEventArgs e)
		{
            // Clears the form reference held in modMain when the window closes.
            modMain.FrmAdjGamma = null;
        }

        /// <summary>
        /// Disposes the designer container, which owns ToolTip1.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(Boolean Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Wires all event handlers. cmdCancel is the form's CancelButton, so Esc also triggers it.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new Container();
            ToolTip1 = new ToolTip(components);
            cmdCancel = new Button();
            panel2 = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            chkEntireDB = new CheckBox();
            txtEndMD = new TextBox();
            txtStartMD = new TextBox();
            LblStartMD = new Label();
            LblEndMD = new Label();
            tableLayoutPanel3 = new TableLayoutPanel();
            optBandPass = new RadioButton();
            optStraddle = new RadioButton();
            optReset = new RadioButton();
            lblInstructions = new Label();
            optMultiplier = new RadioButton();
            optCurveShift = new RadioButton();
            txtAdjValue = new TextBox();
            panel1 = new Panel();
            cmdOK = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            panel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            panel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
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
            cmdCancel.Location = new Point(219, 3);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = RightToLeft.No;
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 1;
            cmdCancel.Text = "&Close";
            cmdCancel.UseVisualStyleBackColor = false;
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            // 
            // panel2
            // 
            panel2.Controls.Add(tableLayoutPanel1);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(297, 310);
            panel2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 70F));
            tableLayoutPanel1.Size = new Size(297, 310);
            tableLayoutPanel1.TabIndex = 12;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel2.Controls.Add(txtEndMD, 1, 2);
            tableLayoutPanel2.Controls.Add(txtStartMD, 1, 1);
            tableLayoutPanel2.Controls.Add(LblStartMD, 0, 1);
            tableLayoutPanel2.Controls.Add(LblEndMD, 0, 2);
            tableLayoutPanel2.Controls.Add(chkEntireDB, 0, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 3;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 34F));
            tableLayoutPanel2.Size = new Size(291, 87);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // chkEntireDB
            // 
            chkEntireDB.BackColor = Color.Transparent;
            tableLayoutPanel2.SetColumnSpan(chkEntireDB, 2);
            chkEntireDB.Cursor = Cursors.Default;
            chkEntireDB.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkEntireDB.ForeColor = SystemColors.ControlLight;
            chkEntireDB.Location = new Point(3, 3);
            chkEntireDB.Name = "chkEntireDB";
            chkEntireDB.Padding = new Padding(0, 4, 0, 0);
            chkEntireDB.RightToLeft = RightToLeft.No;
            chkEntireDB.Size = new Size(161, 22);
            chkEntireDB.TabIndex = 0;
            chkEntireDB.Text = "Adjust Entire Database";
            chkEntireDB.UseVisualStyleBackColor = false;
            chkEntireDB.CheckStateChanged += new EventHandler(chkEntireDB_CheckStateChanged);
            // 
            // txtEndMD
            // 
            txtEndMD.AcceptsReturn = true;
            txtEndMD.BackColor = SystemColors.Window;
            txtEndMD.Cursor = Cursors.IBeam;
            txtEndMD.Dock = DockStyle.Fill;
            txtEndMD.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtEndMD.ForeColor = SystemColors.WindowText;
            txtEndMD.Location = new Point(206, 59);
            txtEndMD.MaxLength = 0;
            txtEndMD.Name = "txtEndMD";
            txtEndMD.RightToLeft = RightToLeft.No;
            txtEndMD.Size = new Size(82, 20);
            txtEndMD.TabIndex = 2;
            // 
            // txtStartMD
            // 
            txtStartMD.AcceptsReturn = true;
            txtStartMD.BackColor = SystemColors.Window;
            txtStartMD.Cursor = Cursors.IBeam;
            txtStartMD.Dock = DockStyle.Fill;
            txtStartMD.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtStartMD.ForeColor = SystemColors.WindowText;
            txtStartMD.Location = new Point(206, 31);
            txtStartMD.MaxLength = 0;
            txtStartMD.Name = "txtStartMD";
            txtStartMD.RightToLeft = RightToLeft.No;
            txtStartMD.Size = new Size(82, 20);
            txtStartMD.TabIndex = 1;
            // 
            // LblStartMD
            // 
            LblStartMD.BackColor = Color.Transparent;
            LblStartMD.Cursor = Cursors.Default;
            LblStartMD.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LblStartMD.ForeColor = SystemColors.ControlLight;
            LblStartMD.Location = new Point(3, 28);
            LblStartMD.Name = "LblStartMD";
            LblStartMD.Padding = new Padding(0, 4, 0, 0);
            LblStartMD.RightToLeft = RightToLeft.No;
            LblStartMD.Size = new Size(143, 17);
            LblStartMD.TabIndex = 13;
            LblStartMD.Text = "Begin Adjustments at MD:";
            // 
            // LblEndMD
            // 
            LblEndMD.BackColor = Color.Transparent;
            LblEndMD.Cursor = Cursors.Default;
            LblEndMD.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LblEndMD.ForeColor = SystemColors.ControlLight;
            LblEndMD.Location = new Point(3, 56);
            LblEndMD.Name = "LblEndMD";
            LblEndMD.Padding = new Padding(0, 4, 0, 0);
            LblEndMD.RightToLeft = RightToLeft.No;
            LblEndMD.Size = new Size(143, 17);
            LblEndMD.TabIndex = 14;
            LblEndMD.Text = "End Adjustments at MD:";
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 1;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Controls.Add(flowLayoutPanel1, 0, 5);
            tableLayoutPanel3.Controls.Add(optBandPass, 0, 4);
            tableLayoutPanel3.Controls.Add(optStraddle, 0, 0);
            tableLayoutPanel3.Controls.Add(optReset, 0, 3);
            tableLayoutPanel3.Controls.Add(optMultiplier, 0, 1);
            tableLayoutPanel3.Controls.Add(optCurveShift, 0, 2);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(3, 96);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.Padding = new Padding(4);
            tableLayoutPanel3.RowCount = 6;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 15.625F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 15.625F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 15.625F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 15.625F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 15.625F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 10.9375F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 10.9375F));
            tableLayoutPanel3.Size = new Size(291, 211);
            tableLayoutPanel3.TabIndex = 1;
            // 
            // optBandPass
            // 
            optBandPass.AutoSize = true;
            optBandPass.ForeColor = SystemColors.ControlLight;
            optBandPass.Location = new Point(7, 147);
            optBandPass.Name = "optBandPass";
            optBandPass.Size = new Size(106, 17);
            optBandPass.TabIndex = 4;
            optBandPass.TabStop = true;
            optBandPass.Text = "Apply Spike Filter";
            optBandPass.UseVisualStyleBackColor = true;
            optBandPass.CheckedChanged += new EventHandler(optBandPass_CheckedChanged);
            // 
            // optStraddle
            // 
            optStraddle.AutoSize = true;
            optStraddle.BackColor = Color.Transparent;
            optStraddle.Cursor = Cursors.Default;
            optStraddle.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            optStraddle.ForeColor = SystemColors.ControlLight;
            optStraddle.Location = new Point(7, 7);
            optStraddle.Name = "optStraddle";
            optStraddle.RightToLeft = RightToLeft.No;
            optStraddle.Size = new Size(115, 17);
            optStraddle.TabIndex = 0;
            optStraddle.Text = "Straddle Averaging";
            optStraddle.UseVisualStyleBackColor = false;
            optStraddle.CheckedChanged += new EventHandler(optStraddle_CheckedChanged);
            // 
            // optReset
            // 
            optReset.AutoSize = true;
            optReset.BackColor = Color.Transparent;
            optReset.Cursor = Cursors.Default;
            optReset.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            optReset.ForeColor = SystemColors.ControlLight;
            optReset.Location = new Point(7, 112);
            optReset.Name = "optReset";
            optReset.RightToLeft = RightToLeft.No;
            optReset.Size = new Size(177, 17);
            optReset.TabIndex = 3;
            optReset.TabStop = true;
            optReset.Text = "Reset to Original Gamma Values";
            optReset.UseVisualStyleBackColor = false;
            optReset.CheckedChanged += new EventHandler(optReset_CheckedChanged);
            // 
            // lblInstructions
            // 
            lblInstructions.AutoSize = true;
            lblInstructions.BackColor = Color.Transparent;
            lblInstructions.Cursor = Cursors.Default;
            lblInstructions.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblInstructions.ForeColor = SystemColors.ControlLight;
            lblInstructions.Location = new Point(3, 0);
            lblInstructions.Name = "lblInstructions";
            lblInstructions.Padding = new Padding(0, 4, 0, 0);
            lblInstructions.RightToLeft = RightToLeft.No;
            lblInstructions.Size = new Size(60, 17);
            lblInstructions.TabIndex = 11;
            lblInstructions.Text = "instructions";
            // 
            // optMultiplier
            // 
            optMultiplier.AutoSize = true;
            optMultiplier.BackColor = Color.Transparent;
            optMultiplier.Cursor = Cursors.Default;
            optMultiplier.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            optMultiplier.ForeColor = SystemColors.ControlLight;
            optMultiplier.Location = new Point(7, 42);
            optMultiplier.Name = "optMultiplier";
            optMultiplier.RightToLeft = RightToLeft.No;
            optMultiplier.Size = new Size(66, 17);
            optMultiplier.TabIndex = 1;
            optMultiplier.Text = "Multiplier";
            optMultiplier.UseVisualStyleBackColor = false;
            optMultiplier.CheckedChanged += new EventHandler(optMultiplier_CheckedChanged);
            // 
            // optCurveShift
            // 
            optCurveShift.AutoSize = true;
            optCurveShift.BackColor = Color.Transparent;
            optCurveShift.Cursor = Cursors.Default;
            optCurveShift.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            optCurveShift.ForeColor = SystemColors.ControlLight;
            optCurveShift.Location = new Point(7, 77);
            optCurveShift.Name = "optCurveShift";
            optCurveShift.RightToLeft = RightToLeft.No;
            optCurveShift.Size = new Size(77, 17);
            optCurveShift.TabIndex = 2;
            optCurveShift.Text = "Curve Shift";
            optCurveShift.UseVisualStyleBackColor = false;
            optCurveShift.CheckedChanged += new EventHandler(optCurveShift_CheckedChanged);
            // 
            // txtAdjValue
            // 
            txtAdjValue.AcceptsReturn = true;
            txtAdjValue.BackColor = SystemColors.Window;
            txtAdjValue.Cursor = Cursors.IBeam;
            txtAdjValue.Enabled = false;
            txtAdjValue.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtAdjValue.ForeColor = SystemColors.WindowText;
            txtAdjValue.Location = new Point(69, 3);
            txtAdjValue.MaxLength = 0;
            txtAdjValue.Name = "txtAdjValue";
            txtAdjValue.RightToLeft = RightToLeft.No;
            txtAdjValue.Size = new Size(53, 20);
            txtAdjValue.TabIndex = 2;
            txtAdjValue.Text = " ";
            // 
            // panel1
            // 
            panel1.Controls.Add(cmdCancel);
            panel1.Controls.Add(cmdOK);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 310);
            panel1.Name = "panel1";
            panel1.Size = new Size(297, 31);
            panel1.TabIndex = 1;
            // 
            // cmdOK
            // 
            cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdOK.BackColor = SystemColors.Control;
            cmdOK.Cursor = Cursors.Default;
            cmdOK.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdOK.ForeColor = SystemColors.ControlText;
            cmdOK.Location = new Point(138, 3);
            cmdOK.Name = "cmdOK";
            cmdOK.RightToLeft = RightToLeft.No;
            cmdOK.Size = new Size(75, 23);
            cmdOK.TabIndex = 0;
            cmdOK.Text = "&Apply";
            cmdOK.UseVisualStyleBackColor = false;
            cmdOK.Click += new EventHandler(cmdOK_Click);
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(lblInstructions);
            flowLayoutPanel1.Controls.Add(txtAdjValue);
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.Location = new Point(7, 182);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(277, 22);
            flowLayoutPanel1.TabIndex = 2;
            // 
            // frmGammaAdjust
            // 
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = cmdCancel;
            ClientSize = new Size(297, 341);
            ControlBox = false;
            Controls.Add(panel2);
            Controls.Add(panel1);
            Cursor = Cursors.Default;
            Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Location = new Point(3, 22);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmGammaAdjust";
            RightToLeft = RightToLeft.No;
            Text = "Adjust Gamma Data";
            VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            FormClosing += new FormClosingEventHandler(frmGammaAdjust_FormClosing);
            Load += new EventHandler(frmGammaAdjust_Load);
            panel2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            panel1.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
	}
}
