namespace LatNavNet
{
	partial class frmAddSeriesData
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.OpenFileDialog fldOpen;
		private System.Windows.Forms.Button btnChoose;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Button btnParse;
		private System.Windows.Forms.DataGridView dgvTable;
		private System.Windows.Forms.ComboBox cmbSeriesDataType;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button cmdAdd;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox chkAllRows;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ContextMenuStrip ctxTableMenu;
		private System.Windows.Forms.ToolStripMenuItem insertRowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteRowToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem insertColumnsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteColumnsToolStripMenuItem;
		private System.Windows.Forms.ComboBox cmbAxisColumn;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmdClose = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.fldOpen = new System.Windows.Forms.OpenFileDialog();
			this.btnChoose = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnParse = new System.Windows.Forms.Button();
			this.dgvTable = new System.Windows.Forms.DataGridView();
			this.ctxTableMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.insertRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.insertColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmbSeriesDataType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.chkAllRows = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cmbAxisColumn = new System.Windows.Forms.ComboBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.dgvTable)).BeginInit();
			this.ctxTableMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
			this.cmdClose.Location = new System.Drawing.Point(494, 3);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(75, 23);
			this.cmdClose.TabIndex = 6;
			this.cmdClose.Text = "Cancel";
			this.cmdClose.UseVisualStyleBackColor = false;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cmdAdd);
			this.panel1.Controls.Add(this.cmdClose);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 403);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(572, 32);
			this.panel1.TabIndex = 0;
			// 
			// cmdAdd
			// 
			this.cmdAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdAdd.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAdd.Location = new System.Drawing.Point(416, 3);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.Size = new System.Drawing.Size(75, 23);
			this.cmdAdd.TabIndex = 5;
			this.cmdAdd.Text = "Add";
			this.cmdAdd.UseVisualStyleBackColor = false;
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// fldOpen
			// 
			this.fldOpen.Filter = "Excel Files|*.xls;*.xlsx|Text Files|*.txt|CSV Files|*.csv|All Files|*.*";
			// 
			// btnChoose
			// 
			this.btnChoose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnChoose.BackColor = System.Drawing.SystemColors.Control;
			this.btnChoose.Location = new System.Drawing.Point(416, 4);
			this.btnChoose.Name = "btnChoose";
			this.btnChoose.Size = new System.Drawing.Size(75, 23);
			this.btnChoose.TabIndex = 1;
			this.btnChoose.Text = "Choose";
			this.btnChoose.UseVisualStyleBackColor = false;
			this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Data File:";
			// 
			// txtFile
			// 
			this.txtFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtFile.Location = new System.Drawing.Point(70, 6);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(340, 20);
			this.txtFile.TabIndex = 0;
			// 
			// btnParse
			// 
			this.btnParse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnParse.BackColor = System.Drawing.SystemColors.Control;
			this.btnParse.Location = new System.Drawing.Point(494, 4);
			this.btnParse.Name = "btnParse";
			this.btnParse.Size = new System.Drawing.Size(75, 23);
			this.btnParse.TabIndex = 2;
			this.btnParse.Text = "Parse";
			this.btnParse.UseVisualStyleBackColor = false;
			this.btnParse.Click += new System.EventHandler(this.btnParse_Click);
			// 
			// dgvTable
			// 
			this.dgvTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dgvTable.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvTable.ContextMenuStrip = this.ctxTableMenu;
			this.dgvTable.Location = new System.Drawing.Point(0, 110);
			this.dgvTable.Name = "dgvTable";
			this.dgvTable.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
			this.dgvTable.Size = new System.Drawing.Size(569, 290);
			this.dgvTable.TabIndex = 6;
			// 
			// ctxTableMenu
			// 
			this.ctxTableMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.insertRowToolStripMenuItem,
				this.deleteRowToolStripMenuItem,
				this.toolStripSeparator1,
				this.insertColumnsToolStripMenuItem,
				this.deleteColumnsToolStripMenuItem
			});
			this.ctxTableMenu.Name = "ctxTableMenu";
			this.ctxTableMenu.Size = new System.Drawing.Size(167, 98);
			// 
			// insertRowToolStripMenuItem
			// 
			this.insertRowToolStripMenuItem.Name = "insertRowToolStripMenuItem";
			this.insertRowToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.insertRowToolStripMenuItem.Text = "Insert Row(s)";
			this.insertRowToolStripMenuItem.Click += new System.EventHandler(this.insertRowToolStripMenuItem_Click);
			// 
			// deleteRowToolStripMenuItem
			// 
			this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
			this.deleteRowToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.deleteRowToolStripMenuItem.Text = "Delete Row(s)";
			this.deleteRowToolStripMenuItem.Click += new System.EventHandler(this.deleteRowToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(163, 6);
			// 
			// insertColumnsToolStripMenuItem
			// 
			this.insertColumnsToolStripMenuItem.Name = "insertColumnsToolStripMenuItem";
			this.insertColumnsToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.insertColumnsToolStripMenuItem.Text = "Insert Column(s)";
			this.insertColumnsToolStripMenuItem.Click += new System.EventHandler(this.insertColumnsToolStripMenuItem_Click);
			// 
			// deleteColumnsToolStripMenuItem
			// 
			this.deleteColumnsToolStripMenuItem.Name = "deleteColumnsToolStripMenuItem";
			this.deleteColumnsToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.deleteColumnsToolStripMenuItem.Text = "Delete Column(s)";
			this.deleteColumnsToolStripMenuItem.Click += new System.EventHandler(this.deleteColumnsToolStripMenuItem_Click);
			// 
			// cmbSeriesDataType
			// 
			this.cmbSeriesDataType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cmbSeriesDataType.FormattingEnabled = true;
			this.cmbSeriesDataType.Location = new System.Drawing.Point(70, 59);
			this.cmbSeriesDataType.Name = "cmbSeriesDataType";
			this.cmbSeriesDataType.Size = new System.Drawing.Size(150, 21);
			this.cmbSeriesDataType.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.label2.Location = new System.Drawing.Point(12, 62);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 13);
			this.label2.TabIndex = 8;
			this.label2.Text = "Axis:";
			// 
			// txtName
			// 
			this.txtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtName.Location = new System.Drawing.Point(70, 33);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(340, 20);
			this.txtName.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.label3.Location = new System.Drawing.Point(12, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(38, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "Name:";
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.label4.Location = new System.Drawing.Point(226, 62);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(45, 13);
			this.label4.TabIndex = 11;
			this.label4.Text = "Column:";
			// 
			// chkAllRows
			// 
			this.chkAllRows.AutoSize = true;
			this.chkAllRows.Checked = true;
			this.chkAllRows.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAllRows.ForeColor = System.Drawing.SystemColors.Control;
			this.chkAllRows.Location = new System.Drawing.Point(70, 87);
			this.chkAllRows.Name = "chkAllRows";
			this.chkAllRows.Size = new System.Drawing.Size(67, 17);
			this.chkAllRows.TabIndex = 13;
			this.chkAllRows.Text = "All Rows";
			this.chkAllRows.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.label5.Location = new System.Drawing.Point(12, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(46, 13);
			this.label5.TabIndex = 14;
			this.label5.Text = "Options:";
			// 
			// cmbAxisColumn
			// 
			this.cmbAxisColumn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmbAxisColumn.FormattingEnabled = true;
			this.cmbAxisColumn.Location = new System.Drawing.Point(277, 59);
			this.cmbAxisColumn.Name = "cmbAxisColumn";
			this.cmbAxisColumn.Size = new System.Drawing.Size(133, 21);
			this.cmbAxisColumn.TabIndex = 16;
			// 
			// frmAddSeriesData
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(572, 435);
			this.ControlBox = false;
			this.Controls.Add(this.cmbAxisColumn);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.chkAllRows);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbSeriesDataType);
			this.Controls.Add(this.dgvTable);
			this.Controls.Add(this.btnParse);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnChoose);
			this.Controls.Add(this.panel1);
			this.Name = "frmAddSeriesData";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Add Series Data";
			this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2007Black;
			this.Load += new System.EventHandler(this.frmAddSeriesData_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.dgvTable)).EndInit();
			this.ctxTableMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
