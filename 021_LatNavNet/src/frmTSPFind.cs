/*
 * A dialog that looks up the plot value for a measured depth entered by the user. OK parses the
 * depth, selects matching rows from the data table of the offset whose ID was passed to the
 * constructor, and shows the first row's MD_Plot in the read-only box. Any edit to the depth
 * re-enables OK, and a failed lookup disables it until the text changes again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace LatNavNet
{

	internal class frmTSPFind : FormBase
	{
        private readonly Guid _offsetID;
		private IContainer components;
		public ToolTip ToolTip1;
		public Button cmdCancel;
		public Button cmdOK;
		public TextBox txtTSP;
		public TextBox txtOffsetMD;
		public Label Label2;
		public Label Label1;

		public frmTSPFind(Guid offsetID)
		{
			//This call is required by the Windows Form Designer.
            _offsetID = offsetID;
			InitializeComponent();
		}

        protected override Point? DefaultLocation
        {
            get { return GetLocationCenter(); }
        }

		private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}

		private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			double d = 0;
			// Parsing uses the user's culture, so "1234,5" is read as 1234.5 under a comma-decimal
			// culture.
			if (!double.TryParse(this.txtOffsetMD.Text, NumberStyles.Number, CultureInfo.CurrentCulture.NumberFormat,out d))
			{
				MessageBox.Show("Value must be numeric.", System.Windows.Forms.Application.ProductName);
				txtOffsetMD.Text = "";
				// This must follow the clear above, because clearing raises TextChanged, which
				// re-enables OK.
				cmdOK.Enabled = false;
				txtOffsetMD.Focus();
				return;
			}
            // The filter is formatted invariantly so DataTable expression syntax always gets a '.'
            // decimal, e.g. "MeasureDepth = 1234.5". The match is exact equality on the double.
            DataRow[] dr = modMain.MemoryManager.OffsetsManager[_offsetID].DataTable.Select(String.Format(CultureInfo.InvariantCulture, "MeasureDepth = {0}", d));
            if (!dr.Any())
			{
				MessageBox.Show("The Offset MD entered does not match any measured \ndepth values in the Offset Reading table.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cmdOK.Enabled = false;
				return;
			}

			// When several rows share the depth, only the first is shown.
			txtTSP.Text = dr[0]["MD_Plot"].ToString();
            cmdCancel.Text = "&Close";

		}

		private void frmTSPFind_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            try
            {
                cmdOK.Enabled = false;
            }
            catch(Exception exc)
            {
                MessageBox.Show(exc.Message, "Find TSP Based on Offset MD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}

		private void txtOffsetMD_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			cmdOK.Enabled = true;
			AcceptButton = this.cmdOK;
		    UpdateDefaultButton();
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new Container();
			ToolTip1 = new ToolTip(components);
			cmdCancel = new Button();
			cmdOK = new Button();
			txtTSP = new TextBox();
			txtOffsetMD = new TextBox();
			Label2 = new Label();
			Label1 = new Label();
			SuspendLayout();
			//
			// cmdCancel
			//
			cmdCancel.BackColor = SystemColors.Control;
			cmdCancel.Cursor = Cursors.Default;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			cmdCancel.ForeColor = SystemColors.ControlText;
			cmdCancel.Location = new Point(125, 84);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.RightToLeft = RightToLeft.No;
			cmdCancel.Size = new Size(65, 22);
			cmdCancel.TabIndex = 2;
			cmdCancel.Text = "&Cancel";
			cmdCancel.UseVisualStyleBackColor = false;
			cmdCancel.Click += cmdCancel_Click;
			//
			// cmdOK
			//
			cmdOK.BackColor = SystemColors.Control;
			cmdOK.Cursor = Cursors.Default;
			cmdOK.Enabled = false;
			cmdOK.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			cmdOK.ForeColor = SystemColors.ControlText;
			cmdOK.Location = new Point(32, 84);
			cmdOK.Name = "cmdOK";
			cmdOK.RightToLeft = RightToLeft.No;
			cmdOK.Size = new Size(65, 22);
			cmdOK.TabIndex = 1;
			cmdOK.Text = "&OK";
			cmdOK.UseVisualStyleBackColor = false;
			cmdOK.Click += cmdOK_Click;
			//
			// txtTSP
			//
			txtTSP.AcceptsReturn = true;
			txtTSP.BackColor = SystemColors.Window;
			txtTSP.Cursor = Cursors.IBeam;
			txtTSP.Enabled = false;
			txtTSP.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtTSP.ForeColor = SystemColors.WindowText;
			txtTSP.Location = new Point(124, 48);
			txtTSP.MaxLength = 0;
			txtTSP.Name = "txtTSP";
			txtTSP.RightToLeft = RightToLeft.No;
			txtTSP.Size = new Size(89, 20);
			txtTSP.TabIndex = 5;
			txtTSP.TabStop = false;
			//
			// txtOffsetMD
			//
			txtOffsetMD.AcceptsReturn = true;
			txtOffsetMD.BackColor = SystemColors.Window;
			txtOffsetMD.Cursor = Cursors.IBeam;
			txtOffsetMD.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtOffsetMD.ForeColor = SystemColors.WindowText;
			txtOffsetMD.Location = new Point(124, 16);
			txtOffsetMD.MaxLength = 0;
			txtOffsetMD.Name = "txtOffsetMD";
			txtOffsetMD.RightToLeft = RightToLeft.No;
			txtOffsetMD.Size = new Size(89, 20);
			txtOffsetMD.TabIndex = 0;
			txtOffsetMD.TextChanged += txtOffsetMD_TextChanged;
			//
			// Label2
			//
			Label2.BackColor = Color.Transparent;
			Label2.Cursor = Cursors.Default;
			Label2.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			Label2.ForeColor = SystemColors.ControlLight;
			Label2.Location = new Point(12, 51);
			Label2.Name = "Label2";
			Label2.RightToLeft = RightToLeft.No;
			Label2.Size = new Size(113, 17);
			Label2.TabIndex = 4;
			Label2.Text = "Variance From TSP 0:";
			//
			// Label1
			//
			Label1.BackColor = Color.Transparent;
			Label1.Cursor = Cursors.Default;
			Label1.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			Label1.ForeColor = SystemColors.ControlLight;
			Label1.Location = new Point(12, 19);
			Label1.Name = "Label1";
			Label1.RightToLeft = RightToLeft.No;
			Label1.Size = new Size(97, 17);
			Label1.TabIndex = 3;
			Label1.Text = "Offset MD:";
			//
			// frmTSPFind
			//
			AutoScaleBaseSize = new Size(5, 13);
			AutoSize = true;
			CancelButton = cmdCancel;
			ClientSize = new Size(221, 114);
			ControlBox = false;
			Controls.Add(txtTSP);
			Controls.Add(txtOffsetMD);
			Controls.Add(Label1);
			Controls.Add(cmdCancel);
			Controls.Add(cmdOK);
			Controls.Add(Label2);
			Cursor = Cursors.Default;
			Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Location = new Point(4, 23);
			Name = "frmTSPFind";
			RightToLeft = RightToLeft.No;
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "Find TSP Based on Offset MD";
			VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Windows7;
			Load += frmTSPFind_Load;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
