namespace FileImportTool
{
	partial class FrmFileImport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFileImport));
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabSelect = new System.Windows.Forms.TabPage();
            this.lblSelectWell = new System.Windows.Forms.Label();
            this.cbWells = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdChoose = new System.Windows.Forms.Button();
            this.cmdImport = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.tabSurvey = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.dataGridSurvey = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSurveyImport = new System.Windows.Forms.Button();
            this.btnCancelSurvey = new System.Windows.Forms.Button();
            this.tabLAS = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.dataGridLAS = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colImport = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panel7 = new System.Windows.Forms.Panel();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnLASImport = new System.Windows.Forms.Button();
            this.cbLog = new System.Windows.Forms.CheckBox();
            this.btnCancelLas = new System.Windows.Forms.Button();
            this.fdOpen = new System.Windows.Forms.OpenFileDialog();
            this.tabControlMain.SuspendLayout();
            this.tabSelect.SuspendLayout();
            this.tabSurvey.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSurvey)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabLAS.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridLAS)).BeginInit();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabSelect);
            this.tabControlMain.Controls.Add(this.tabSurvey);
            this.tabControlMain.Controls.Add(this.tabLAS);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(963, 575);
            this.tabControlMain.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControlMain.TabIndex = 0;
            // 
            // tabSelect
            // 
            this.tabSelect.Controls.Add(this.lblSelectWell);
            this.tabSelect.Controls.Add(this.cbWells);
            this.tabSelect.Controls.Add(this.label2);
            this.tabSelect.Controls.Add(this.cmdChoose);
            this.tabSelect.Controls.Add(this.cmdImport);
            this.tabSelect.Controls.Add(this.txtFileName);
            this.tabSelect.Location = new System.Drawing.Point(4, 22);
            this.tabSelect.Name = "tabSelect";
            this.tabSelect.Padding = new System.Windows.Forms.Padding(3);
            this.tabSelect.Size = new System.Drawing.Size(955, 549);
            this.tabSelect.TabIndex = 0;
            this.tabSelect.Text = "Select Files";
            this.tabSelect.UseVisualStyleBackColor = true;
            // 
            // lblSelectWell
            // 
            this.lblSelectWell.AutoSize = true;
            this.lblSelectWell.Location = new System.Drawing.Point(173, 223);
            this.lblSelectWell.Name = "lblSelectWell";
            this.lblSelectWell.Size = new System.Drawing.Size(64, 13);
            this.lblSelectWell.TabIndex = 11;
            this.lblSelectWell.Text = "Select Well:";
            // 
            // cbWells
            // 
            this.cbWells.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWells.FormattingEnabled = true;
            this.cbWells.Location = new System.Drawing.Point(176, 239);
            this.cbWells.Name = "cbWells";
            this.cbWells.Size = new System.Drawing.Size(605, 21);
            this.cbWells.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(173, 278);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Import File:";
            // 
            // cmdChoose
            // 
            this.cmdChoose.Location = new System.Drawing.Point(639, 273);
            this.cmdChoose.Name = "cmdChoose";
            this.cmdChoose.Size = new System.Drawing.Size(75, 23);
            this.cmdChoose.TabIndex = 14;
            this.cmdChoose.Text = "Choose";
            this.cmdChoose.UseVisualStyleBackColor = true;
            this.cmdChoose.Click += new System.EventHandler(this.cmdChoose_Click);
            // 
            // cmdImport
            // 
            this.cmdImport.Location = new System.Drawing.Point(639, 302);
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.Size = new System.Drawing.Size(75, 23);
            this.cmdImport.TabIndex = 13;
            this.cmdImport.Text = "Import";
            this.cmdImport.UseVisualStyleBackColor = true;
            this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(248, 275);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(385, 20);
            this.txtFileName.TabIndex = 12;
            // 
            // tabSurvey
            // 
            this.tabSurvey.Controls.Add(this.panel6);
            this.tabSurvey.Controls.Add(this.panel1);
            this.tabSurvey.Location = new System.Drawing.Point(4, 22);
            this.tabSurvey.Name = "tabSurvey";
            this.tabSurvey.Padding = new System.Windows.Forms.Padding(3);
            this.tabSurvey.Size = new System.Drawing.Size(955, 549);
            this.tabSurvey.TabIndex = 1;
            this.tabSurvey.Text = "Survey Data";
            this.tabSurvey.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.dataGridSurvey);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(3, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(949, 513);
            this.panel6.TabIndex = 4;
            // 
            // dataGridSurvey
            // 
            this.dataGridSurvey.AllowUserToAddRows = false;
            this.dataGridSurvey.AllowUserToDeleteRows = false;
            this.dataGridSurvey.AllowUserToResizeRows = false;
            this.dataGridSurvey.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridSurvey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridSurvey.Location = new System.Drawing.Point(0, 0);
            this.dataGridSurvey.Name = "dataGridSurvey";
            this.dataGridSurvey.Size = new System.Drawing.Size(949, 513);
            this.dataGridSurvey.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSurveyImport);
            this.panel1.Controls.Add(this.btnCancelSurvey);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 516);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(949, 30);
            this.panel1.TabIndex = 3;
            // 
            // btnSurveyImport
            // 
            this.btnSurveyImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSurveyImport.Location = new System.Drawing.Point(788, 3);
            this.btnSurveyImport.Name = "btnSurveyImport";
            this.btnSurveyImport.Size = new System.Drawing.Size(75, 23);
            this.btnSurveyImport.TabIndex = 1;
            this.btnSurveyImport.Text = "Import";
            this.btnSurveyImport.UseVisualStyleBackColor = true;
            this.btnSurveyImport.Click += new System.EventHandler(this.btnSurveyImport_Click);
            // 
            // btnCancelSurvey
            // 
            this.btnCancelSurvey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelSurvey.Location = new System.Drawing.Point(869, 3);
            this.btnCancelSurvey.Name = "btnCancelSurvey";
            this.btnCancelSurvey.Size = new System.Drawing.Size(75, 23);
            this.btnCancelSurvey.TabIndex = 2;
            this.btnCancelSurvey.Text = "Cancel";
            this.btnCancelSurvey.UseVisualStyleBackColor = true;
            this.btnCancelSurvey.Click += new System.EventHandler(this.btnCancelSurvey_Click);
            // 
            // tabLAS
            // 
            this.tabLAS.Controls.Add(this.panel4);
            this.tabLAS.Controls.Add(this.panel3);
            this.tabLAS.Location = new System.Drawing.Point(4, 22);
            this.tabLAS.Name = "tabLAS";
            this.tabLAS.Padding = new System.Windows.Forms.Padding(3);
            this.tabLAS.Size = new System.Drawing.Size(955, 549);
            this.tabLAS.TabIndex = 2;
            this.tabLAS.Text = "LAS/Gamma Data";
            this.tabLAS.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel8);
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(949, 509);
            this.panel4.TabIndex = 7;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.dataGridLAS);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(949, 381);
            this.panel8.TabIndex = 3;
            // 
            // dataGridLAS
            // 
            this.dataGridLAS.AllowUserToAddRows = false;
            this.dataGridLAS.AllowUserToDeleteRows = false;
            this.dataGridLAS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridLAS.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colUnit,
            this.colDescription,
            this.colDataType,
            this.colImport});
            this.dataGridLAS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridLAS.Location = new System.Drawing.Point(0, 0);
            this.dataGridLAS.Name = "dataGridLAS";
            this.dataGridLAS.Size = new System.Drawing.Size(949, 381);
            this.dataGridLAS.TabIndex = 0;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // colUnit
            // 
            this.colUnit.DataPropertyName = "Unit";
            this.colUnit.HeaderText = "Unit";
            this.colUnit.Name = "colUnit";
            // 
            // colDescription
            // 
            this.colDescription.DataPropertyName = "Description";
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            // 
            // colDataType
            // 
            this.colDataType.HeaderText = "Data Type";
            this.colDataType.Name = "colDataType";
            this.colDataType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDataType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colImport
            // 
            this.colImport.HeaderText = "Import?";
            this.colImport.Name = "colImport";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.chart);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(0, 381);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(949, 128);
            this.panel7.TabIndex = 2;
            // 
            // chart
            // 
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chart.Legends.Add(legend1);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Legend = "Legend1";
            series1.Name = "Log Preview";
            this.chart.Series.Add(series1);
            this.chart.Size = new System.Drawing.Size(949, 128);
            this.chart.TabIndex = 1;
            this.chart.Text = "Log Preview";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnLASImport);
            this.panel3.Controls.Add(this.cbLog);
            this.panel3.Controls.Add(this.btnCancelLas);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(3, 512);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(949, 34);
            this.panel3.TabIndex = 6;
            // 
            // btnLASImport
            // 
            this.btnLASImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLASImport.Location = new System.Drawing.Point(788, 6);
            this.btnLASImport.Name = "btnLASImport";
            this.btnLASImport.Size = new System.Drawing.Size(75, 23);
            this.btnLASImport.TabIndex = 3;
            this.btnLASImport.Text = "Import";
            this.btnLASImport.UseVisualStyleBackColor = true;
            this.btnLASImport.Click += new System.EventHandler(this.btnLASImport_Click);
            // 
            // cbLog
            // 
            this.cbLog.AutoSize = true;
            this.cbLog.Location = new System.Drawing.Point(3, 3);
            this.cbLog.Name = "cbLog";
            this.cbLog.Size = new System.Drawing.Size(96, 17);
            this.cbLog.TabIndex = 2;
            this.cbLog.Text = "Use Log Scale";
            this.cbLog.UseVisualStyleBackColor = true;
            this.cbLog.Visible = false;
            this.cbLog.CheckedChanged += new System.EventHandler(this.cbLog_CheckedChanged);
            // 
            // btnCancelLas
            // 
            this.btnCancelLas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelLas.Location = new System.Drawing.Point(869, 6);
            this.btnCancelLas.Name = "btnCancelLas";
            this.btnCancelLas.Size = new System.Drawing.Size(75, 23);
            this.btnCancelLas.TabIndex = 4;
            this.btnCancelLas.Text = "Cancel";
            this.btnCancelLas.UseVisualStyleBackColor = true;
            this.btnCancelLas.Click += new System.EventHandler(this.btnCancelLas_Click);
            // 
            // fdOpen
            // 
            this.fdOpen.FileName = "openFileDialog1";
            // 
            // FrmFileImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(963, 575);
            this.Controls.Add(this.tabControlMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmFileImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "File Import Tool";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tabControlMain.ResumeLayout(false);
            this.tabSelect.ResumeLayout(false);
            this.tabSelect.PerformLayout();
            this.tabSurvey.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSurvey)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tabLAS.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridLAS)).EndInit();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControlMain;
		private System.Windows.Forms.TabPage tabSelect;
		private System.Windows.Forms.TabPage tabSurvey;
		private System.Windows.Forms.DataGridView dataGridSurvey;
		private System.Windows.Forms.TabPage tabLAS;
		private System.Windows.Forms.DataGridView dataGridLAS;
		private System.Windows.Forms.DataVisualization.Charting.Chart chart;
		private System.Windows.Forms.CheckBox cbLog;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colUnit;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
		private System.Windows.Forms.DataGridViewComboBoxColumn colDataType;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colImport;
		private System.Windows.Forms.Button btnSurveyImport;
		private System.Windows.Forms.Button btnLASImport;
		private System.Windows.Forms.Button btnCancelLas;
		private System.Windows.Forms.Button btnCancelSurvey;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.OpenFileDialog fdOpen;
        private System.Windows.Forms.Label lblSelectWell;
        private System.Windows.Forms.ComboBox cbWells;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button cmdChoose;
        private System.Windows.Forms.Button cmdImport;
        private System.Windows.Forms.TextBox txtFileName;
	}
}
