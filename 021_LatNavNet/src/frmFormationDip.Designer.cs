namespace LatNavNet
{
    partial class frmFormationDip
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Custom.Classes.VisualizerReport VReport { get; }
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.TrackBar sldDip;
        public System.Windows.Forms.Label Label1;
        public System.Windows.Forms.Label Label2;
        public System.Windows.Forms.TextBox txtEndMD;
        public System.Windows.Forms.TextBox txtStartMD;
        public System.Windows.Forms.TextBox txtDip;
        public System.Windows.Forms.Label Label3;
        public System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Button cmdDecrement;
        private System.Windows.Forms.Button cmdIncrement;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.ToolStripMenuItem mnuPopTop;
        public System.Windows.Forms.ToolStripMenuItem mnuIncrease;
        public System.Windows.Forms.ToolStripMenuItem mnuDecrease;
        public System.Windows.Forms.Button cmdOK;
        public System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.CheckBox chkHideBefore;
        public System.Windows.Forms.TextBox txtCorrelation;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox txtMinDip;
        public System.Windows.Forms.TextBox txtMaxDip;
        public System.Windows.Forms.TextBox txtStep;
        public System.Windows.Forms.Button cmdTryDips;
        public System.Windows.Forms.Button cmdNext;
        public System.Windows.Forms.Button cmdAll;
        public System.Windows.Forms.Button cmdCalculate;
        private System.Windows.Forms.Panel pnlAdvanced;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.Button cmdReset;
        public System.Windows.Forms.ContextMenuStrip Ctx_mnuPopTop;
        private System.Windows.Forms.CheckBox chkReverse;
        private System.Windows.Forms.CheckBox chkAdvanced;
        private System.Windows.Forms.Button cmdChooseColor;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblStartInfo;
        private System.Windows.Forms.Label lblEndInfo;
        private System.Windows.Forms.CheckBox chkHideAfter;
        public System.Windows.Forms.Button cmdUndo;
        private System.Windows.Forms.CheckBox chkSetColor;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="Disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(Disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkHideBefore = new System.Windows.Forms.CheckBox();
            this.chkReverse = new System.Windows.Forms.CheckBox();
            this.chkAdvanced = new System.Windows.Forms.CheckBox();
            this.Ctx_mnuPopTop = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtStartMD = new System.Windows.Forms.TextBox();
            this.txtEndMD = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.lblEndInfo = new System.Windows.Forms.Label();
            this.lblStartInfo = new System.Windows.Forms.Label();
            this.txtDip = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkHideAfter = new System.Windows.Forms.CheckBox();
            this.chkSetColor = new System.Windows.Forms.CheckBox();
            this.cmdChooseColor = new System.Windows.Forms.Button();
            this.pnlAdvanced = new System.Windows.Forms.Panel();
            this.cmdReset = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmdCalculate = new System.Windows.Forms.Button();
            this.cmdAll = new System.Windows.Forms.Button();
            this.txtCorrelation = new System.Windows.Forms.TextBox();
            this.txtStep = new System.Windows.Forms.TextBox();
            this.cmdTryDips = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMaxDip = new System.Windows.Forms.TextBox();
            this.cmdNext = new System.Windows.Forms.Button();
            this.txtMinDip = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmdUndo = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdDecrement = new System.Windows.Forms.Button();
            this.sldDip = new System.Windows.Forms.TrackBar();
            this.cmdIncrement = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.mnuPopTop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIncrease = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDecrease = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlAdvanced.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldDip)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkHideBefore
            // 
            this.chkHideBefore.AutoSize = true;
            this.chkHideBefore.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.chkHideBefore.Location = new System.Drawing.Point(3, 3);
            this.chkHideBefore.Name = "chkHideBefore";
            this.chkHideBefore.Size = new System.Drawing.Size(65, 17);
            this.chkHideBefore.TabIndex = 3;
            this.chkHideBefore.Text = "Hide Up";
            this.ToolTip1.SetToolTip(this.chkHideBefore, "Check to make past segments transparent during dip adjustment.");
            this.chkHideBefore.UseVisualStyleBackColor = true;
            this.chkHideBefore.CheckedChanged += new System.EventHandler(this.chkHideBefore_CheckedChanged);
            // 
            // chkReverse
            // 
            this.chkReverse.AutoSize = true;
            this.chkReverse.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.chkReverse.Location = new System.Drawing.Point(212, 15);
            this.chkReverse.Name = "chkReverse";
            this.chkReverse.Size = new System.Drawing.Size(66, 17);
            this.chkReverse.TabIndex = 25;
            this.chkReverse.Text = "Reverse";
            this.ToolTip1.SetToolTip(this.chkReverse, "Check to make past segments transparent during dip adjustment.");
            this.chkReverse.UseVisualStyleBackColor = true;
            // 
            // chkAdvanced
            // 
            this.chkAdvanced.AutoSize = true;
            this.chkAdvanced.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.chkAdvanced.Location = new System.Drawing.Point(4, 7);
            this.chkAdvanced.Name = "chkAdvanced";
            this.chkAdvanced.Size = new System.Drawing.Size(105, 17);
            this.chkAdvanced.TabIndex = 24;
            this.chkAdvanced.Text = "Show Advanced";
            this.ToolTip1.SetToolTip(this.chkAdvanced, "Check to make past segments transparent during dip adjustment.");
            this.chkAdvanced.UseVisualStyleBackColor = true;
            this.chkAdvanced.Visible = false;
            this.chkAdvanced.CheckedChanged += new System.EventHandler(this.chkAdvanced_CheckedChanged);
            // 
            // Ctx_mnuPopTop
            // 
            this.Ctx_mnuPopTop.Name = "Ctx_mnuPopTop";
            this.Ctx_mnuPopTop.Size = new System.Drawing.Size(61, 4);
            this.Ctx_mnuPopTop.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.Ctx_mnuPopTop_Closing);
            this.Ctx_mnuPopTop.Opening += new System.ComponentModel.CancelEventHandler(this.Ctx_mnuPopTop_Opening);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            this.panel2.Controls.Add(this.chkSetColor);
            this.panel2.Controls.Add(this.cmdChooseColor);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 35);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(400, 112);
            this.panel2.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.Controls.Add(this.txtStartMD, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtEndMD, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.Label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.Label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblEndInfo, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblStartInfo, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtDip, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(400, 112);
            this.tableLayoutPanel1.TabIndex = 29;
            // 
            // txtStartMD
            // 
            this.txtStartMD.AcceptsReturn = true;
            this.txtStartMD.BackColor = System.Drawing.SystemColors.Window;
            this.txtStartMD.CausesValidation = false;
            this.txtStartMD.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtStartMD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtStartMD.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtStartMD.Location = new System.Drawing.Point(43, 3);
            this.txtStartMD.MaxLength = 0;
            this.txtStartMD.Name = "txtStartMD";
            this.txtStartMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtStartMD.Size = new System.Drawing.Size(74, 20);
            this.txtStartMD.TabIndex = 0;
            this.txtStartMD.TextChanged += new System.EventHandler(this.txtStartMD_TextChanged);
            this.txtStartMD.Enter += new System.EventHandler(this.txtStartMD_Enter);
            this.txtStartMD.Leave += new System.EventHandler(this.txtStartMD_Leave);
            // 
            // txtEndMD
            // 
            this.txtEndMD.AcceptsReturn = true;
            this.txtEndMD.BackColor = System.Drawing.SystemColors.Window;
            this.txtEndMD.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEndMD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEndMD.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEndMD.Location = new System.Drawing.Point(43, 31);
            this.txtEndMD.MaxLength = 0;
            this.txtEndMD.Name = "txtEndMD";
            this.txtEndMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtEndMD.Size = new System.Drawing.Size(74, 20);
            this.txtEndMD.TabIndex = 1;
            this.txtEndMD.TextChanged += new System.EventHandler(this.txtEndMD_TextChanged);
            this.txtEndMD.Enter += new System.EventHandler(this.txtEndMD_Enter);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Label1.Location = new System.Drawing.Point(3, 0);
            this.Label1.Name = "Label1";
            this.Label1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(32, 17);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "Start:";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Label3.Location = new System.Drawing.Point(3, 56);
            this.Label3.Name = "Label3";
            this.Label3.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(26, 17);
            this.Label3.TabIndex = 6;
            this.Label3.Text = "Dip:";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Label2.Location = new System.Drawing.Point(3, 28);
            this.Label2.Name = "Label2";
            this.Label2.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label2.Size = new System.Drawing.Size(29, 17);
            this.Label2.TabIndex = 5;
            this.Label2.Text = "End:";
            // 
            // lblEndInfo
            // 
            this.lblEndInfo.AutoSize = true;
            this.lblEndInfo.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblEndInfo.Location = new System.Drawing.Point(123, 28);
            this.lblEndInfo.Name = "lblEndInfo";
            this.lblEndInfo.Size = new System.Drawing.Size(54, 13);
            this.lblEndInfo.TabIndex = 28;
            this.lblEndInfo.Text = "lblEndInfo";
            // 
            // lblStartInfo
            // 
            this.lblStartInfo.AutoSize = true;
            this.lblStartInfo.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblStartInfo.Location = new System.Drawing.Point(123, 0);
            this.lblStartInfo.Name = "lblStartInfo";
            this.lblStartInfo.Size = new System.Drawing.Size(57, 13);
            this.lblStartInfo.TabIndex = 27;
            this.lblStartInfo.Text = "lblStartInfo";
            // 
            // txtDip
            // 
            this.txtDip.AcceptsReturn = true;
            this.txtDip.BackColor = System.Drawing.SystemColors.Window;
            this.txtDip.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDip.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDip.Location = new System.Drawing.Point(43, 59);
            this.txtDip.MaxLength = 0;
            this.txtDip.Name = "txtDip";
            this.txtDip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDip.Size = new System.Drawing.Size(74, 20);
            this.txtDip.TabIndex = 2;
            this.txtDip.Enter += new System.EventHandler(this.txtDip_Enter);
            this.txtDip.Leave += new System.EventHandler(this.txtDip_Leave);
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 3);
            this.flowLayoutPanel1.Controls.Add(this.chkHideBefore);
            this.flowLayoutPanel1.Controls.Add(this.chkHideAfter);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 87);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(200, 22);
            this.flowLayoutPanel1.TabIndex = 29;
            // 
            // chkHideAfter
            // 
            this.chkHideAfter.AutoSize = true;
            this.chkHideAfter.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.chkHideAfter.Location = new System.Drawing.Point(74, 3);
            this.chkHideAfter.Name = "chkHideAfter";
            this.chkHideAfter.Size = new System.Drawing.Size(79, 17);
            this.chkHideAfter.TabIndex = 4;
            this.chkHideAfter.Text = "Hide Down";
            this.chkHideAfter.UseVisualStyleBackColor = true;
            this.chkHideAfter.CheckedChanged += new System.EventHandler(this.chkHideAfter_CheckedChanged);
            // 
            // chkSetColor
            // 
            this.chkSetColor.AutoSize = true;
            this.chkSetColor.Location = new System.Drawing.Point(424, 72);
            this.chkSetColor.Name = "chkSetColor";
            this.chkSetColor.Size = new System.Drawing.Size(15, 14);
            this.chkSetColor.TabIndex = 6;
            this.chkSetColor.UseVisualStyleBackColor = true;
            this.chkSetColor.CheckedChanged += new System.EventHandler(this.chkSetColor_CheckedChanged);
            // 
            // cmdChooseColor
            // 
            this.cmdChooseColor.BackColor = System.Drawing.SystemColors.Control;
            this.cmdChooseColor.Enabled = false;
            this.cmdChooseColor.Location = new System.Drawing.Point(445, 67);
            this.cmdChooseColor.Name = "cmdChooseColor";
            this.cmdChooseColor.Size = new System.Drawing.Size(51, 23);
            this.cmdChooseColor.TabIndex = 7;
            this.cmdChooseColor.Text = "Choose";
            this.cmdChooseColor.UseVisualStyleBackColor = false;
            this.cmdChooseColor.Click += new System.EventHandler(this.cmdChooseColor_Click);
            // 
            // pnlAdvanced
            // 
            this.pnlAdvanced.Controls.Add(this.chkReverse);
            this.pnlAdvanced.Controls.Add(this.cmdReset);
            this.pnlAdvanced.Controls.Add(this.label7);
            this.pnlAdvanced.Controls.Add(this.label6);
            this.pnlAdvanced.Controls.Add(this.label5);
            this.pnlAdvanced.Controls.Add(this.cmdCalculate);
            this.pnlAdvanced.Controls.Add(this.cmdAll);
            this.pnlAdvanced.Controls.Add(this.txtCorrelation);
            this.pnlAdvanced.Controls.Add(this.txtStep);
            this.pnlAdvanced.Controls.Add(this.cmdTryDips);
            this.pnlAdvanced.Controls.Add(this.label4);
            this.pnlAdvanced.Controls.Add(this.txtMaxDip);
            this.pnlAdvanced.Controls.Add(this.cmdNext);
            this.pnlAdvanced.Controls.Add(this.txtMinDip);
            this.pnlAdvanced.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlAdvanced.Location = new System.Drawing.Point(0, 147);
            this.pnlAdvanced.Name = "pnlAdvanced";
            this.pnlAdvanced.Size = new System.Drawing.Size(400, 10);
            this.pnlAdvanced.TabIndex = 2;
            this.pnlAdvanced.Visible = false;
            // 
            // cmdReset
            // 
            this.cmdReset.BackColor = System.Drawing.SystemColors.Control;
            this.cmdReset.Location = new System.Drawing.Point(209, 81);
            this.cmdReset.Name = "cmdReset";
            this.cmdReset.Size = new System.Drawing.Size(97, 23);
            this.cmdReset.TabIndex = 26;
            this.cmdReset.Text = "&Reset Range";
            this.cmdReset.UseVisualStyleBackColor = false;
            this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Cursor = System.Windows.Forms.Cursors.Default;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.label7.Location = new System.Drawing.Point(209, 51);
            this.label7.Name = "label7";
            this.label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label7.Size = new System.Drawing.Size(29, 13);
            this.label7.TabIndex = 25;
            this.label7.Text = "Step";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Cursor = System.Windows.Forms.Cursors.Default;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.label6.Location = new System.Drawing.Point(69, 51);
            this.label6.Name = "label6";
            this.label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label6.Size = new System.Drawing.Size(24, 13);
            this.label6.TabIndex = 24;
            this.label6.Text = "Min";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Cursor = System.Windows.Forms.Cursors.Default;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.label5.Location = new System.Drawing.Point(137, 51);
            this.label5.Name = "label5";
            this.label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label5.Size = new System.Drawing.Size(27, 13);
            this.label5.TabIndex = 23;
            this.label5.Text = "Max";
            // 
            // cmdCalculate
            // 
            this.cmdCalculate.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCalculate.Location = new System.Drawing.Point(4, 11);
            this.cmdCalculate.Name = "cmdCalculate";
            this.cmdCalculate.Size = new System.Drawing.Size(60, 23);
            this.cmdCalculate.TabIndex = 22;
            this.cmdCalculate.Text = "&Calculate";
            this.cmdCalculate.UseVisualStyleBackColor = false;
            this.cmdCalculate.Click += new System.EventHandler(this.cmdCalculate_Click);
            // 
            // cmdAll
            // 
            this.cmdAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAll.Location = new System.Drawing.Point(106, 81);
            this.cmdAll.Name = "cmdAll";
            this.cmdAll.Size = new System.Drawing.Size(97, 23);
            this.cmdAll.TabIndex = 21;
            this.cmdAll.Text = "Try &All";
            this.cmdAll.UseVisualStyleBackColor = false;
            this.cmdAll.Click += new System.EventHandler(this.cmdAll_Click);
            // 
            // txtCorrelation
            // 
            this.txtCorrelation.AcceptsReturn = true;
            this.txtCorrelation.BackColor = System.Drawing.SystemColors.Window;
            this.txtCorrelation.CausesValidation = false;
            this.txtCorrelation.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtCorrelation.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtCorrelation.Location = new System.Drawing.Point(139, 13);
            this.txtCorrelation.MaxLength = 0;
            this.txtCorrelation.Name = "txtCorrelation";
            this.txtCorrelation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtCorrelation.Size = new System.Drawing.Size(52, 20);
            this.txtCorrelation.TabIndex = 14;
            // 
            // txtStep
            // 
            this.txtStep.AcceptsReturn = true;
            this.txtStep.BackColor = System.Drawing.SystemColors.Window;
            this.txtStep.CausesValidation = false;
            this.txtStep.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtStep.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtStep.Location = new System.Drawing.Point(243, 48);
            this.txtStep.MaxLength = 0;
            this.txtStep.Name = "txtStep";
            this.txtStep.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtStep.Size = new System.Drawing.Size(32, 20);
            this.txtStep.TabIndex = 18;
            this.txtStep.Text = "0.1";
            // 
            // cmdTryDips
            // 
            this.cmdTryDips.BackColor = System.Drawing.SystemColors.Control;
            this.cmdTryDips.Location = new System.Drawing.Point(3, 48);
            this.cmdTryDips.Name = "cmdTryDips";
            this.cmdTryDips.Size = new System.Drawing.Size(60, 23);
            this.cmdTryDips.TabIndex = 19;
            this.cmdTryDips.Text = "&Try";
            this.cmdTryDips.UseVisualStyleBackColor = false;
            this.cmdTryDips.Click += new System.EventHandler(this.cmdTryDips_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.label4.Location = new System.Drawing.Point(76, 16);
            this.label4.Name = "label4";
            this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label4.Size = new System.Drawing.Size(57, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Correlation";
            // 
            // txtMaxDip
            // 
            this.txtMaxDip.AcceptsReturn = true;
            this.txtMaxDip.BackColor = System.Drawing.SystemColors.Window;
            this.txtMaxDip.CausesValidation = false;
            this.txtMaxDip.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtMaxDip.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMaxDip.Location = new System.Drawing.Point(169, 48);
            this.txtMaxDip.MaxLength = 0;
            this.txtMaxDip.Name = "txtMaxDip";
            this.txtMaxDip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtMaxDip.Size = new System.Drawing.Size(34, 20);
            this.txtMaxDip.TabIndex = 17;
            this.txtMaxDip.Text = "5.0";
            // 
            // cmdNext
            // 
            this.cmdNext.BackColor = System.Drawing.SystemColors.Control;
            this.cmdNext.Location = new System.Drawing.Point(3, 81);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(97, 23);
            this.cmdNext.TabIndex = 20;
            this.cmdNext.Text = "Move &Next";
            this.cmdNext.UseVisualStyleBackColor = false;
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // 
            // txtMinDip
            // 
            this.txtMinDip.AcceptsReturn = true;
            this.txtMinDip.BackColor = System.Drawing.SystemColors.Window;
            this.txtMinDip.CausesValidation = false;
            this.txtMinDip.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtMinDip.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMinDip.Location = new System.Drawing.Point(99, 48);
            this.txtMinDip.MaxLength = 0;
            this.txtMinDip.Name = "txtMinDip";
            this.txtMinDip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtMinDip.Size = new System.Drawing.Size(34, 20);
            this.txtMinDip.TabIndex = 16;
            this.txtMinDip.Text = "-5.0";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmdUndo);
            this.panel3.Controls.Add(this.cmdOK);
            this.panel3.Controls.Add(this.cmdCancel);
            this.panel3.Controls.Add(this.chkAdvanced);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 157);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(400, 31);
            this.panel3.TabIndex = 2;
            // 
            // cmdUndo
            // 
            this.cmdUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUndo.BackColor = System.Drawing.SystemColors.Control;
            this.cmdUndo.Location = new System.Drawing.Point(160, 3);
            this.cmdUndo.Name = "cmdUndo";
            this.cmdUndo.Size = new System.Drawing.Size(75, 23);
            this.cmdUndo.TabIndex = 10;
            this.cmdUndo.Text = "&Undo";
            this.cmdUndo.UseVisualStyleBackColor = false;
            this.cmdUndo.Click += new System.EventHandler(this.cmdUndo_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
            this.cmdOK.Location = new System.Drawing.Point(241, 3);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 11;
            this.cmdOK.Text = "&OK";
            this.cmdOK.UseVisualStyleBackColor = false;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(322, 3);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 12;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdDecrement);
            this.panel1.Controls.Add(this.sldDip);
            this.panel1.Controls.Add(this.cmdIncrement);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 35);
            this.panel1.TabIndex = 0;
            // 
            // cmdDecrement
            // 
            this.cmdDecrement.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDecrement.Location = new System.Drawing.Point(3, 5);
            this.cmdDecrement.Name = "cmdDecrement";
            this.cmdDecrement.Size = new System.Drawing.Size(27, 23);
            this.cmdDecrement.TabIndex = 1;
            this.cmdDecrement.Text = "-";
            this.cmdDecrement.UseVisualStyleBackColor = false;
            this.cmdDecrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmdDecrement_MouseDown);
            this.cmdDecrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmdDecrement_MouseUp);
            // 
            // sldDip
            // 
            this.sldDip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sldDip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(139)))), ((int)(((byte)(139)))));
            this.sldDip.ContextMenuStrip = this.Ctx_mnuPopTop;
            this.sldDip.LargeChange = 1;
            this.sldDip.Location = new System.Drawing.Point(36, 3);
            this.sldDip.Maximum = 4;
            this.sldDip.Minimum = -4;
            this.sldDip.Name = "sldDip";
            this.sldDip.Size = new System.Drawing.Size(328, 45);
            this.sldDip.TabIndex = 2;
            this.sldDip.TickStyle = System.Windows.Forms.TickStyle.None;
            this.sldDip.Scroll += new System.EventHandler(this.sldDip_Scroll);
            this.sldDip.ValueChanged += new System.EventHandler(this.sldDip_ValueChanged);
            this.sldDip.KeyUp += new System.Windows.Forms.KeyEventHandler(this.sldDip_KeyUp);
            this.sldDip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.sldDip_MouseUp);
            // 
            // cmdIncrement
            // 
            this.cmdIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdIncrement.BackColor = System.Drawing.SystemColors.Control;
            this.cmdIncrement.Location = new System.Drawing.Point(370, 5);
            this.cmdIncrement.Name = "cmdIncrement";
            this.cmdIncrement.Size = new System.Drawing.Size(27, 23);
            this.cmdIncrement.TabIndex = 0;
            this.cmdIncrement.Text = "+";
            this.cmdIncrement.UseVisualStyleBackColor = false;
            this.cmdIncrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmdIncrement_MouseDown);
            this.cmdIncrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmdIncrement_MouseUp);
            // 
            // MainMenu1
            // 
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPopTop});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(335, 24);
            this.MainMenu1.TabIndex = 8;
            this.MainMenu1.Visible = false;
            // 
            // mnuPopTop
            // 
            this.mnuPopTop.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuIncrease,
            this.mnuDecrease});
            this.mnuPopTop.Name = "mnuPopTop";
            this.mnuPopTop.Size = new System.Drawing.Size(72, 20);
            this.mnuPopTop.Text = "popuptop";
            // 
            // mnuIncrease
            // 
            this.mnuIncrease.Name = "mnuIncrease";
            this.mnuIncrease.Size = new System.Drawing.Size(150, 22);
            this.mnuIncrease.Text = "Increase scale";
            this.mnuIncrease.Click += new System.EventHandler(this.mnuIncrease_Click);
            // 
            // mnuDecrease
            // 
            this.mnuDecrease.Name = "mnuDecrease";
            this.mnuDecrease.Size = new System.Drawing.Size(150, 22);
            this.mnuDecrease.Text = "Decrease scale";
            this.mnuDecrease.Click += new System.EventHandler(this.mnuDecrease_Click);
            // 
            // frmFormationDip
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(400, 188);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlAdvanced);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFormationDip";
            this.ShowInTaskbar = false;
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFormationDip_FormClosing);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.pnlAdvanced.ResumeLayout(false);
            this.pnlAdvanced.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldDip)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
