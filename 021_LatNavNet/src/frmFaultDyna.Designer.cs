using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Ribbon;

namespace LatNavNet
{
    internal partial class frmFaultDyna
    {
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem mnuIncrease;
        public ToolStripMenuItem mnuDecrease;
        public ToolStripMenuItem NoSeeum;
        public MenuStrip MainMenu1;
        public TextBox txtStatus;
        public TextBox txtThrow;
        public TextBox txtMD;
        public Button cmdCancel;
        public Button cmdOK;
        public Label Label2;
        public Label Label1;
        public ContextMenuStrip Ctx_NoSeeum;
        public TrackBar sldMD;
        public TrackBar sldThrow;
        private Panel panel3;
        private Panel panel4;
        public Label lblName;
        public TextBox txtName;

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
            this.ToolTip1 = new ToolTip(this.components);
            this.MainMenu1 = new MenuStrip();
            this.NoSeeum = new ToolStripMenuItem();
            this.mnuIncrease = new ToolStripMenuItem();
            this.mnuDecrease = new ToolStripMenuItem();
            this.txtStatus = new TextBox();
            this.txtThrow = new TextBox();
            this.txtMD = new TextBox();
            this.cmdCancel = new Button();
            this.cmdOK = new Button();
            this.Label2 = new Label();
            this.Label1 = new Label();
            this.Ctx_NoSeeum = new ContextMenuStrip(this.components);
            this.sldMD = new TrackBar();
            this.sldThrow = new TrackBar();
            this.panel3 = new Panel();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.panel4 = new Panel();
            this.MainMenu1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldMD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldThrow)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu1
            // 
            this.MainMenu1.Items.AddRange(new ToolStripItem[] { this.NoSeeum });
            this.MainMenu1.Location = new Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new Size(299, 24);
            this.MainMenu1.TabIndex = 5;
            this.MainMenu1.Visible = false;
            // 
            // NoSeeum
            // 
            this.NoSeeum.DropDownItems.AddRange(new ToolStripItem[] { this.mnuIncrease, this.mnuDecrease });
            this.NoSeeum.Name = "NoSeeum";
            this.NoSeeum.Size = new Size(71, 20);
            this.NoSeeum.Text = "NoSeeum";
            // 
            // mnuIncrease
            // 
            this.mnuIncrease.Name = "mnuIncrease";
            this.mnuIncrease.Size = new Size(187, 22);
            this.mnuIncrease.Text = "Increase Throw scale";
            this.mnuIncrease.Click += new System.EventHandler(this.mnuIncrease_Click);
            // 
            // mnuDecrease
            // 
            this.mnuDecrease.Name = "mnuDecrease";
            this.mnuDecrease.Size = new Size(187, 22);
            this.mnuDecrease.Text = "Decrease Throw scale";
            this.mnuDecrease.Click += new System.EventHandler(this.mnuDecrease_Click);
            // 
            // txtStatus
            // 
            this.txtStatus.AcceptsReturn = true;
            this.txtStatus.BackColor = Color.Gray;
            this.txtStatus.BorderStyle = BorderStyle.None;
            this.txtStatus.Cursor = Cursors.IBeam;
            this.txtStatus.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtStatus.ForeColor = SystemColors.ControlLight;
            this.txtStatus.Location = new Point(216, 12);
            this.txtStatus.MaxLength = 0;
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.RightToLeft = RightToLeft.No;
            this.txtStatus.Size = new Size(77, 63);
            this.txtStatus.TabIndex = 8;
            // 
            // txtThrow
            // 
            this.txtThrow.AcceptsReturn = true;
            this.txtThrow.BackColor = SystemColors.Window;
            this.txtThrow.Cursor = Cursors.IBeam;
            this.txtThrow.Enabled = false;
            this.txtThrow.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtThrow.ForeColor = SystemColors.WindowText;
            this.txtThrow.Location = new Point(53, 63);
            this.txtThrow.MaxLength = 0;
            this.txtThrow.Name = "txtThrow";
            this.txtThrow.RightToLeft = RightToLeft.No;
            this.txtThrow.Size = new Size(81, 22);
            this.txtThrow.TabIndex = 5;
            // 
            // txtMD
            // 
            this.txtMD.AcceptsReturn = true;
            this.txtMD.BackColor = SystemColors.Window;
            this.txtMD.Cursor = Cursors.IBeam;
            this.txtMD.Enabled = false;
            this.txtMD.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtMD.ForeColor = SystemColors.WindowText;
            this.txtMD.Location = new Point(53, 35);
            this.txtMD.MaxLength = 0;
            this.txtMD.Name = "txtMD";
            this.txtMD.RightToLeft = RightToLeft.No;
            this.txtMD.Size = new Size(81, 22);
            this.txtMD.TabIndex = 4;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdCancel.BackColor = SystemColors.Control;
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = SystemColors.ControlText;
            this.cmdCancel.Location = new Point(140, 3);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = RightToLeft.No;
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdOK.BackColor = SystemColors.Control;
            this.cmdOK.Cursor = Cursors.Default;
            this.cmdOK.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdOK.ForeColor = SystemColors.ControlText;
            this.cmdOK.Location = new Point(221, 3);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = RightToLeft.No;
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = false;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.BackColor = Color.Transparent;
            this.Label2.Cursor = Cursors.Default;
            this.Label2.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Label2.ForeColor = SystemColors.ControlLight;
            this.Label2.Location = new Point(7, 68);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = RightToLeft.No;
            this.Label2.Size = new Size(40, 13);
            this.Label2.TabIndex = 7;
            this.Label2.Text = "Throw:";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.BackColor = Color.Transparent;
            this.Label1.Cursor = Cursors.Default;
            this.Label1.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Label1.ForeColor = SystemColors.ControlLight;
            this.Label1.Location = new Point(7, 40);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = RightToLeft.No;
            this.Label1.Size = new Size(27, 13);
            this.Label1.TabIndex = 6;
            this.Label1.Text = "MD:";
            // 
            // Ctx_NoSeeum
            // 
            this.Ctx_NoSeeum.Name = "Ctx_NoSeeum";
            this.Ctx_NoSeeum.Size = new Size(61, 4);
            this.Ctx_NoSeeum.Closing += new ToolStripDropDownClosingEventHandler(this.Ctx_NoSeeum_Closing);
            this.Ctx_NoSeeum.Opening += new System.ComponentModel.CancelEventHandler(this.Ctx_NoSeeum_Opening);
            // 
            // sldMD
            // 
            this.sldMD.Location = new Point(140, 35);
            this.sldMD.Name = "sldMD";
            this.sldMD.Size = new Size(148, 45);
            this.sldMD.TabIndex = 1;
            this.sldMD.TickStyle = TickStyle.None;
            this.sldMD.MouseUp += new MouseEventHandler(this.sldMD_MouseUp);
            // 
            // sldThrow
            // 
            this.sldThrow.Location = new Point(140, 63);
            this.sldThrow.Name = "sldThrow";
            this.sldThrow.Size = new Size(148, 45);
            this.sldThrow.TabIndex = 2;
            this.sldThrow.TickStyle = TickStyle.None;
            this.sldThrow.MouseUp += new MouseEventHandler(this.sldThrow_MouseUp);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblName);
            this.panel3.Controls.Add(this.txtName);
            this.panel3.Controls.Add(this.sldThrow);
            this.panel3.Controls.Add(this.sldMD);
            this.panel3.Controls.Add(this.Label1);
            this.panel3.Controls.Add(this.Label2);
            this.panel3.Controls.Add(this.txtThrow);
            this.panel3.Controls.Add(this.txtMD);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(299, 132);
            this.panel3.TabIndex = 11;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = Color.Transparent;
            this.lblName.Cursor = Cursors.Default;
            this.lblName.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = SystemColors.ControlLight;
            this.lblName.Location = new Point(9, 12);
            this.lblName.Name = "lblName";
            this.lblName.RightToLeft = RightToLeft.No;
            this.lblName.Size = new Size(38, 13);
            this.lblName.TabIndex = 9;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.AcceptsReturn = true;
            this.txtName.BackColor = SystemColors.Window;
            this.txtName.Cursor = Cursors.IBeam;
            this.txtName.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtName.ForeColor = SystemColors.WindowText;
            this.txtName.Location = new Point(53, 7);
            this.txtName.MaxLength = 0;
            this.txtName.Name = "txtName";
            this.txtName.RightToLeft = RightToLeft.No;
            this.txtName.Size = new Size(81, 22);
            this.txtName.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cmdCancel);
            this.panel4.Controls.Add(this.cmdOK);
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Location = new Point(0, 102);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(299, 30);
            this.panel4.TabIndex = 12;
            // 
            // frmFaultDyna
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.AutoSize = true;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(299, 132);
            this.ControlBox = false;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFaultDyna";
            this.RightToLeft = RightToLeft.No;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Editing Fault";
            this.VisualStyleHolder = VisualStyle.Office2007Black;
            this.Activated += new System.EventHandler(this.frmFaultDyna_Activated);
            this.FormClosing += new FormClosingEventHandler(this.frmFaultDyna_Closing);
            this.Load += new System.EventHandler(this.frmFaultDyna_Load);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldMD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldThrow)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
