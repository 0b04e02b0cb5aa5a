using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Ribbon;

namespace LatNavNet
{
    internal partial class frmOffsetHistory
    {
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem mnuSelect;
        public ToolStripSeparator mnuSep1;
        public ToolStripMenuItem mnuAddFault;
        public ToolStripMenuItem mnuFormation;
        public ToolStripSeparator mnuSep2;
        public ToolStripMenuItem mnuOffsetManip;
        public ToolStripSeparator mnuSep3;
        public ToolStripMenuItem mnuColorRed;
        public ToolStripMenuItem mnuColorBlue;
        public ToolStripMenuItem mnuColorGreen;
        public ToolStripMenuItem mnuColorCyan;
        public ToolStripMenuItem mnuColorMagenta;
        public ToolStripMenuItem mnuColorBlack;
        public ToolStripMenuItem mnuColor;
        public ToolStripMenuItem mnuPoint;
        public MenuStrip MainMenu1;
        public ListView lvwData;
        public ContextMenuStrip Ctx_mnuPoint;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new ToolTip(components);
            MainMenu1 = new MenuStrip();
            mnuPoint = new ToolStripMenuItem();
            mnuSelect = new ToolStripMenuItem();
            mnuSep1 = new ToolStripSeparator();
            mnuAddFault = new ToolStripMenuItem();
            mnuFormation = new ToolStripMenuItem();
            mnuSep2 = new ToolStripSeparator();
            mnuOffsetManip = new ToolStripMenuItem();
            mnuSep3 = new ToolStripSeparator();
            mnuColor = new ToolStripMenuItem();
            mnuColorRed = new ToolStripMenuItem();
            mnuColorBlue = new ToolStripMenuItem();
            mnuColorGreen = new ToolStripMenuItem();
            mnuColorCyan = new ToolStripMenuItem();
            mnuColorMagenta = new ToolStripMenuItem();
            mnuColorBlack = new ToolStripMenuItem();
            lvwData = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            Ctx_mnuPoint = new ContextMenuStrip(components);
            MainMenu1.SuspendLayout();
            SuspendLayout();
            // 
            // MainMenu1
            // 
            MainMenu1.Items.AddRange(new ToolStripItem[] { mnuPoint });
            MainMenu1.Location = new Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new Size(186, 24);
            MainMenu1.TabIndex = 1;
            MainMenu1.Visible = false;
            // 
            // mnuPoint
            // 
            mnuPoint.DropDownItems.AddRange(new ToolStripItem[] { mnuSelect, mnuSep1, mnuAddFault, mnuFormation, mnuSep2, mnuOffsetManip, mnuSep3, mnuColor });
            mnuPoint.Name = "mnuPoint";
            mnuPoint.Size = new Size(58, 20);
            mnuPoint.Text = "Hidden";
            // 
            // mnuSelect
            // 
            mnuSelect.Enabled = false;
            mnuSelect.Name = "mnuSelect";
            mnuSelect.Size = new Size(163, 22);
            mnuSelect.Text = "Select";
            // 
            // mnuSep1
            // 
            mnuSep1.Name = "mnuSep1";
            mnuSep1.Size = new Size(160, 6);
            // 
            // mnuAddFault
            // 
            mnuAddFault.Name = "mnuAddFault";
            mnuAddFault.Size = new Size(163, 22);
            mnuAddFault.Text = "Add &Fault";
            mnuAddFault.Visible = false;
            // 
            // mnuFormation
            // 
            mnuFormation.Name = "mnuFormation";
            mnuFormation.Size = new Size(163, 22);
            mnuFormation.Text = "Add For&mation...";
            mnuFormation.Click += new System.EventHandler(mnuFormation_Click);
            // 
            // mnuSep2
            // 
            mnuSep2.Name = "mnuSep2";
            mnuSep2.Size = new Size(160, 6);
            // 
            // mnuOffsetManip
            // 
            mnuOffsetManip.Name = "mnuOffsetManip";
            mnuOffsetManip.Size = new Size(163, 22);
            mnuOffsetManip.Text = "Manipulate...";
            mnuOffsetManip.Click += new System.EventHandler(mnuOffsetManip_Click);
            // 
            // mnuSep3
            // 
            mnuSep3.Name = "mnuSep3";
            mnuSep3.Size = new Size(160, 6);
            // 
            // mnuColor
            // 
            mnuColor.DropDownItems.AddRange(new ToolStripItem[] { mnuColorRed, mnuColorBlue, mnuColorGreen, mnuColorCyan, mnuColorMagenta, mnuColorBlack });
            mnuColor.Name = "mnuColor";
            mnuColor.Size = new Size(163, 22);
            mnuColor.Text = "&Change Color";
            // 
            // mnuColorRed
            // 
            mnuColorRed.Name = "mnuColorRed";
            mnuColorRed.Size = new Size(121, 22);
            mnuColorRed.Text = "&Red";
            mnuColorRed.Click += new System.EventHandler(mnuColor_Click);
            // 
            // mnuColorBlue
            // 
            mnuColorBlue.Name = "mnuColorBlue";
            mnuColorBlue.Size = new Size(121, 22);
            mnuColorBlue.Text = "&Blue";
            mnuColorBlue.Click += new System.EventHandler(mnuColor_Click);
            // 
            // mnuColorGreen
            // 
            mnuColorGreen.Name = "mnuColorGreen";
            mnuColorGreen.Size = new Size(121, 22);
            mnuColorGreen.Text = "&Green";
            mnuColorGreen.Click += new System.EventHandler(mnuColor_Click);
            // 
            // mnuColorCyan
            // 
            mnuColorCyan.Name = "mnuColorCyan";
            mnuColorCyan.Size = new Size(121, 22);
            mnuColorCyan.Text = "&Cyan";
            mnuColorCyan.Click += new System.EventHandler(mnuColor_Click);
            // 
            // mnuColorMagenta
            // 
            mnuColorMagenta.Name = "mnuColorMagenta";
            mnuColorMagenta.Size = new Size(121, 22);
            mnuColorMagenta.Text = "&Magenta";
            mnuColorMagenta.Click += new System.EventHandler(mnuColor_Click);
            // 
            // mnuColorBlack
            // 
            mnuColorBlack.Name = "mnuColorBlack";
            mnuColorBlack.Size = new Size(121, 22);
            mnuColorBlack.Text = "B&lack";
            mnuColorBlack.Click += new System.EventHandler(mnuColor_Click);
            // 
            // lvwData
            // 
            lvwData.Activation = ItemActivation.OneClick;
            lvwData.Alignment = ListViewAlignment.Left;
            lvwData.BackColor = SystemColors.Window;
            lvwData.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3 });
            lvwData.Dock = DockStyle.Fill;
            lvwData.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lvwData.ForeColor = SystemColors.WindowText;
            lvwData.FullRowSelect = true;
            lvwData.GridLines = true;
            lvwData.HideSelection = false;
            lvwData.HotTracking = true;
            lvwData.HoverSelection = true;
            lvwData.LabelWrap = false;
            lvwData.Location = new Point(0, 0);
            lvwData.Name = "lvwData";
            lvwData.Size = new Size(209, 183);
            lvwData.TabIndex = 0;
            lvwData.UseCompatibleStateImageBehavior = false;
            lvwData.View = View.Details;
            lvwData.MouseUp += new MouseEventHandler(lvwData_MouseUp);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "TSP";
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Gamma";
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Org. MD";
            // 
            // Ctx_mnuPoint
            // 
            Ctx_mnuPoint.Name = "Ctx_mnuPoint";
            Ctx_mnuPoint.Size = new Size(61, 4);
            Ctx_mnuPoint.Closing += new ToolStripDropDownClosingEventHandler(Ctx_mnuPoint_Closing);
            Ctx_mnuPoint.Opening += new System.ComponentModel.CancelEventHandler(Ctx_mnuPoint_Opening);
            // 
            // frmOffsetHistory
            // 
            AutoScaleBaseSize = new Size(5, 13);
            AutoSize = true;
            ClientSize = new Size(209, 183);
            Controls.Add(MainMenu1);
            Controls.Add(lvwData);
            Cursor = Cursors.Default;
            Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmOffsetHistory";
            RightToLeft = RightToLeft.No;
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Point Range (Offset)";
            VisualStyleHolder = VisualStyle.System;
            FormClosing += new FormClosingEventHandler(frmOffsetHistory_Closing);
            Load += new System.EventHandler(frmOffsetHistory_Load);
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
