namespace LatNavNet
{
    internal partial class frmSurveyEditFull
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem mnuInsert;
        public System.Windows.Forms.ToolStripMenuItem mnuEdit;
        public System.Windows.Forms.ToolStripMenuItem mnuDelete;
        public System.Windows.Forms.ToolStripMenuItem mnuSurveyDelteRange;
        public System.Windows.Forms.ToolStripMenuItem mnuSurvey;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.ImageList imlSurvey;
        public System.Windows.Forms.ListView lvwSurvey;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.ContextMenuStrip Ctx_mnuSurvey;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSurveyEditFull));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.mnuSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSurveyDelteRange = new System.Windows.Forms.ToolStripMenuItem();
            this.imlSurvey = new System.Windows.Forms.ImageList(this.components);
            this.lvwSurvey = new System.Windows.Forms.ListView();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.Ctx_mnuSurvey = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.MainMenu1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu1
            // 
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuSurvey });
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(706, 24);
            this.MainMenu1.TabIndex = 3;
            this.MainMenu1.Visible = false;
            // 
            // mnuSurvey
            // 
            this.mnuSurvey.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuInsert, this.mnuEdit, this.mnuDelete, this.mnuSurveyDelteRange });
            this.mnuSurvey.Name = "mnuSurvey";
            this.mnuSurvey.Size = new System.Drawing.Size(58, 20);
            this.mnuSurvey.Text = "Hidden";
            // 
            // mnuInsert
            // 
            this.mnuInsert.Name = "mnuInsert";
            this.mnuInsert.Size = new System.Drawing.Size(152, 22);
            this.mnuInsert.Text = "Insert row";
            this.mnuInsert.Click += new System.EventHandler(this.mnuInsert_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(152, 22);
            this.mnuEdit.Text = "Edit row";
            this.mnuEdit.Click += new System.EventHandler(this.mnuEdit_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(152, 22);
            this.mnuDelete.Text = "Delete row";
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // mnuSurveyDelteRange
            // 
            this.mnuSurveyDelteRange.Name = "mnuSurveyDelteRange";
            this.mnuSurveyDelteRange.Size = new System.Drawing.Size(152, 22);
            this.mnuSurveyDelteRange.Text = "Delete Range...";
            this.mnuSurveyDelteRange.Click += new System.EventHandler(this.mnuSurveyDelteRange_Click);
            // 
            // imlSurvey
            // 
            this.imlSurvey.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSurvey.ImageStream")));
            this.imlSurvey.TransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            this.imlSurvey.Images.SetKeyName(0, "");
            this.imlSurvey.Images.SetKeyName(1, "");
            // 
            // lvwSurvey
            // 
            this.lvwSurvey.BackColor = System.Drawing.SystemColors.Window;
            this.lvwSurvey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwSurvey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvwSurvey.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lvwSurvey.LabelEdit = true;
            this.lvwSurvey.Location = new System.Drawing.Point(0, 0);
            this.lvwSurvey.Name = "lvwSurvey";
            this.lvwSurvey.Size = new System.Drawing.Size(706, 504);
            this.lvwSurvey.TabIndex = 2;
            this.lvwSurvey.UseCompatibleStateImageBehavior = false;
            this.lvwSurvey.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwSurvey_ItemSelectionChanged);
            this.lvwSurvey.DoubleClick += new System.EventHandler(this.lvwSurvey_DoubleClick);
            this.lvwSurvey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvwSurvey_KeyUp);
            this.lvwSurvey.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvwSurvey_MouseUp);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(628, 3);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Close";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // Ctx_mnuSurvey
            // 
            this.Ctx_mnuSurvey.Name = "Ctx_mnuSurvey";
            this.Ctx_mnuSurvey.Size = new System.Drawing.Size(61, 4);
            this.Ctx_mnuSurvey.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.Ctx_mnuSurvey_Closing);
            this.Ctx_mnuSurvey.Opening += new System.ComponentModel.CancelEventHandler(this.Ctx_mnuSurvey_Opening);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 504);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(706, 31);
            this.panel1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lvwSurvey);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(706, 504);
            this.panel2.TabIndex = 5;
            // 
            // frmSurveyEditFull
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(706, 535);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Location = new System.Drawing.Point(3, 29);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSurveyEditFull";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSurveyEditFull_Closing);
            this.Load += new System.EventHandler(this.frmSurveyEditFull_Load);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
