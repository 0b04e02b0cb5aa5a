namespace LatNavNet
{
    partial class frmOffsetFormsView
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public C1.Win.C1TrueDBGrid.C1TrueDBGrid dtgOffsetFormation;
        public System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOffsetFormsView));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dtgOffsetFormation = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.cmdClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dtgOffsetFormation)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtgOffsetFormation
            // 
            this.dtgOffsetFormation.AllowArrows = false;
            this.dtgOffsetFormation.AllowUpdate = false;
            this.dtgOffsetFormation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgOffsetFormation.GroupByCaption = "Drag a column header here to group by that column";
            this.dtgOffsetFormation.Images.Add(((System.Drawing.Image)(resources.GetObject("dtgOffsetFormation.Images"))));
            this.dtgOffsetFormation.Location = new System.Drawing.Point(0, 0);
            this.dtgOffsetFormation.Name = "dtgOffsetFormation";
            this.dtgOffsetFormation.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.dtgOffsetFormation.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.dtgOffsetFormation.PreviewInfo.ZoomFactor = 75D;
            this.dtgOffsetFormation.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("dtgOffsetFormation.PrintInfo.PageSettings")));
            this.dtgOffsetFormation.Size = new System.Drawing.Size(516, 158);
            this.dtgOffsetFormation.TabIndex = 1;
            this.dtgOffsetFormation.TabStop = false;
            this.dtgOffsetFormation.UseCompatibleTextRendering = false;
            this.dtgOffsetFormation.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
            this.dtgOffsetFormation.RowColChange += new C1.Win.C1TrueDBGrid.RowColChangeEventHandler(this.dtgOffsetFormation_RowColChange);
            this.dtgOffsetFormation.Error += new C1.Win.C1TrueDBGrid.ErrorEventHandler(this.dtgOffsetFormation_Error);
            this.dtgOffsetFormation.Click += new System.EventHandler(this.dtgOffsetFormation_Click);
            this.dtgOffsetFormation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtgOffsetFormation_KeyDown);
            this.dtgOffsetFormation.PropBag = resources.GetString("dtgOffsetFormation.PropBag");
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
            this.cmdClose.CausesValidation = false;
            this.cmdClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdClose.Location = new System.Drawing.Point(432, 3);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdClose.Size = new System.Drawing.Size(81, 25);
            this.cmdClose.TabIndex = 0;
            this.cmdClose.Text = "&Close";
            this.cmdClose.UseVisualStyleBackColor = false;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 158);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(516, 31);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dtgOffsetFormation);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(516, 158);
            this.panel2.TabIndex = 3;
            // 
            // frmOffsetFormsView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(516, 189);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Location = new System.Drawing.Point(184, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOffsetFormsView";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.Text = "View Offset Formations  (read-only)";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Windows7;
            this.Load += new System.EventHandler(this.frmOffsetFormsView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtgOffsetFormation)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
