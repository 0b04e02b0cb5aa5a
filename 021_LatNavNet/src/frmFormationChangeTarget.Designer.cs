namespace LatNavNet
{
    partial class frmFormationChangeTarget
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFormationChangeTarget));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdZeroOut = new System.Windows.Forms.Button();
            this.dtgZeroOut = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dtgZeroOut)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(182, 3);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdZeroOut
            // 
            this.cmdZeroOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZeroOut.BackColor = System.Drawing.SystemColors.Control;
            this.cmdZeroOut.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdZeroOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdZeroOut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdZeroOut.Location = new System.Drawing.Point(263, 3);
            this.cmdZeroOut.Name = "cmdZeroOut";
            this.cmdZeroOut.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdZeroOut.Size = new System.Drawing.Size(75, 23);
            this.cmdZeroOut.TabIndex = 0;
            this.cmdZeroOut.Text = "&Zero Out";
            this.cmdZeroOut.UseVisualStyleBackColor = false;
            this.cmdZeroOut.Click += new System.EventHandler(this.cmdZeroOut_Click);
            // 
            // dtgZeroOut
            // 
            this.dtgZeroOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgZeroOut.GroupByCaption = "Drag a column header here to group by that column";
            this.dtgZeroOut.Images.Add(((System.Drawing.Image)(resources.GetObject("dtgZeroOut.Images"))));
            this.dtgZeroOut.Location = new System.Drawing.Point(0, 0);
            this.dtgZeroOut.Name = "dtgZeroOut";
            this.dtgZeroOut.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.dtgZeroOut.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.dtgZeroOut.PreviewInfo.ZoomFactor = 75;
            this.dtgZeroOut.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("dtgZeroOut.PrintInfo.PageSettings")));
            this.dtgZeroOut.Size = new System.Drawing.Size(341, 140);
            this.dtgZeroOut.TabIndex = 2;
            this.dtgZeroOut.UseCompatibleTextRendering = false;
            this.dtgZeroOut.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
            this.dtgZeroOut.HeadClick += new C1.Win.C1TrueDBGrid.ColEventHandler(this.dtgZeroOut_HeadClick);
            this.dtgZeroOut.Error += new C1.Win.C1TrueDBGrid.ErrorEventHandler(this.dtgZeroOut_Error);
            this.dtgZeroOut.Click += new System.EventHandler(this.dtgZeroOut_Click);
            this.dtgZeroOut.DoubleClick += new System.EventHandler(this.dtgZeroOut_DoubleClick);
            this.dtgZeroOut.PropBag = resources.GetString("dtgZeroOut.PropBag");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Controls.Add(this.cmdZeroOut);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 140);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(341, 28);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dtgZeroOut);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(341, 140);
            this.panel2.TabIndex = 4;
            // 
            // frmFormationChangeTarget
            // 
            this.AcceptButton = this.cmdZeroOut;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(341, 168);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Location = new System.Drawing.Point(184, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFormationChangeTarget";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Change Target Formation";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            this.Load += new System.EventHandler(this.frmFormationChangeTarget_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtgZeroOut)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.Button cmdZeroOut;
        public C1.Win.C1TrueDBGrid.C1TrueDBGrid dtgZeroOut;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
