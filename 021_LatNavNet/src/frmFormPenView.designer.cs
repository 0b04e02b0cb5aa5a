using C1.Win.C1TrueDBGrid;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using DRANEREL.Application.Well.Service;
using DRANEREL.Well.Entity;

namespace LatNavNet
{
    internal class frmFormPenView : FormBase
    {
        private IContainer components;
        public ToolTip ToolTip1;
        public C1TrueDBGrid dtgFormPen;
        public Button cmdClose;
        private Panel panel1;
        private Panel panel2;
        private Button cmdRefresh;

        private void cmdClose_Click(object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        protected override Point? DefaultLocation
        {
            get
            {
                return GetLocationCenter();
            }
        }

        private void dtgFormPen_HeadClick(object eventSender, ColEventArgs eventArgs)
        {
            switch (eventArgs.ColIndex)
            {
                case 0: //Formation Name
                    MessageBox.Show("Formation Name - Name of formation.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 1: // Var From TSP 0
                    MessageBox.Show("Var. From TSP 0 - Formation's distance from the target formation.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 2: // MD
                    MessageBox.Show("MD - Wellbore's measured depth at point of penetration.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 3: // VS
                    MessageBox.Show("VS - Wellbore's vertical section at point of penetration.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 4: // TVD
                    MessageBox.Show("TVD - Wellbore's true vertical depth at point of penetration.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 5: // Inc
                    MessageBox.Show("Inc - Calculated inclination at point of penetration.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 6: // Azi
                    MessageBox.Show("Azi - Calculated azimuth at point of penetration.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
            }
            dtgFormPen.SelectedCols.Clear();
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmFormPenView));

        private void frmFormPenView_Load(object eventSender, EventArgs eventArgs)
        {
            try
            {
                UpdateData();

                AcceptButton = cmdClose;
                UpdateDefaultButton();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message, "View FormPen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void UpdateData()
        {
            if (!CanLockMemoryManager()) return;
            modMain.FrmMainForm.CalcFormationPenetration(this, true);
            dtgFormPen.DataSource = GetData();
            dtgFormPen.RowDivider.Style = LineStyleEnum.Double;
            dtgFormPen.MarqueeStyle = MarqueeEnum.NoMarquee;
            dtgFormPen.RecordSelectors = false;
            dtgFormPen.ColumnHeaders = true;
            dtgFormPen.AllowArrows = false;
            dtgFormPen.AllowUpdate = false;
            dtgFormPen.AllowAddNew = false;
            dtgFormPen.AllowDelete = false;
            dtgFormPen.VScrollBar.Style = ScrollBarStyleEnum.Automatic;
            dtgFormPen.HScrollBar.Style = ScrollBarStyleEnum.Automatic;
            dtgFormPen.DefColWidth = 0;
            // Column Widths
            dtgFormPen.Columns[0].Caption = "Formation Name";
            dtgFormPen.Splits[0].DisplayColumns[0].Style.HorizontalAlignment =
                AlignHorzEnum.Center;
            dtgFormPen.Splits[0].DisplayColumns[0].Width = 90;

            dtgFormPen.Columns[1].Caption = "Var From TSP 0";
            dtgFormPen.Columns[1].NumberFormat = "0.00";
            dtgFormPen.Splits[0].DisplayColumns[1].Style.HorizontalAlignment =
                AlignHorzEnum.Far;
            dtgFormPen.Splits[0].DisplayColumns[1].Width = 105;

            dtgFormPen.Columns[2].Caption = "MD";
            dtgFormPen.Splits[0].DisplayColumns[2].Style.HorizontalAlignment =
                AlignHorzEnum.Far;
            dtgFormPen.Splits[0].DisplayColumns[2].Width = 105;

            dtgFormPen.Columns[3].Caption = "VS";
            dtgFormPen.Columns[3].NumberFormat = ".00";
            dtgFormPen.Splits[0].DisplayColumns[3].Style.HorizontalAlignment =
                AlignHorzEnum.Far;
            dtgFormPen.Splits[0].DisplayColumns[3].Width = 105;

            dtgFormPen.Columns[4].Caption = "TVD";
            dtgFormPen.Columns[4].NumberFormat = ".00";
            dtgFormPen.Splits[0].DisplayColumns[4].Style.HorizontalAlignment =
                AlignHorzEnum.Far;
            dtgFormPen.Splits[0].DisplayColumns[4].Width = 105;

            dtgFormPen.Columns[5].Caption = "Inc";
            dtgFormPen.Columns[5].NumberFormat = ".00";
            dtgFormPen.Splits[0].DisplayColumns[5].Style.HorizontalAlignment =
                AlignHorzEnum.Far;
            dtgFormPen.Splits[0].DisplayColumns[5].Width = 105;

            dtgFormPen.Columns[6].Caption = "Azi";
            dtgFormPen.Columns[6].NumberFormat = ".00";
            dtgFormPen.Splits[0].DisplayColumns[6].Style.HorizontalAlignment =
                AlignHorzEnum.Far;
            dtgFormPen.Splits[0].DisplayColumns[6].Width = 105;

            //Bold those captions
            Font font = new Font(dtgFormPen.Splits[0].CaptionStyle.Font, FontStyle.Bold);
            dtgFormPen.Splits[0].HeadingStyle.Font = font;
        }

        private void dtgFormPen_Click(object sender, EventArgs e)
        {
            dtgFormPen.MarqueeStyle = MarqueeEnum.HighlightRowRaiseCell;
            dtgFormPen.HighLightRowStyle.BackColor = Color.Black;
        }

        private DataTable GetData()
        {
            var sortedFormPens = modMain.MemoryManager.FormationPenetrations
                .OrderBy(fp => fp.MeasureDepth);
            var dt = new DataTable();
            dt.Columns.Add("Formation Name");
            dt.Columns.Add("Var from TSP 0");
            dt.Columns.Add("MD");
            dt.Columns.Add("VS");
            dt.Columns.Add("TVD");
            dt.Columns.Add("Inc");
            dt.Columns.Add("Azi");

            var service = new FormPenService();
            foreach (var fp in sortedFormPens)
            {
                var row = dt.NewRow();
                row["Formation Name"] = fp.Formation.Name;
                if (fp.DistanceFromStratigraphicDatum.HasValue)
                {
                    row["Var from TSP 0"] = 
                        Math.Round(fp.DistanceFromStratigraphicDatum.Value, 2);
                }
                row["MD"] = 
                    Math.Round(fp.MeasureDepth, 2);

                var vsAndTvd = service.GetVSAndTVD(fp);

                row["VS"] = Math.Round(vsAndTvd[0], 2);
                row["TVD"] = Math.Round(vsAndTvd[1], 2);
                row["Inc"] = Math.Round(vsAndTvd[2], 2);
                row["Azi"] = Math.Round(vsAndTvd[3], 2);

                dt.Rows.Add(row);
            }
            return dt;
        }



        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            UpdateData();
        }

        public frmFormPenView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        #region Windows Form Designer generated code
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFormPenView));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dtgFormPen = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.cmdClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdRefresh = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dtgFormPen)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtgFormPen
            // 
            this.dtgFormPen.AllowArrows = false;
            this.dtgFormPen.AllowUpdate = false;
            this.dtgFormPen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgFormPen.GroupByCaption = "Drag a column header here to group by that column";
            this.dtgFormPen.Images.Add(((System.Drawing.Image)(resources.GetObject("dtgFormPen.Images"))));
            this.dtgFormPen.Location = new System.Drawing.Point(0, 0);
            this.dtgFormPen.Name = "dtgFormPen";
            this.dtgFormPen.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.dtgFormPen.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.dtgFormPen.PreviewInfo.ZoomFactor = 75D;
            this.dtgFormPen.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("dtgFormPen.PrintInfo.PageSettings")));
            this.dtgFormPen.Size = new System.Drawing.Size(576, 265);
            this.dtgFormPen.TabIndex = 1;
            this.dtgFormPen.UseCompatibleTextRendering = false;
            this.dtgFormPen.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
            this.dtgFormPen.HeadClick += new C1.Win.C1TrueDBGrid.ColEventHandler(this.dtgFormPen_HeadClick);
            this.dtgFormPen.Click += new System.EventHandler(this.dtgFormPen_Click);
            this.dtgFormPen.PropBag = resources.GetString("dtgFormPen.PropBag");
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
            this.cmdClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdClose.Location = new System.Drawing.Point(498, 3);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 0;
            this.cmdClose.TabStop = false;
            this.cmdClose.Text = "&Close";
            this.cmdClose.UseVisualStyleBackColor = false;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdRefresh);
            this.panel1.Controls.Add(this.cmdClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 265);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(576, 30);
            this.panel1.TabIndex = 2;
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRefresh.Location = new System.Drawing.Point(417, 3);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new System.Drawing.Size(75, 23);
            this.cmdRefresh.TabIndex = 1;
            this.cmdRefresh.Text = "Refresh";
            this.cmdRefresh.UseVisualStyleBackColor = false;
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dtgFormPen);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(576, 265);
            this.panel2.TabIndex = 1;
            // 
            // frmFormPenView
            // 
            this.AcceptButton = this.cmdClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(576, 295);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Location = new System.Drawing.Point(184, 250);
            this.MinimizeBox = false;
            this.Name = "frmFormPenView";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.Text = "View Formation Penetrations for Lateral  (read-only)";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.LunaBlue;
            this.Load += new System.EventHandler(this.frmFormPenView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtgFormPen)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
