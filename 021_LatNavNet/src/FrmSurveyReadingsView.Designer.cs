namespace LatNavNet
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    partial class frmSurveyReadingsView
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public Button cmdRefresh;
        public C1.Win.C1TrueDBGrid.C1TrueDBGrid dtgSurveyReading;
        public Button cmdClose;
        private Panel panel1;
        private Panel panel2;

        #endregion

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSurveyReadingsView));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdRefresh = new System.Windows.Forms.Button();
            this.dtgSurveyReading = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.cmdClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dtgSurveyReading)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRefresh.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdRefresh.Location = new System.Drawing.Point(494, 3);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdRefresh.Size = new System.Drawing.Size(57, 22);
            this.cmdRefresh.TabIndex = 1;
            this.cmdRefresh.Text = "&Refresh";
            this.cmdRefresh.UseVisualStyleBackColor = false;
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // dtgSurveyReading
            // 
            this.dtgSurveyReading.AllowArrows = false;
            this.dtgSurveyReading.AllowUpdate = false;
            this.dtgSurveyReading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgSurveyReading.GroupByCaption = "Drag a column header here to group by that column";
            this.dtgSurveyReading.Images.Add(((System.Drawing.Image)(resources.GetObject("dtgSurveyReading.Images"))));
            this.dtgSurveyReading.Location = new System.Drawing.Point(0, 0);
            this.dtgSurveyReading.Name = "dtgSurveyReading";
            this.dtgSurveyReading.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.dtgSurveyReading.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.dtgSurveyReading.PreviewInfo.ZoomFactor = 75D;
            this.dtgSurveyReading.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("dtgSurveyReading.PrintInfo.PageSettings")));
            this.dtgSurveyReading.Size = new System.Drawing.Size(617, 590);
            this.dtgSurveyReading.TabIndex = 2;
            this.dtgSurveyReading.TabStop = false;
            this.dtgSurveyReading.UseCompatibleTextRendering = false;
            this.dtgSurveyReading.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Classic;
            this.dtgSurveyReading.HeadClick += new C1.Win.C1TrueDBGrid.ColEventHandler(this.dtgSurveyReading_HeadClick);
            this.dtgSurveyReading.Error += new C1.Win.C1TrueDBGrid.ErrorEventHandler(this.dtgSurveyReading_Error);
            this.dtgSurveyReading.PropBag = resources.GetString("dtgSurveyReading.PropBag");
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
            this.cmdClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdClose.Location = new System.Drawing.Point(557, 3);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdClose.Size = new System.Drawing.Size(57, 22);
            this.cmdClose.TabIndex = 0;
            this.cmdClose.Text = "&Close";
            this.cmdClose.UseVisualStyleBackColor = false;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdRefresh);
            this.panel1.Controls.Add(this.cmdClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 590);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(617, 29);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dtgSurveyReading);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(617, 590);
            this.panel2.TabIndex = 4;
            // 
            // frmSurveyReadingsView
            // 
            this.AcceptButton = this.cmdClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(617, 619);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Location = new System.Drawing.Point(50, 50);
            this.MinimizeBox = false;
            this.Name = "frmSurveyReadingsView";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "View Survey Readings  (read-only)";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Black;
            this.Load += new System.EventHandler(this.frmSurveyReadingsView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtgSurveyReading)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
