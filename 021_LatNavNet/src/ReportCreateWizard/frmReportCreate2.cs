/*
 * Wizard form for creating a report, holding fourteen steps that all share one
 * ReportCreateContext. Every step's control is docked into the form on load, and the Back, Next
 * and Cancel buttons drive the wizard and refresh which buttons are enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LinqKit;

namespace LatNavNet.ReportCreateWizard
{
	public class frmReportCreate2 : FormBase
	{
		private readonly Wizard _wizard;
		private readonly ReportCreateContext _context;

		private System.ComponentModel.IContainer components = null;
		private Panel pnlButtons;
		private Button cmdBack;
		private Button cmdCancel;
		private Button cmdNext;

		public frmReportCreate2()
		{
			InitializeComponent();

			// The steps are added in this order: x-axis, two track steps (false, then true), ten
			// graph steps with indexes 0 to 9, and finally the finish step.
			_context = new ReportCreateContext();
			_wizard = new Wizard(this);
			_wizard.AddStep(new XAxisStep(_context));
			_wizard.AddStep(new TrackStep(_context, false));
			_wizard.AddStep(new TrackStep(_context, true));
			Enumerable.Range(0, 10).ForEach(i => _wizard.AddStep(new GraphStep(_context, i)));
			_wizard.AddStep(new FinishStep(_context));
		}

		private void cmdNext_Click(object sender, EventArgs e)
		{
			_wizard.MoveNext();
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			cmdBack.Enabled = _wizard.ShouldEnableBackButton();
			cmdNext.Enabled = _wizard.ShouldEnableNextButton();
		}

		private void frmReportCreate_Load(object sender, EventArgs e)
		{
			// All step controls are added on load, docked to fill the form.
			foreach (var step in _wizard.Steps)
			{
				step.UserControl.Dock = DockStyle.Fill;
				Controls.Add(step.UserControl);
			}

			// Sending the bottom-docked panel to the back makes it dock first, so the fill-docked
			// step controls take only the space above it.
			pnlButtons.SendToBack();
			_wizard.MoveFirst();
			UpdateButtons();
		}

		private void cmdBack_Click(object sender, EventArgs e)
		{
			_wizard.MoveBack();
			UpdateButtons();
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Fills the shared context that every step was built with, so the wizard starts from a
		/// copy of the given report.
		/// </summary>
		public void CopyReport(DRANEREL.Charting.Entity.Report report)
		{
			_context.CopyFrom(report);
		}

        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Generated Code

		private void InitializeComponent()
		{
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.cmdBack = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.cmdBack);
            this.pnlButtons.Controls.Add(this.cmdCancel);
            this.pnlButtons.Controls.Add(this.cmdNext);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 385);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(478, 31);
            this.pnlButtons.TabIndex = 1;
            // 
            // cmdBack
            // 
            this.cmdBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdBack.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmdBack.Location = new System.Drawing.Point(317, 3);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(75, 23);
            this.cmdBack.TabIndex = 2;
            this.cmdBack.Text = "Back";
            this.cmdBack.UseVisualStyleBackColor = false;
            this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmdCancel.Location = new System.Drawing.Point(236, 3);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdNext
            // 
            this.cmdNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdNext.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmdNext.Location = new System.Drawing.Point(398, 3);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(75, 23);
            this.cmdNext.TabIndex = 0;
            this.cmdNext.Text = "Next";
            this.cmdNext.UseVisualStyleBackColor = false;
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // 
            // frmReportCreate2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 416);
            this.ControlBox = false;
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmReportCreate2";
            this.ShowInTaskbar = false;
            this.Text = "Create Report";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Windows7;
            this.Load += new System.EventHandler(this.frmReportCreate_Load);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
	}
}
