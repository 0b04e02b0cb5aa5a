/*
 * Shows one offset's points as rows of three formatted numbers in a small tool window, records the
 * original MD of the selected row, and offers a right-click menu to add a formation, open offset
 * manipulation, or recolor the bound graph. Callers set OffsetID, OffsetName and Graph, then feed
 * rows through AddLine; ClearContents resets everything. The context menu has no items of its own:
 * it borrows the hidden main menu's drop-down items on opening and returns them on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using C1.Win.C1Ribbon;
using System.Drawing;
using System.Windows.Forms;
using DataTable = System.Data.DataTable;
using LatNavNet.Custom.Classes;
using DRANEREL.DataAccess.Base;
using DRANEREL.Charting.Entity;
using DRANEREL.Infrastructure.Color;
using Application = System.Windows.Forms.Application;
using Cursor = System.Windows.Forms.Cursor;

namespace LatNavNet
{
    internal partial class frmOffsetHistory : FormBase
    {
        public Guid OffsetID { private get; set; }
        /// <summary>
        /// Write-only; a null or empty name sets the "Offset Data" caption and leaves any earlier
        /// tooltip in place.
        /// </summary>
        public string OffsetName
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    Text = string.Format("{0}", value);
                    ToolTip1.SetToolTip(lvwData, value);
                }
                else
                {
                    Text = "Offset Data";
                }
            }
        }
        public VisualizerGraph Graph { private get; set; }
        public double MDorgPick { get; private set; }
        private Color NewColor { get; }

        protected override Point? DefaultLocation
        {
            get { return GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true); }
        }

        public frmOffsetHistory()
        {
            // Getter-only, so this constructor value (black) is the only one it ever holds.
            NewColor = Color.Black;
            InitializeComponent();
        }

        private void frmOffsetHistory_Load(object eventSender, EventArgs eventArgs) { }

        public void ClearContents()
        {
            lvwData.Items.Clear();
            OffsetName = "";
            OffsetID = Guid.Empty;
            MDorgPick = 0;
        }

        /// <summary>
        /// pointInfo needs at least three values; e.g. {1234.567, 0.5, 2000.04} shows "1234.57",
        /// "0.50", "2000.0".
        /// </summary>
        public void AddLine(double[] pointInfo, bool selected = false)
        {
            var newLvLine = lvwData.Items.Add(string.Format("{0:0.00}", pointInfo[0]));
            // A newly added item has only one subitem, so the Insert branches are the ones
            // normally taken.
            if (newLvLine.SubItems.Count > 1)
            {
                newLvLine.SubItems[1].Text = string.Format("{0:0.00}", pointInfo[1]);
            }
            else
            {
                newLvLine.SubItems.Insert(1, new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", pointInfo[1])));
            }
            if (newLvLine.SubItems.Count > 2)
            {
                newLvLine.SubItems[2].Text = string.Format("{0:0.0}", pointInfo[2]);
            }
            else
            {
                newLvLine.SubItems.Insert(2, new ListViewItem.ListViewSubItem(null, string.Format("{0:0.0}", pointInfo[2])));
            }

            newLvLine.Selected = selected;
            if (lvwData.SelectedIndices.Count > 0)
            {
                // Scrolls so the first selected row sits up to four rows below the top: selected
                // index 10 gives top index 6, index 2 gives 0.
                lvwData.TopItem = lvwData.Items[Math.Max(0, lvwData.SelectedIndices[0] - 4)];
            }

            if (!selected)
            {
                return;
            }

            // Only a selected row updates MDorgPick, taken from the third value.
            MDorgPick = pointInfo[2];
        }

        private void lvwData_MouseUp(object eventSender, MouseEventArgs eventArgs)
        {
            // Clicks on empty space leave no focused row, so nothing is shown.
            if (lvwData.FocusedItem == null || lvwData.FocusedItem.Index <= -1)
            {
                return;
            }
            // The disabled first menu entry acts as a header showing the clicked row's first
            // column.
            mnuSelect.Text = " " + lvwData.FocusedItem.Text;
            if (eventArgs.Button == MouseButtons.Right)
            {
                Ctx_mnuPoint.Show(this, PointToClient(Cursor.Position).X, PointToClient(Cursor.Position).Y);
            }
        }

        private void mnuColor_Click(object sender, EventArgs args)
        {
            try
            {
                if (Graph == null) { return; }

                // The menu text minus its access-key marker gives the color name, e.g. "B&lack"
                // becomes "Black".
                Color newColor = Color.FromName((sender as ToolStripItem).Text.Replace("&", String.Empty));
                Graph graph = Graph.Graph;
                // Marked as modified before saving, then report objects are rebuilt to pick up the
                // new color.
                graph.ChangeState = DRANEREL.Infrastructure.Entity.ChangeState.Modified;
                graph.Color = (int)ColorEnum.GetEnumConstFromColor(newColor);
                new DranerelRepository<Graph>().Save(graph);
                modMain.MemoryManager.InitReportObjects();                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void mnuFormation_Click(object eventSender, EventArgs eventArgs)
        {
            Application.DoEvents();
            // Reads the third column of the row focused by the preceding MouseUp, the one-decimal
            // MD text written by AddLine.
            modMain.FrmMainForm.ShowForm(new frmFormationAddEstimated { MeasureDepth = double.Parse(lvwData.FocusedItem.SubItems[2].Text), OffsetID = this.OffsetID }, true);
            Application.DoEvents();
        }

        private void mnuOffsetManip_Click(object eventSender, EventArgs eventArgs)
        {
            modMain.FrmMainForm.ShowForm(new frmOffsetManipDyna(this.OffsetID), true);
        }
        private void frmOffsetHistory_Closing(object sender, FormClosingEventArgs formClosingEventArgs)
        {
            // Clears the shared reference so the main module no longer points at this closed
            // window.
            modMain.FrmOffHist = null;
        }
        private void Ctx_mnuPoint_Opening(object sender, CancelEventArgs e)
        {
            // Items are copied to a list first because adding a ToolStripItem to another strip
            // removes it from its current owner, which would change the collection during
            // enumeration.
            List<ToolStripItem> lsti = new List<ToolStripItem>();
            Ctx_mnuPoint.Items.Clear();
            foreach (ToolStripItem mni in mnuPoint.DropDownItems)
            {
                lsti.Add(mni);
            }
            foreach (ToolStripItem mni in lsti)
            {
                Ctx_mnuPoint.Items.Add(mni);
            }
            e.Cancel = false;
        }
        private void Ctx_mnuPoint_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Same copy-first step in reverse, moving the borrowed items back under mnuPoint.
            List<ToolStripItem> lsti = new List<ToolStripItem>();
            foreach (ToolStripItem mni in Ctx_mnuPoint.Items)
            {
                lsti.Add(mni);
            }
            foreach (ToolStripItem mni in lsti)
            {
                mnuPoint.DropDownItems.Add(mni);
            }
        }
        private void frmOffsetHistory_FormClosing(object sender, FormClosingEventArgs e)
        {
            Application.OpenForms["frmMain"].BringToFront();
        }
    }
}
