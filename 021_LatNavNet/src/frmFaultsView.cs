/*
 * Shows the faults of the current lateral in a read-only grid. On load and on Refresh, UpdateData
 * loads the faults whose LateralID equals PublicDef.gLateralNumber and sorts them by measured
 * depth. FaultDataTable turns them into a DataTable with VS and TVD worked out per fault, and the
 * grid's layout and column styles are then applied again. Clicking a column header shows a help
 * text for that column. Grid errors are reported in a message box.
 */
using C1.Win.C1TrueDBGrid;
using DRANEREL.Well.Entity;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace LatNavNet
{
	internal class frmFaultsView : FormBase
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public C1.Win.C1TrueDBGrid.C1TrueDBGrid dtgFaults;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Button cmdRefesh;

		/// <summary>
		/// Created once per form and reused by each UpdateData call, so Refresh queries through the
		/// same repository instance.
		/// </summary>
		private readonly IEntityRepository<Fault> _faultRepository = new DranerelRepository<Fault>();

		#region Windows

		public frmFaultsView()
		{
			InitializeComponent();
		}

		protected override System.Drawing.Point? DefaultLocation
		{
			get
			{
				return GetLocationCenter();
			}
		}

		private void dtgFaults_Error(Object eventSender, ErrorEventArgs eventArgs)
		{
			// Setting Continue lets the grid carry on after the error; the exception text is then
			// shown to the user.
			eventArgs.Continue = true;
			MessageBox.Show(eventArgs.Exception.Message, "Critical");
		}

		private void dtgFaults_HeadClick(Object eventSender, ColEventArgs eventArgs)
		{
			// Column 0 of the grid is the hidden FaultID, so subtracting one maps Fault Name
			// (index 1) to case 0 through Direction (index 6) to case 5; a click on index 0
			// matches no case and shows nothing.
			switch (eventArgs.ColIndex - 1)
			{
				case 0:

					MessageBox.Show("Name - Name of fault", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 1:

					MessageBox.Show("MD at Fault - Measured depth of wellbore at point of fault", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 2:

					MessageBox.Show("VS at Fault - Vertical Section of wellbore at point of fault", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 3:

					MessageBox.Show("TVD at Fault - True Vertical Depth of wellbore at point of fault", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 4:

					MessageBox.Show("Throw - The vertical distance the formation moved", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 5:

					MessageBox.Show("Direction - The direction the formation moved" + '\n' + "'1' = Causes wellbore TSP to shift to a smaller (shallower) value" + '\n' + "'-1' = Causes wellbore TSP to shift to a larger (deeper) value", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
			}
			// Clears any column selection left behind by the header click.
			dtgFaults.SelectedCols.Clear();
		}

		private void cmdClose_Click(Object eventSender, EventArgs eventArgs)
		{
			this.Close();
		}

		/// <summary>
		/// Builds one row per fault in input order: a FaultID key column followed by six display
		/// columns declared as string, in the order that UpdateData's column indexes rely on.
		/// </summary>
		DataTable FaultDataTable(IEnumerable<Fault> faultColl)
		{
			DataTable _faultTable = new DataTable("FaultView");

			_faultTable.Columns.Add("FaultID", typeof(Guid));
			_faultTable.Columns.Add("Fault Name", typeof(string));
			_faultTable.Columns.Add("MD at Fault", typeof(string));
			_faultTable.Columns.Add("VS at Fault", typeof(string));
			_faultTable.Columns.Add("TVD at Fault", typeof(string));
			_faultTable.Columns.Add("Throw", typeof(string));
			_faultTable.Columns.Add("Direction", typeof(string));

			foreach (var item in faultColl)
			{
				DataRow dataRow = _faultTable.NewRow();
				dataRow["FaultID"] = item.FaultID;

				// A name that is empty or only whitespace is stored as DBNull, so its cell shows
				// blank.
				if (item.Name.Trim().Length > 0)
				{
					dataRow["Fault Name"] = item.Name;
				}
				else
				{
					dataRow["Fault Name"] = System.DBNull.Value;
				}

				var faultService = new FaultService();

				dataRow["MD at Fault"] = item.MeasureDepth;

				// The returned values are read by position: index 0 is VS and index 1 is TVD.
				var vsAndTvd = faultService.GetVSAndTVD(item);

				dataRow["VS at Fault"] = vsAndTvd[0];
				dataRow["TVD at Fault"] = vsAndTvd[1];

				dataRow["Throw"] = item.ThrowValue;

				dataRow["Direction"] = item.Direction;

				_faultTable.Rows.Add(dataRow);
			}

			// The table is added to a DataSet before returning; Tables[0] is that same table.
			DataSet ds = new DataSet();
			ds.Tables.Add(_faultTable);
			return ds.Tables[0];
		}

		private void frmFaultsView_Load(Object eventSender, EventArgs eventArgs)
		{
			try
			{
				UpdateData();
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void UpdateData()
		{
			// Only faults on the current global lateral are kept, ordered by ascending measured
			// depth, so the grid runs from shallowest MD to deepest.
			var faultColl = _faultRepository.FindAllByPredicate(f => f.LateralID == PublicDef.gLateralNumber, null).OrderBy(f => f.MeasureDepth);
			// Display column indexes used below follow the table built above: 0 FaultID, 1 Fault
			// Name, 2 MD, 3 VS, 4 TVD, 5 Throw, 6 Direction.
			this.dtgFaults.DataSource = FaultDataTable(faultColl);
			this.dtgFaults.RowDivider.Style = LineStyleEnum.Double;
			// Starts with no marquee; a grid click turns on row highlighting, and each Refresh
			// turns it off again here.
			this.dtgFaults.MarqueeStyle = MarqueeEnum.NoMarquee;
			this.dtgFaults.ColumnHeaders = true;
			this.dtgFaults.RecordSelectors = false;
			this.dtgFaults.AllowArrows = false;
			this.dtgFaults.AllowUpdate = false;
			this.dtgFaults.AllowAddNew = false;
			this.dtgFaults.AllowDelete = false;

			// The heading font is the caption font made bold.
			var newFont = new System.Drawing.Font(this.dtgFaults.Splits[0].CaptionStyle.Font,
									System.Drawing.FontStyle.Bold);

			this.dtgFaults.Splits[0].HeadingStyle.Font = newFont;

			this.dtgFaults.AllowSort = false;
			this.dtgFaults.AllowColMove = false;

			// Hides the FaultID key, which is kept only to identify rows.
			this.dtgFaults.Splits[0].DisplayColumns[0].Visible = false;

			this.dtgFaults.Splits[0].DisplayColumns[1].Style.HorizontalAlignment = AlignHorzEnum.Center;
			this.dtgFaults.Splits[0].DisplayColumns[1].Width = 80;
			this.dtgFaults.Splits[0].DisplayColumns[1].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;

			this.dtgFaults.Splits[0].DisplayColumns[2].Style.HorizontalAlignment = AlignHorzEnum.Far;
			this.dtgFaults.Splits[0].DisplayColumns[2].Width = 80;
			this.dtgFaults.Splits[0].DisplayColumns[2].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
			this.dtgFaults.Columns[2].NumberFormat = ".00";

			this.dtgFaults.Splits[0].DisplayColumns[3].Style.HorizontalAlignment = AlignHorzEnum.Far;
			this.dtgFaults.Splits[0].DisplayColumns[3].Width = 80;
			this.dtgFaults.Splits[0].DisplayColumns[3].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
			this.dtgFaults.Columns[3].NumberFormat = ".00";

			this.dtgFaults.Splits[0].DisplayColumns[4].Style.HorizontalAlignment = AlignHorzEnum.Far;
			this.dtgFaults.Splits[0].DisplayColumns[4].Width = 87;
			this.dtgFaults.Splits[0].DisplayColumns[4].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;

			this.dtgFaults.Splits[0].DisplayColumns[5].Style.HorizontalAlignment = AlignHorzEnum.Far;
			this.dtgFaults.Splits[0].DisplayColumns[5].Width = 53;
			this.dtgFaults.Splits[0].DisplayColumns[5].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;

			this.dtgFaults.Splits[0].DisplayColumns[6].Style.HorizontalAlignment = AlignHorzEnum.Center;
			this.dtgFaults.Splits[0].DisplayColumns[6].Width = 50;
			this.dtgFaults.Splits[0].DisplayColumns[6].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
		}

		private void dtgFaults_Click(Object sender, EventArgs e)
		{
			// Highlights the current row in black with a raised cell until the next UpdateData
			// resets the marquee.
			this.dtgFaults.MarqueeStyle = MarqueeEnum.HighlightRowRaiseCell;
			this.dtgFaults.HighLightRowStyle.BackColor = System.Drawing.Color.Black;
		}

		private void cmdRefesh_Click(Object sender, EventArgs e)
		{
			this.UpdateData();
		}

		#endregion

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// Releases the designer's component container, which holds the tooltip, before the
			// base form is disposed.
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Close is both the form's CancelButton and a Cancel DialogResult button, so pressing
		/// Escape closes the dialog. The grid is docked to fill the upper panel, and the button
		/// panel is docked to the bottom.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFaultsView));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cmdClose = new System.Windows.Forms.Button();
			this.dtgFaults = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdRefesh = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.dtgFaults)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();

			this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
			this.cmdClose.CausesValidation = false;
			this.cmdClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdClose.Location = new System.Drawing.Point(408, 3);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdClose.Size = new System.Drawing.Size(75, 23);
			this.cmdClose.TabIndex = 0;
			this.cmdClose.Text = "&Close";
			this.cmdClose.UseVisualStyleBackColor = false;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);

			this.dtgFaults.AllowUpdate = false;
			this.dtgFaults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtgFaults.GroupByCaption = "Drag a column header here to group by that column";
			this.dtgFaults.Images.Add(((System.Drawing.Image)(resources.GetObject("dtgFaults.Images"))));
			this.dtgFaults.Location = new System.Drawing.Point(0, 0);
			this.dtgFaults.Name = "dtgFaults";
			this.dtgFaults.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.dtgFaults.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.dtgFaults.PreviewInfo.ZoomFactor = 75D;
			this.dtgFaults.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("dtgFaults.PrintInfo.PageSettings")));
			this.dtgFaults.RowDivider.Color = System.Drawing.Color.DarkGray;
			this.dtgFaults.RowDivider.Style = C1.Win.C1TrueDBGrid.LineStyleEnum.Inset;
			this.dtgFaults.Size = new System.Drawing.Size(486, 193);
			this.dtgFaults.TabIndex = 1;
			this.dtgFaults.UseCompatibleTextRendering = false;
			this.dtgFaults.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
			this.dtgFaults.HeadClick += new C1.Win.C1TrueDBGrid.ColEventHandler(this.dtgFaults_HeadClick);
			this.dtgFaults.Error += new C1.Win.C1TrueDBGrid.ErrorEventHandler(this.dtgFaults_Error);
			this.dtgFaults.Click += new System.EventHandler(this.dtgFaults_Click);
			this.dtgFaults.PropBag = resources.GetString("dtgFaults.PropBag");

			this.panel1.Controls.Add(this.cmdRefesh);
			this.panel1.Controls.Add(this.cmdClose);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 193);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(486, 30);
			this.panel1.TabIndex = 2;

			this.cmdRefesh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdRefesh.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRefesh.Location = new System.Drawing.Point(327, 3);
			this.cmdRefesh.Name = "cmdRefesh";
			this.cmdRefesh.Size = new System.Drawing.Size(75, 23);
			this.cmdRefesh.TabIndex = 1;
			this.cmdRefesh.Text = "Refresh";
			this.cmdRefesh.UseVisualStyleBackColor = false;
			this.cmdRefesh.Click += new System.EventHandler(this.cmdRefesh_Click);

			this.panel2.Controls.Add(this.dtgFaults);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(486, 193);
			this.panel2.TabIndex = 3;

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoSize = true;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(486, 223);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Location = new System.Drawing.Point(184, 250);
			this.MinimizeBox = false;
			this.Name = "frmFaultsView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "View Faults  (read-only)";
			this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
			this.Load += new System.EventHandler(this.frmFaultsView_Load);
			((System.ComponentModel.ISupportInitialize)(this.dtgFaults)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
