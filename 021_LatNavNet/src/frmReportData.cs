/*
 * Shows a list of point rows (measured depth plus four formatted values) and offers a right-click
 * menu for acting at the depth of the focused row: picking formation-dip start and end depths,
 * adding, editing or deleting faults, setting or removing segment colors, opening cross-section
 * reports and resetting dip from that depth on. On load, the items of the hidden main menu are
 * moved into the context menu. Each right-click reloads the lateral's faults into _aFaultData and
 * rebuilds the Edit Fault and Delete Fault submenus from it. A clicked fault entry maps back to
 * its row through the row index kept in its Tag. Edits go through CalcEngine, are persisted
 * through modMain.MemoryManager, and are followed by a chart refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using DRANEREL.Infrastructure.Double;
using static LatNavNet.Custom.Classes.SegmentColorFunctions;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Charting.Entity;

namespace LatNavNet
{
    internal class frmReportData : FormBase
    {
        /// <summary>
        /// One logger for the whole type, named after the declaring class.
        /// </summary>
        private static readonly log4net.ILog Logger =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Fault table rebuilt on every right-click, with one row per fault and six columns indexed
        /// by FData. It is null when the lateral has no faults. Menu entries store their row number
        /// in Tag, so the table must not change between building the menu and handling a click.
        /// </summary>
        private object[, ] _aFaultData;

        /// <summary>
        /// Charts form that owns this list; its VReport is the target for segment-color changes,
        /// and the color handler switches it into segment-color mode.
        /// </summary>
        private readonly frmChartsDisplay _cdForm;
        /// <summary>
        /// Shared helper used to match a fault's depth against a depth read back from _aFaultData.
        /// </summary>
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();
        /// <summary>
        /// Fault names longer than this are shortened in the fault submenus.
        /// </summary>
        private const int MaxFileLength = 35;

        /// <summary>
        /// Column positions in _aFaultData; the count of members (6) must match the second
        /// dimension allocated in GetFaultData.
        /// </summary>
        private enum FData
        {
            Name,
            TVD,
            VS,
            MD,
            Thrw,
            Dir,
        }

        /// <summary>
        /// The charts form is stored before anything else so that later color and segment actions
        /// can reach its VReport.
        /// </summary>
        public frmReportData(frmChartsDisplay cdForm)
        {
            _cdForm = cdForm;
            // Black is the segment color until a color entry is clicked.
            NewColor = Color.Black;
            InitializeComponent();
            InitializemnuFaultList();
            InitializemnuFaultDeleteList();
            // Every entry under Change Segment Color is hooked to the same handler here, which
            // then tells the entries apart by Name.
            foreach (object d in mnuSegmentColor.DropDownItems)
            {
                ((ToolStripMenuItem) d).Click += mnuColor_Click;
            }
        }

        /// <summary>
        /// Adding a ToolStripItem to another strip takes it out of its current owner, so the items
        /// are moved, not duplicated. The drop-down list is copied with ToList first because it
        /// shrinks during the loop.
        /// </summary>
        private void CopyToContext()
        {
            Ctx_mnuPoint.Items.Clear();
            
            foreach (ToolStripItem item in mnuPoint.DropDownItems.Cast<ToolStripItem>().ToList())
            {
                Ctx_mnuPoint.Items.Add(item);
            }
        }

        /// <summary>
        /// Load order: the context menu is filled first, fault menus are allowed, and both dip
        /// items start disabled, so Start MD only becomes usable after a right-click.
        /// </summary>
        private void frmReportData_Load(object eventSender, EventArgs eventArgs)
        {
            try
            {
                CopyToContext();
                AllowFaultMenu = true;
                SetLv();
                DisableMenu();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // The error is shown to the user and the form stays open.
                MessageBox.Show(e.Message + " in frmReportData Load. \nPlease report error to technical support.",
                    @"Error Creating Report Data", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Places the form next to the top charts form.
        /// </summary>
        protected override Point? DefaultLocation
        {
            get
            {
                return GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, false);
            }
        }

        private void SetLv()
        {
            lvwData.View = View.Details;
        }

        private void frmReportData_Closing(object eventSender, CancelEventArgs eventArgs)
        {
            modMain.FrmRptData = null;
        }

        /// <summary>
        /// Expects at least five values: index 0 is the measured depth, written with the current
        /// culture so that the double.Parse calls in the menu handlers can read it back. Index 1 is
        /// shown with two decimals, and indexes 2 to 4 with one.
        /// </summary>
        public void AddLine(double[] pointInfo, bool selected)
        {
            ListViewItem li = lvwData.Items.Add(pointInfo[0].ToString(CultureInfo.CurrentCulture));
            // A newly added item holds only its own text as subitem 0, so the Insert branches are
            // the ones that normally run. Each Insert puts its column in order after the one
            // before it.
            if (li.SubItems.Count > 1)
            {
                li.SubItems[1].Text = $"{pointInfo[1]:0.00}";
            }
            else
            {
                li.SubItems.Insert(1, new ListViewItem.ListViewSubItem {Text = $"{pointInfo[1]:0.00}" });
            }

            if (li.SubItems.Count > 2)
            {
                li.SubItems[2].Text = $"{pointInfo[2]:0.0}";
            }
            else
            {
                li.SubItems.Insert(2, new ListViewItem.ListViewSubItem { Text = $"{pointInfo[2]:0.0}" });
            }

            if (li.SubItems.Count > 3)
            {
                li.SubItems[3].Text = $"{pointInfo[3]:0.0}";
            }
            else
            {
                li.SubItems.Insert(3, new ListViewItem.ListViewSubItem { Text = $"{pointInfo[3]:0.0}" });
            }

            if (li.SubItems.Count > 4)
            {
                li.SubItems[4].Text = $"{pointInfo[4]:0.0}";
            }
            else
            {
                li.SubItems.Insert(4, new ListViewItem.ListViewSubItem { Text = $"{pointInfo[4]:0.0}" });
            }


            // Selecting a row scrolls the list so the first selected row sits up to four rows
            // below the top. Index 10 gives TopItem 6, and index 2 gives Max(0, -2) = 0.
            li.Selected = selected;
            if (lvwData.SelectedIndices.Count <= 0) return;
            lvwData.TopItem = lvwData.Items[Math.Max(0, lvwData.SelectedIndices[0] - 4)];
        }

        public void ClearContents()
        {
            lvwData.Items.Clear();
        }

        /// <summary>
        /// Right-click flow: the selected depth is shown in the caption, then (when AllowFaultMenu
        /// is set) the fault table is reloaded, both fault submenus are rebuilt, Start MD is
        /// enabled and the context menu opens at the cursor. Exceptions are logged only.
        /// </summary>
        private void lvwData_MouseUp(object eventSender, MouseEventArgs eventArgs)
        {
            try
            {
                // With no focused row, FocusedItem is null and the exception goes to the catch
                // block.
                if (lvwData.FocusedItem.Index <= -1) return;

                if (eventArgs.Button != MouseButtons.Right) return;

                // The disabled first entry acts as a caption showing the depth of the row under
                // the menu.
                mnuSelect.Text = @" " + lvwData.FocusedItem.Text;
                if (!AllowFaultMenu) return;
                GetFaultData();
                mnuSegColorTransparent.Visible = false; //hide transparent as option.
                // Old fault entries are removed before new ones are added; without this, every
                // right-click would append another copy of the list.
                mnuDeleteList(mnuFaultEdit);
                MnuAddListEdit(_aFaultData, mnuFaultEdit);
                mnuDeleteList(mnuFaultDelete);
                MnuAddListDelete(_aFaultData, mnuFaultDelete);
                EnableStart();
                // Cursor.Position is in screen coordinates and is converted to client coordinates
                // because Show is called relative to this form.
                Ctx_mnuPoint.Show(this, PointToClient(Cursor.Position).X, PointToClient(Cursor.Position).Y);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Adds one entry per fault row to the Edit Fault submenu. Each entry shows the name, the
        /// MD with one decimal, and throw times direction with two decimals. For example, MD
        /// 8523.46, throw 12.3 and direction -1 give "8523.5 -12.30". A null table adds nothing.
        /// </summary>
        private void MnuAddListEdit(object[,] pFileList, ToolStripDropDownItem pMenuPadre)
        {
            if (pFileList == null) return;
            try
            {
                for (int i = 0; i <= pFileList.GetUpperBound(0); i++)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem
                    {
                        BackColor = Color.Transparent,
                        Visible = true
                    };
                    string fileName;
                    // Long names keep their first 3 and last 25 characters around "...". A
                    // 40-character name therefore becomes 31 characters.
                    if (pFileList[i, 0].ToString().Length > MaxFileLength)
                    {
                        fileName = Convert.ToString(pFileList[i, 0]).Substring(0, Math.Min(Convert.ToString(pFileList[i, 0]).Length, 3)) +
                                   "..." +
                                   Convert.ToString(pFileList[i, 0]).Substring(Convert.ToString(pFileList[i, 0]).Length -
                                                                               Math.Min(
                                                                                   Convert.ToString(pFileList[i, 0]).Length,
                                                                                   25));
                    }
                    else
                    {
                        fileName = Convert.ToString(pFileList[i, 0]);
                    }

                    menuItem.Text = "  " + fileName + "  " +
                                    $"{pFileList[i, (int)FData.MD]:0.0}" + " " + $"{Convert.ToDouble(pFileList[i, (int)FData.Thrw]) * Convert.ToDouble(pFileList[i, (int)FData.Dir]):0.00}";
                    menuItem.Enabled = true;
                    // The row index is stored as an invariant string and turned back into an int
                    // by the click handler.
                    menuItem.Tag = i.ToString(CultureInfo.InvariantCulture);
                    menuItem.Click += mnuFaultList_Click;
                    pMenuPadre.DropDown.Items.Add(menuItem);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

        }

        /// <summary>
        /// Same entry layout as MnuAddListEdit, but clicks go to the delete handler and errors are
        /// logged at debug level.
        /// </summary>
        private void MnuAddListDelete(object[,] pFileList, ToolStripDropDownItem pMenuPadre)
        {
            if (pFileList == null) return;
            try
            {
                for (int i = 0; i <= pFileList.GetUpperBound(0); i++)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem
                    {
                        BackColor = Color.Transparent,
                        Visible = true
                    };
                    string fileName;
                    if (pFileList[i, 0].ToString().Length > MaxFileLength)
                    {
                        fileName = Convert.ToString(pFileList[i, 0]).Substring(0, Math.Min(Convert.ToString(pFileList[i, 0]).Length, 3)) +
                                   "..." +
                                   Convert.ToString(pFileList[i, 0]).Substring(Convert.ToString(pFileList[i, 0]).Length -
                                                                               Math.Min(
                                                                                   Convert.ToString(pFileList[i, 0]).Length,
                                                                                   25));
                    }
                    else
                    {
                        fileName = Convert.ToString(pFileList[i, 0]);
                    }

                    menuItem.Text = "  " + fileName + "  " +
                                    $"{pFileList[i, (int)FData.MD]:0.0}" + " " + $"{Convert.ToDouble(pFileList[i, (int)FData.Thrw]) * Convert.ToDouble(pFileList[i, (int)FData.Dir]):0.00}";
                    menuItem.Enabled = true;
                    menuItem.Tag = i.ToString(CultureInfo.InvariantCulture);
                    menuItem.Click += mnuFaultDeleteList_Click;
                    pMenuPadre.DropDown.Items.Add(menuItem);
                }
            }
            catch (Exception e)
            {
                Logger.Debug(e.Message);
            }

        }

        /// <summary>
        /// Keeps only the first entry (the caption). Disposing a ToolStripItem removes it from its
        /// owner's collection, which is what makes the count fall and lets the loop end; on the
        /// first call this also removes the designer's placeholder and separator.
        /// </summary>
        private void mnuDeleteList(ToolStripDropDownItem pMenuPadre)
        {
            while (pMenuPadre.DropDownItems.Count > 1)
            {
                pMenuPadre.DropDownItems[1].Dispose();
            }
        }

        /// <summary>
        /// Both dip items start disabled. The Start and End handlers then switch back and forth, so
        /// that Start MD has to be picked before End MD becomes available.
        /// </summary>
        private void DisableMenu()
        {
            mnuDipEndMD.Enabled = false;
            mnuDipStartMD.Enabled = false;
        }

        private void EnableStart()
        {
            mnuDipStartMD.Enabled = true;
        }

        private void EnableEnd()
        {
            mnuDipEndMD.Enabled = true;
        }

        /// <summary>
        /// Maps the clicked item's Name to a color. An unknown name leaves NewColor unchanged, but
        /// segment-color mode is still switched on below. ColorTranslator.FromOle reads its integer
        /// with red in the low byte and blue in the high byte, so these literals are not RGB hex.
        /// </summary>
        private void mnuColor_Click(object eventSender, EventArgs eventArgs)
        {
            switch (((ToolStripMenuItem)eventSender).Name)
            {
                case "mnuSegColorTransparent":
                    NewColor = Color.Transparent;
                    break;
                case "mnuSegColorBlack":
                    NewColor = Color.Black;
                    break;
                case "mnuSegColorBrown":
                    NewColor = Color.Brown;
                    break;
                case "mnuSegColorRed":
                    NewColor = Color.Red;
                    break;
                case "mnuSegColorBlue":
                    NewColor = Color.Blue;
                    break;
                case "mnuSegColorChocolate":
                    NewColor = Color.Chocolate;
                    break;
                case "mnuSegColorCoral":
                    NewColor = Color.Coral;
                    break;
                case "mnuSegColorCyan":
                    NewColor = Color.Cyan;
                    break;
                case "mnuSegColorDarkGoldenrod":
                    NewColor = Color.DarkGoldenrod;
                    break;
                case "mnuSegColorDarkGreen":
                    NewColor = Color.DarkGreen;
                    break;
                case "mnuSegColorDarkOliveGreen":
                    NewColor = ColorTranslator.FromOle(0x2F6B55);
                    break;
                case "mnuSegColorDarkSlateBlue":
                    NewColor = ColorTranslator.FromOle(0x8B3D48);
                    break;
                case "mnuSegColorDarkViolet":
                    NewColor = ColorTranslator.FromOle(0xD30094);
                    break;
                case "mnuSegColorFusha":
                    NewColor = ColorTranslator.FromOle(0x578B2E);
                    break;
                case "mnuSegColorGoldenrod":
                    NewColor = ColorTranslator.FromOle(0x20A5DA);
                    break;
                case "mnuSegColorGray30":
                    NewColor = ColorTranslator.FromOle(0x4D4D4D);
                    break;
                case "mnuSegColorGray50":
                    NewColor = ColorTranslator.FromOle(0x7F7F7F);
                    break;
                case "mnuSegColorGray80":
                    NewColor = ColorTranslator.FromOle(0xCCCCCC);
                    break;
                case "mnuSegColorGreen":
                    NewColor = Color.Lime;
                    break;
                case "mnuSegColorLawnGreen":
                    NewColor = ColorTranslator.FromOle(0xFC7C);
                    break;
                case "mnuSegColorLightGoldenrod":
                    NewColor = ColorTranslator.FromOle(0x82DDEE);
                    break;
                case "mnuSegColorLightSlateGray":
                    NewColor = ColorTranslator.FromOle(0x998877);
                    break;
                case "mnuSegColorMagenta":
                    NewColor = Color.Magenta;
                    break;
                case "mnuSegColorMediumPurple":
                    NewColor = ColorTranslator.FromOle(0xDB7093);
                    break;
                case "mnuSegColorMediumSlateBlue":
                    NewColor = ColorTranslator.FromOle(0xEE687B);
                    break;
                case "mnuSegColorMediumVioletRed":
                    NewColor = ColorTranslator.FromOle(0x8515C7);
                    break;
                case "mnuSegColorMidnightBlue":
                    NewColor = ColorTranslator.FromOle(0x701919);
                    break;
                case "mnuSegColorOliveDrab":
                    NewColor = ColorTranslator.FromOle(0x238E6B);
                    break;
                case "mnuSegColorOrange":
                    NewColor = ColorTranslator.FromOle(0x00A5FF);
                    break;
                case "mnuSegColorOrangeRed":
                    NewColor = ColorTranslator.FromOle(0x45FF);
                    break;
                case "mnuSegColorOrchid":
                    NewColor = ColorTranslator.FromOle(0xD670DA);
                    break;
                case "mnuSegColorPeru":
                    NewColor = ColorTranslator.FromOle(0x3F85CD);
                    break;
                case "mnuSegColorSaddleBrown":
                    NewColor = ColorTranslator.FromOle(0x13458B);
                    break;
                case "mnuSegColorSalmon":
                    NewColor = ColorTranslator.FromOle(0x7280FA);
                    break;
                case "mnuSegColorSkyBlue":
                    NewColor = ColorTranslator.FromOle(0xEBCE87);
                    break;
                case "mnuSegColorSteelBlue":
                    NewColor = ColorTranslator.FromOle(0xB48246);
                    break;
                case "mnuSegColorTan":
                    NewColor = ColorTranslator.FromOle(0x8CB4D2);
                    break;
                case "mnuSegColorTomato":
                    NewColor = ColorTranslator.FromOle(0x4763FF);
                    break;
                case "mnuSegColorViolet":
                    NewColor = ColorTranslator.FromOle(0xEE82EE);
                    break;
                case "mnuSegColorYellow":
                    NewColor = ColorTranslator.FromOle(0xFFFF);
                    break;
            }

            // The charts form reads NewColor while in this mode, so the color is set before the
            // mode is switched on.
            _cdForm.IsModeColorSegment = true;
        }

        /// <summary>
        /// Creates the formation-dip form again if it was never made or has been disposed, shows
        /// it, and passes the focused depth as the start (true). After that, End MD is enabled.
        /// </summary>
        private void mnuDipStartMD_Click(object eventSender, EventArgs eventArgs)
        {
            if (modMain.FrmDr?.IsDisposed ?? true)
            {
                modMain.FrmDr = new frmFormationDip(modMain.FrmChartsDisplayTop?.VReport);
            }

            modMain.FrmMainForm.ShowForm(modMain.FrmDr, false);
            // The row text was written by AddLine with the current culture, and double.Parse reads
            // it back with the same culture.
            modMain.FrmDr.SetMeasureDepthClicked(double.Parse(lvwData.FocusedItem.Text), true);
            EnableEnd();

        }

        /// <summary>
        /// Same flow as Start MD, but the depth is passed as the end (false) and Start MD is
        /// enabled again for a new pair.
        /// </summary>
        private void mnuDipEndMD_Click(object eventSender, EventArgs eventArgs)
        {
            if (modMain.FrmDr?.IsDisposed ?? true)
            {
                modMain.FrmDr = new frmFormationDip(modMain.FrmChartsDisplayTop?.VReport);
            }

            modMain.FrmMainForm.ShowForm(modMain.FrmDr, false);
            modMain.FrmDr.SetMeasureDepthClicked(double.Parse(lvwData.FocusedItem.Text), false);
            EnableStart();
        }

        /// <summary>
        /// Deletes the fault of the clicked row after confirmation. On success it recalculates
        /// faults, persists, refills the TVD data, redraws charts and updates the data-state
        /// depths. Nothing happens if CanLockMemoryManager returns false.
        /// </summary>
        private void mnuFaultDeleteList_Click(object eventSender, EventArgs eventArgs)
        {
            if (!CanLockMemoryManager()) return;

            var i = Convert.ToInt32(((ToolStripMenuItem)eventSender).Tag);
            try
            {
                if (MessageBox.Show($@"Delete this fault? ({Convert.ToString(_aFaultData[i, (int)FData.Name])})", @"Delete Fault",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // Stops without deleting when the stored MD is not a number in the current culture
                // or the fault name is empty.
                if (!double.TryParse(Convert.ToString(_aFaultData[i, (int)FData.MD]), NumberStyles.Number,
                         CultureInfo.CurrentCulture.NumberFormat, out var depth) ||
                    _aFaultData[i, (int)FData.Name].ToString().Length <= 0)
                {
                    return;
                }

                var measureDepth = Convert.ToDouble(_aFaultData[i, (int)FData.MD]);

                // The fault is found by measured depth and the current lateral number, not by
                // name. On failure only the status text changes, and no recalculation or persist
                // follows.
                if (DbTools.DeleteFaultByCharacteristics(measureDepth, PublicDef.gLateralNumber))
                {
                    modMain.FrmMainForm.SetSbText(@"Fault deleted...");
                }
                else
                {
                    modMain.FrmMainForm.SetSbText(@"Fault deletion failed...");
                    return;
                }

                // Recalculation comes before persisting, so that the saved state and the chart
                // update that follows already reflect the removed fault.
                CalcEngine.CalculateFaultEdit(true);

                modMain.MemoryManager.Persist(this);
                modMain.MemoryManager.FormTVD.FillTVDData(0);

                modMain.FrmMainForm.CallUpdateCharts(false);

                new DataStateService().SetDepths(PublicDef.DataState,measureDepth, new clsDataState().DipLastMD);
            }
            catch (Exception e)
            {
                Logger.Debug(e.Message);
            }
        }

        /// <summary>
        /// Looks up the fault in memory by the row's MD and opens the fault editor with its values.
        /// If several faults match the depth, the first one is used.
        /// </summary>
        private void mnuFaultList_Click(object eventSender, EventArgs eventArgs)
        {
            var i = Convert.ToInt32(((ToolStripMenuItem) eventSender).Tag);

            var measureDepth = Convert.ToDouble(_aFaultData[i, (int) FData.MD]);
            var f = modMain.MemoryManager.Faults.First(fIter => DoubleUtility.AreEqual(fIter.MeasureDepth, measureDepth));

            var ef = new frmFaultDyna(f.FaultID, f.Name, f.MeasureDepth, f.Direction, f.ThrowValue);
            modMain.FrmMainForm.ShowForm(ef);
        }

        /// <summary>
        /// Opens the add-formation form at the focused depth; this item is hidden in the designer.
        /// </summary>
        private void mnuFormation_Click(object eventSender, EventArgs eventArgs)
        {
            var fd = new frmFormationAddEstimated {MeasureDepth = double.Parse(lvwData.FocusedItem.Text)};
            modMain.FrmMainForm.ShowForm(fd);
            Application.DoEvents();
            return;
        }

        /// <summary>
        /// Opens the add-fault form at the focused depth. If it fails, the error is shown and the
        /// cursor is reset in both the catch and finally blocks.
        /// </summary>
        private void mnuAddFault_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                var fd = new frmFltAdd {MD = double.Parse(lvwData.FocusedItem.Text)};
                modMain.FrmMainForm.ShowForm(fd);
                FrmReportDataDone();

            }
            catch (Exception e)
            {
                Logger.Error(e);
                Cursor = Cursors.Default;
                MessageBox.Show(e.Message, @"Add Fault Cut", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        private void FrmReportDataDone()
        {
            Cursor = Cursors.Default;
        }

        public void FaultPickAborted()
        {

        }

        /// <summary>
        /// Called once a fault has been added: faults are recalculated, the outcome is reported on
        /// the status bar (a false result is also logged as a warning), and fault menus are allowed
        /// again.
        /// </summary>
        public void FaultComplete()
        {
            if (CalcEngine.CalculateFaultEdit(false))
            {
                modMain.FrmMainForm.SetSbText(@"Faults recalculated with new fault...");
            }
            else
            {
                modMain.FrmMainForm.SetSbText(@"Faults NOT recalculated with new fault...");
                Logger.Warn(@"CalculateFaultEdit returned False: ");
            }

            AllowFaultMenu = true;
        }

        /// <summary>
        /// Color picked from the segment-color submenu. It can only be set through mnuColor_Click
        /// and the constructor.
        /// </summary>
        public Color NewColor { get; private set; }
        /// <summary>
        /// Can be written from outside but only read here, in the right-click handler.
        /// </summary>
        public bool AllowFaultMenu { private get; set; }

        public void FaultEditOpen()
        {

        }

        /// <summary>
        /// Reads the lateral's faults through FaultHelper's cursor into a new table. The cursor is
        /// read before MoveNext is called, so it is expected to sit on the first record after
        /// FillFaultData. The loop stops after Count rows or when MoveNext reports no more.
        /// </summary>
        private void GetFaultData()
        {
            try
            {
                FaultHelper fh = new FaultHelper();

                fh.FillFaultData(PublicDef.gLateralNumber);

                Application.DoEvents();

                // No faults makes the table null, and the menu builders then return without adding
                // entries.
                if (fh.Count > 0)
                    _aFaultData = new object[fh.Count, 6];
                else
                {
                    _aFaultData = null;
                    return;
                }

                for (int i = 0; i <= _aFaultData.GetUpperBound(0); i++)
                {
                    _aFaultData[i, (int) FData.Name] = fh.Name;
                    _aFaultData[i, (int) FData.TVD] = fh.TVD;
                    _aFaultData[i, (int) FData.VS] = fh.VS;
                    _aFaultData[i, (int) FData.MD] = fh.MD;
                    // Throw is stored as an absolute value; the sign seen in the menu comes from
                    // multiplying by Direction.
                    _aFaultData[i, (int) FData.Thrw] = Math.Abs(fh.ThrowRenamed);
                    _aFaultData[i, (int) FData.Dir] = fh.Direction;
                    if (!fh.MoveNext())
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Removes the color segment at the focused depth on this chart, redraws the segments and
        /// persists. Nothing happens if CanLockMemoryManager returns false.
        /// </summary>
        private void mnuSegColorRemove_Click(object eventSender, EventArgs eventArgs)
        {
            if (!CanLockMemoryManager()) return;
            var measureDepth = double.Parse(lvwData.FocusedItem.Text);
            RemoveColorSegment(_cdForm.VReport, measureDepth, null);
            _cdForm.VReport.UpdateChartSegments();
            modMain.MemoryManager.Persist(this);
        }

        /// <summary>
        /// Clears every color segment on this chart, redraws and persists.
        /// </summary>
        private void mnuSegColorRemoveAll_Click(object eventSender, EventArgs eventArgs)
        {
            if (!CanLockMemoryManager()) return;
            RemoveAllColorSegments(_cdForm.VReport, null);
            _cdForm.VReport.UpdateChartSegments();
            modMain.MemoryManager.Persist(this);
        }

        private void mnuDisplayMeasureDepth_Click(object sender, EventArgs e)
        {
            ShowSecondaryReport(XAxis.XAxisMeasureDepthID);
        }

        /// <summary>
        /// Opens the first loaded report whose x-axis matches the given ID; when none matches,
        /// nothing happens.
        /// </summary>
        private static void ShowSecondaryReport(Guid xAxisID)
        {
            Custom.Classes.VisualizerReport visualizerReport = modMain.MemoryManager.VisualizerReports.FirstOrDefault(r => r.Report.XAxisID == xAxisID);
            if (visualizerReport == null) return;
            modMain.FrmMainForm.DisplayReport(visualizerReport.Report.ReportID);
        }

        private void mnuDisplayVerticalSection_Click(object sender, EventArgs e)
        {
            ShowSecondaryReport(XAxis.XAxisVerticalSectionID);
        }

        private void frmReportData_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After confirmation, resets interpreted dip from the focused depth on, persists,
        /// refreshes segments on every open charts form and waits for the persist to finish. The
        /// wait cursor is restored in finally, even on the early return when the lock fails.
        /// </summary>
        private void resetDipStartingHereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var md = double.Parse(lvwData.FocusedItem.Text);
            if (MessageBox.Show($@"Are you sure you want to reset all interpreted dip after {md:0.00}?",
                    @"Reset Dip", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                var current = Cursor.Current;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    if (!CanLockMemoryManager()) return;

                    CalcEngine.ResetRange(md);
                    modMain.MemoryManager.Persist(this);

                    foreach (var vReport in modMain.FrmChartsDisplayList.Select(f => f.VReport))
                    {
                        vReport.UpdateChartSegments();
                    }

                    // Returns only once the save started above has completed, so the cursor stays
                    // busy until then.
                    modMain.MemoryManager.WaitForPersist();
                }
                finally
                {
                    Cursor.Current = current;
                }
            }
        }

        /// <summary>
        /// Disposes the form and its components.
        /// </summary>
        private void ReleaseResources(object eventSender, EventArgs eventArgs)
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the designer container only when called with true, then hands on to the base
        /// form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                components?.Dispose();
            }

            base.Dispose(Disposing);
        }

        /// <summary>
        /// Designer setup. MainMenu1 is hidden, and its single Hidden item holds the real point
        /// menu, which CopyToContext moves into Ctx_mnuPoint. The list view has five columns (MD,
        /// TSP, Up, Down, Gamma) matching the five values written by AddLine. Each fault submenu
        /// starts with a disabled caption, a placeholder and a separator.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportData));
            this.ToolTip1 = new ToolTip(this.components);
            this.MainMenu1 = new MenuStrip();
            this.mnuPoint = new ToolStripMenuItem();
            this.mnuSelect = new ToolStripMenuItem();
            this.mnuSep1 = new ToolStripSeparator();
            this.mnuFormationDip = new ToolStripMenuItem();
            this.mnuDipStartMD = new ToolStripMenuItem();
            this.mnuDipEndMD = new ToolStripMenuItem();
            this.mnuAddFault = new ToolStripMenuItem();
            this.mnuFaultEdit = new ToolStripMenuItem();
            this.mnuFaultCaption = new ToolStripMenuItem();
            this._mnuFaultList_0 = new ToolStripMenuItem();
            this.mnuFaultsSep = new ToolStripSeparator();
            this.mnuFaultDelete = new ToolStripMenuItem();
            this.mnuFaultDeleteHidden = new ToolStripMenuItem();
            this._mnuFaultDeleteList_0 = new ToolStripMenuItem();
            this.mnuFaultDeleteSep = new ToolStripSeparator();
            this.mnuFormation = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.mnuSegmentColor = new ToolStripMenuItem();
            this.mnuSegColorTransparent = new ToolStripMenuItem();
            this.mnuSegColorBlack = new ToolStripMenuItem();
            this.mnuSegColorBrown = new ToolStripMenuItem();
            this.mnuSegColorRed = new ToolStripMenuItem();
            this.mnuSegColorOrangeRed = new ToolStripMenuItem();
            this.mnuSegColorTomato = new ToolStripMenuItem();
            this.mnuSegColorSalmon = new ToolStripMenuItem();
            this.mnuSegColorOrange = new ToolStripMenuItem();
            this.mnuSegColorPeru = new ToolStripMenuItem();
            this.mnuSegColorCoral = new ToolStripMenuItem();
            this.mnuSegColorChocolate = new ToolStripMenuItem();
            this.mnuSegColorSaddleBrown = new ToolStripMenuItem();
            this.mnuSegColorDarkGoldenrod = new ToolStripMenuItem();
            this.mnuSegColorGoldenrod = new ToolStripMenuItem();
            this.mnuSegColorYellow = new ToolStripMenuItem();
            this.mnuSegColorLightGoldenrod = new ToolStripMenuItem();
            this.mnuSegColorTan = new ToolStripMenuItem();
            this.mnuSegColorOliveDrab = new ToolStripMenuItem();
            this.mnuSegColorDarkOliveGreen = new ToolStripMenuItem();
            this.mnuSegColorDarkGreen = new ToolStripMenuItem();
            this.mnuSegColorGreen = new ToolStripMenuItem();
            this.mnuSegColorLawnGreen = new ToolStripMenuItem();
            this.mnuSegColorFusha = new ToolStripMenuItem();
            this.mnuSegColorMidnightBlue = new ToolStripMenuItem();
            this.mnuSegColorBlue = new ToolStripMenuItem();
            this.mnuSegColorSteelBlue = new ToolStripMenuItem();
            this.mnuSegColorSkyBlue = new ToolStripMenuItem();
            this.mnuSegColorCyan = new ToolStripMenuItem();
            this.mnuSegColorDarkSlateBlue = new ToolStripMenuItem();
            this.mnuSegColorMediumSlateBlue = new ToolStripMenuItem();
            this.mnuSegColorMediumPurple = new ToolStripMenuItem();
            this.mnuSegColorLightSlateGray = new ToolStripMenuItem();
            this.mnuSegColorDarkViolet = new ToolStripMenuItem();
            this.mnuSegColorOrchid = new ToolStripMenuItem();
            this.mnuSegColorViolet = new ToolStripMenuItem();
            this.mnuSegColorMagenta = new ToolStripMenuItem();
            this.mnuSegColorMediumVioletRed = new ToolStripMenuItem();
            this.mnuSegColorGray50 = new ToolStripMenuItem();
            this.mnuSegColorGray30 = new ToolStripMenuItem();
            this.mnuSegColorGray80 = new ToolStripMenuItem();
            this.mnuSegColorRemove = new ToolStripMenuItem();
            this.mnuSegColorRemoveAll = new ToolStripMenuItem();
            this.mnuColor = new ToolStripMenuItem();
            this.mnuColorBlack = new ToolStripMenuItem();
            this.mnuColorBrown = new ToolStripMenuItem();
            this.mnuColorRed = new ToolStripMenuItem();
            this.mnuColorOrangeRed = new ToolStripMenuItem();
            this.mnuColorTomato = new ToolStripMenuItem();
            this.mnuColorSalmon = new ToolStripMenuItem();
            this.mnuColorOrange = new ToolStripMenuItem();
            this.mnuColorPeru = new ToolStripMenuItem();
            this.mnuColorCoral = new ToolStripMenuItem();
            this.mnuColorChocolate = new ToolStripMenuItem();
            this.mnuColorSaddleBrown = new ToolStripMenuItem();
            this.mnuColorDarkGoldenrod = new ToolStripMenuItem();
            this.mnuColorGoldenrod = new ToolStripMenuItem();
            this.mnuColorYellow = new ToolStripMenuItem();
            this.mnuColorLightGoldenrod = new ToolStripMenuItem();
            this.mnuColorTan = new ToolStripMenuItem();
            this.mnuColorOliveDrab = new ToolStripMenuItem();
            this.mnuColorDarkOliveGreen = new ToolStripMenuItem();
            this.mnuColorDarkGreen = new ToolStripMenuItem();
            this.mnuColorGreen = new ToolStripMenuItem();
            this.mnuColorLawnGreen = new ToolStripMenuItem();
            this.mnuColorFusha = new ToolStripMenuItem();
            this.mnuColorMidnightBlue = new ToolStripMenuItem();
            this.mnuColorBlue = new ToolStripMenuItem();
            this.mnuColorSteelBlue = new ToolStripMenuItem();
            this.mnuColorSkyBlue = new ToolStripMenuItem();
            this.mnuColorCyan = new ToolStripMenuItem();
            this.mnuColorDarkSlateBlue = new ToolStripMenuItem();
            this.mnuColorMediumSlateBlue = new ToolStripMenuItem();
            this.mnuColorMediumPurple = new ToolStripMenuItem();
            this.mnuColorLightSlateGray = new ToolStripMenuItem();
            this.mnuColorDarkViolet = new ToolStripMenuItem();
            this.mnuColorOrchid = new ToolStripMenuItem();
            this.mnuColorViolet = new ToolStripMenuItem();
            this.mnuColorMagenta = new ToolStripMenuItem();
            this.mnuColorMediumVioletRed = new ToolStripMenuItem();
            this.mnuColorGray50 = new ToolStripMenuItem();
            this.mnuColorGray30 = new ToolStripMenuItem();
            this.mnuColorGray80 = new ToolStripMenuItem();
            this.mnuDisplayCrossSection = new ToolStripMenuItem();
            this.mnuDisplayMeasureDepth = new ToolStripMenuItem();
            this.mnuDisplayVerticalSection = new ToolStripMenuItem();
            this.mnuSep2 = new ToolStripSeparator();
            this.resetDipStartingHereToolStripMenuItem = new ToolStripMenuItem();
            this.imgData = new ImageList(this.components);
            this.lvwData = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.Ctx_mnuPoint = new ContextMenuStrip(this.components);
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu1
            // 
            this.MainMenu1.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.MainMenu1.Items.AddRange(new ToolStripItem[] {
            this.mnuPoint});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(279, 24);
            this.MainMenu1.TabIndex = 1;
            this.MainMenu1.Visible = false;
            // 
            // mnuPoint
            // 
            this.mnuPoint.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuSelect,
            this.mnuSep1,
            this.mnuFormationDip,
            this.mnuAddFault,
            this.mnuFaultEdit,
            this.mnuFaultDelete,
            this.mnuFormation,
            this.toolStripSeparator1,
            this.mnuSegmentColor,
            this.mnuSegColorRemove,
            this.mnuSegColorRemoveAll,
            this.mnuColor,
            this.mnuDisplayCrossSection,
            this.mnuSep2,
            this.resetDipStartingHereToolStripMenuItem});
            this.mnuPoint.Name = "mnuPoint";
            this.mnuPoint.Size = new System.Drawing.Size(58, 20);
            this.mnuPoint.Text = "Hidden";
            // 
            // mnuSelect
            // 
            this.mnuSelect.Enabled = false;
            this.mnuSelect.Name = "mnuSelect";
            this.mnuSelect.Size = new System.Drawing.Size(221, 22);
            this.mnuSelect.Text = "Select";
            // 
            // mnuSep1
            // 
            this.mnuSep1.Name = "mnuSep1";
            this.mnuSep1.Size = new System.Drawing.Size(218, 6);
            // 
            // mnuFormationDip
            // 
            this.mnuFormationDip.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuDipStartMD,
            this.mnuDipEndMD});
            this.mnuFormationDip.Name = "mnuFormationDip";
            this.mnuFormationDip.Size = new System.Drawing.Size(221, 22);
            this.mnuFormationDip.Text = "Adjust Formation &Dip";
            // 
            // mnuDipStartMD
            // 
            this.mnuDipStartMD.Name = "mnuDipStartMD";
            this.mnuDipStartMD.Size = new System.Drawing.Size(120, 22);
            this.mnuDipStartMD.Text = "Start MD";
            this.mnuDipStartMD.Click += mnuDipStartMD_Click;
            // 
            // mnuDipEndMD
            // 
            this.mnuDipEndMD.Name = "mnuDipEndMD";
            this.mnuDipEndMD.Size = new System.Drawing.Size(120, 22);
            this.mnuDipEndMD.Text = "End MD";
            this.mnuDipEndMD.Click += mnuDipEndMD_Click;
            // 
            // mnuAddFault
            // 
            this.mnuAddFault.Name = "mnuAddFault";
            this.mnuAddFault.Size = new System.Drawing.Size(221, 22);
            this.mnuAddFault.Text = "Add &Fault";
            this.mnuAddFault.Click += mnuAddFault_Click;
            // 
            // mnuFaultEdit
            // 
            this.mnuFaultEdit.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuFaultCaption,
            this._mnuFaultList_0,
            this.mnuFaultsSep});
            this.mnuFaultEdit.Name = "mnuFaultEdit";
            this.mnuFaultEdit.Size = new System.Drawing.Size(221, 22);
            this.mnuFaultEdit.Text = "&Edit Fault";
            // 
            // mnuFaultCaption
            // 
            this.mnuFaultCaption.Enabled = false;
            this.mnuFaultCaption.Name = "mnuFaultCaption";
            this.mnuFaultCaption.Size = new System.Drawing.Size(105, 22);
            this.mnuFaultCaption.Text = "Faults";
            // 
            // _mnuFaultList_0
            // 
            this._mnuFaultList_0.Enabled = false;
            this._mnuFaultList_0.Name = "_mnuFaultList_0";
            this._mnuFaultList_0.Size = new System.Drawing.Size(105, 22);
            this._mnuFaultList_0.Text = "Faults";
            this._mnuFaultList_0.Click += mnuFaultList_Click;
            // 
            // mnuFaultsSep
            // 
            this.mnuFaultsSep.Name = "mnuFaultsSep";
            this.mnuFaultsSep.Size = new System.Drawing.Size(102, 6);
            // 
            // mnuFaultDelete
            // 
            this.mnuFaultDelete.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuFaultDeleteHidden,
            this._mnuFaultDeleteList_0,
            this.mnuFaultDeleteSep});
            this.mnuFaultDelete.Name = "mnuFaultDelete";
            this.mnuFaultDelete.Size = new System.Drawing.Size(221, 22);
            this.mnuFaultDelete.Text = "&Delete Fault";
            // 
            // mnuFaultDeleteHidden
            // 
            this.mnuFaultDeleteHidden.Enabled = false;
            this.mnuFaultDeleteHidden.Name = "mnuFaultDeleteHidden";
            this.mnuFaultDeleteHidden.Size = new System.Drawing.Size(105, 22);
            this.mnuFaultDeleteHidden.Text = "Faults";
            // 
            // _mnuFaultDeleteList_0
            // 
            this._mnuFaultDeleteList_0.Enabled = false;
            this._mnuFaultDeleteList_0.Name = "_mnuFaultDeleteList_0";
            this._mnuFaultDeleteList_0.Size = new System.Drawing.Size(105, 22);
            this._mnuFaultDeleteList_0.Text = "Faults";
            this._mnuFaultDeleteList_0.Click += mnuFaultDeleteList_Click;
            // 
            // mnuFaultDeleteSep
            // 
            this.mnuFaultDeleteSep.Name = "mnuFaultDeleteSep";
            this.mnuFaultDeleteSep.Size = new System.Drawing.Size(102, 6);
            // 
            // mnuFormation
            // 
            this.mnuFormation.Name = "mnuFormation";
            this.mnuFormation.Size = new System.Drawing.Size(221, 22);
            this.mnuFormation.Text = "Add For&mation...";
            this.mnuFormation.Visible = false;
            this.mnuFormation.Click += mnuFormation_Click;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(218, 6);
            // 
            // mnuSegmentColor
            // 
            this.mnuSegmentColor.BackColor = Color.Transparent;
            this.mnuSegmentColor.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuSegColorTransparent,
            this.mnuSegColorBlack,
            this.mnuSegColorBrown,
            this.mnuSegColorRed,
            this.mnuSegColorOrangeRed,
            this.mnuSegColorTomato,
            this.mnuSegColorSalmon,
            this.mnuSegColorOrange,
            this.mnuSegColorPeru,
            this.mnuSegColorCoral,
            this.mnuSegColorChocolate,
            this.mnuSegColorSaddleBrown,
            this.mnuSegColorDarkGoldenrod,
            this.mnuSegColorGoldenrod,
            this.mnuSegColorYellow,
            this.mnuSegColorLightGoldenrod,
            this.mnuSegColorTan,
            this.mnuSegColorOliveDrab,
            this.mnuSegColorDarkOliveGreen,
            this.mnuSegColorDarkGreen,
            this.mnuSegColorGreen,
            this.mnuSegColorLawnGreen,
            this.mnuSegColorFusha,
            this.mnuSegColorMidnightBlue,
            this.mnuSegColorBlue,
            this.mnuSegColorSteelBlue,
            this.mnuSegColorSkyBlue,
            this.mnuSegColorCyan,
            this.mnuSegColorDarkSlateBlue,
            this.mnuSegColorMediumSlateBlue,
            this.mnuSegColorMediumPurple,
            this.mnuSegColorLightSlateGray,
            this.mnuSegColorDarkViolet,
            this.mnuSegColorOrchid,
            this.mnuSegColorViolet,
            this.mnuSegColorMagenta,
            this.mnuSegColorMediumVioletRed,
            this.mnuSegColorGray50,
            this.mnuSegColorGray30,
            this.mnuSegColorGray80});
            this.mnuSegmentColor.Name = "mnuSegmentColor";
            this.mnuSegmentColor.Size = new System.Drawing.Size(221, 22);
            this.mnuSegmentColor.Text = "Change &Segment Color";
            // 
            // mnuSegColorTransparent
            // 
            this.mnuSegColorTransparent.Name = "mnuSegColorTransparent";
            this.mnuSegColorTransparent.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorTransparent.Text = "Transparent";
            this.mnuSegColorTransparent.Click += mnuColor_Click;
            // 
            // mnuSegColorBlack
            // 
            this.mnuSegColorBlack.Name = "mnuSegColorBlack";
            this.mnuSegColorBlack.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorBlack.Text = "Black";
            // 
            // mnuSegColorBrown
            // 
            this.mnuSegColorBrown.Name = "mnuSegColorBrown";
            this.mnuSegColorBrown.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorBrown.Text = "Brown";
            // 
            // mnuSegColorRed
            // 
            this.mnuSegColorRed.Name = "mnuSegColorRed";
            this.mnuSegColorRed.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorRed.Text = "&Red";
            // 
            // mnuSegColorOrangeRed
            // 
            this.mnuSegColorOrangeRed.Name = "mnuSegColorOrangeRed";
            this.mnuSegColorOrangeRed.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorOrangeRed.Text = "Orangered";
            // 
            // mnuSegColorTomato
            // 
            this.mnuSegColorTomato.Name = "mnuSegColorTomato";
            this.mnuSegColorTomato.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorTomato.Text = "Tomato";
            // 
            // mnuSegColorSalmon
            // 
            this.mnuSegColorSalmon.Name = "mnuSegColorSalmon";
            this.mnuSegColorSalmon.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorSalmon.Text = "Sal&mon";
            // 
            // mnuSegColorOrange
            // 
            this.mnuSegColorOrange.Name = "mnuSegColorOrange";
            this.mnuSegColorOrange.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorOrange.Text = "Orange";
            // 
            // mnuSegColorPeru
            // 
            this.mnuSegColorPeru.Name = "mnuSegColorPeru";
            this.mnuSegColorPeru.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorPeru.Text = "Peru";
            // 
            // mnuSegColorCoral
            // 
            this.mnuSegColorCoral.Name = "mnuSegColorCoral";
            this.mnuSegColorCoral.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorCoral.Text = "Coral";
            // 
            // mnuSegColorChocolate
            // 
            this.mnuSegColorChocolate.Name = "mnuSegColorChocolate";
            this.mnuSegColorChocolate.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorChocolate.Text = "Chocolate";
            // 
            // mnuSegColorSaddleBrown
            // 
            this.mnuSegColorSaddleBrown.Name = "mnuSegColorSaddleBrown";
            this.mnuSegColorSaddleBrown.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorSaddleBrown.Text = "Saddle Brown";
            // 
            // mnuSegColorDarkGoldenrod
            // 
            this.mnuSegColorDarkGoldenrod.Name = "mnuSegColorDarkGoldenrod";
            this.mnuSegColorDarkGoldenrod.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorDarkGoldenrod.Text = "Dark Goldenrod";
            // 
            // mnuSegColorGoldenrod
            // 
            this.mnuSegColorGoldenrod.Name = "mnuSegColorGoldenrod";
            this.mnuSegColorGoldenrod.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorGoldenrod.Text = "Goldenrod";
            // 
            // mnuSegColorYellow
            // 
            this.mnuSegColorYellow.Name = "mnuSegColorYellow";
            this.mnuSegColorYellow.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorYellow.Text = "&Yellow";
            // 
            // mnuSegColorLightGoldenrod
            // 
            this.mnuSegColorLightGoldenrod.Name = "mnuSegColorLightGoldenrod";
            this.mnuSegColorLightGoldenrod.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorLightGoldenrod.Text = "Light Goldenrod";
            // 
            // mnuSegColorTan
            // 
            this.mnuSegColorTan.Name = "mnuSegColorTan";
            this.mnuSegColorTan.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorTan.Text = "&Tan";
            // 
            // mnuSegColorOliveDrab
            // 
            this.mnuSegColorOliveDrab.Name = "mnuSegColorOliveDrab";
            this.mnuSegColorOliveDrab.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorOliveDrab.Text = "Olive Drab";
            // 
            // mnuSegColorDarkOliveGreen
            // 
            this.mnuSegColorDarkOliveGreen.Name = "mnuSegColorDarkOliveGreen";
            this.mnuSegColorDarkOliveGreen.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorDarkOliveGreen.Text = "Dark Olive Green";
            // 
            // mnuSegColorDarkGreen
            // 
            this.mnuSegColorDarkGreen.Name = "mnuSegColorDarkGreen";
            this.mnuSegColorDarkGreen.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorDarkGreen.Text = "Dark Green";
            // 
            // mnuSegColorGreen
            // 
            this.mnuSegColorGreen.Name = "mnuSegColorGreen";
            this.mnuSegColorGreen.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorGreen.Text = "&Green";
            // 
            // mnuSegColorLawnGreen
            // 
            this.mnuSegColorLawnGreen.Name = "mnuSegColorLawnGreen";
            this.mnuSegColorLawnGreen.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorLawnGreen.Text = "Lawn Green";
            // 
            // mnuSegColorFusha
            // 
            this.mnuSegColorFusha.Name = "mnuSegColorFusha";
            this.mnuSegColorFusha.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorFusha.Text = "F&usha";
            // 
            // mnuSegColorMidnightBlue
            // 
            this.mnuSegColorMidnightBlue.Name = "mnuSegColorMidnightBlue";
            this.mnuSegColorMidnightBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorMidnightBlue.Text = "Midnight Blue";
            // 
            // mnuSegColorBlue
            // 
            this.mnuSegColorBlue.Name = "mnuSegColorBlue";
            this.mnuSegColorBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorBlue.Text = "&Blue";
            // 
            // mnuSegColorSteelBlue
            // 
            this.mnuSegColorSteelBlue.Name = "mnuSegColorSteelBlue";
            this.mnuSegColorSteelBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorSteelBlue.Text = "Steel Blue";
            // 
            // mnuSegColorSkyBlue
            // 
            this.mnuSegColorSkyBlue.Name = "mnuSegColorSkyBlue";
            this.mnuSegColorSkyBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorSkyBlue.Text = "S&ky Blue";
            // 
            // mnuSegColorCyan
            // 
            this.mnuSegColorCyan.Name = "mnuSegColorCyan";
            this.mnuSegColorCyan.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorCyan.Text = "&Cyan";
            // 
            // mnuSegColorDarkSlateBlue
            // 
            this.mnuSegColorDarkSlateBlue.Name = "mnuSegColorDarkSlateBlue";
            this.mnuSegColorDarkSlateBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorDarkSlateBlue.Text = "Dark Slate Blue";
            // 
            // mnuSegColorMediumSlateBlue
            // 
            this.mnuSegColorMediumSlateBlue.Name = "mnuSegColorMediumSlateBlue";
            this.mnuSegColorMediumSlateBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorMediumSlateBlue.Text = "Medium Slate Blue";
            // 
            // mnuSegColorMediumPurple
            // 
            this.mnuSegColorMediumPurple.Name = "mnuSegColorMediumPurple";
            this.mnuSegColorMediumPurple.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorMediumPurple.Text = "Medium Purple";
            // 
            // mnuSegColorLightSlateGray
            // 
            this.mnuSegColorLightSlateGray.Name = "mnuSegColorLightSlateGray";
            this.mnuSegColorLightSlateGray.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorLightSlateGray.Text = "Light Slate Gray";
            // 
            // mnuSegColorDarkViolet
            // 
            this.mnuSegColorDarkViolet.Name = "mnuSegColorDarkViolet";
            this.mnuSegColorDarkViolet.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorDarkViolet.Text = "Dark Violet";
            // 
            // mnuSegColorOrchid
            // 
            this.mnuSegColorOrchid.Name = "mnuSegColorOrchid";
            this.mnuSegColorOrchid.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorOrchid.Text = "Orchid";
            // 
            // mnuSegColorViolet
            // 
            this.mnuSegColorViolet.Name = "mnuSegColorViolet";
            this.mnuSegColorViolet.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorViolet.Text = "&Violet";
            // 
            // mnuSegColorMagenta
            // 
            this.mnuSegColorMagenta.Name = "mnuSegColorMagenta";
            this.mnuSegColorMagenta.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorMagenta.Text = "&Magenta";
            // 
            // mnuSegColorMediumVioletRed
            // 
            this.mnuSegColorMediumVioletRed.Name = "mnuSegColorMediumVioletRed";
            this.mnuSegColorMediumVioletRed.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorMediumVioletRed.Text = "Medium Violet Red";
            // 
            // mnuSegColorGray50
            // 
            this.mnuSegColorGray50.Name = "mnuSegColorGray50";
            this.mnuSegColorGray50.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorGray50.Text = "Gray &50";
            // 
            // mnuSegColorGray30
            // 
            this.mnuSegColorGray30.Name = "mnuSegColorGray30";
            this.mnuSegColorGray30.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorGray30.Text = "Gray &30";
            // 
            // mnuSegColorGray80
            // 
            this.mnuSegColorGray80.Name = "mnuSegColorGray80";
            this.mnuSegColorGray80.Size = new System.Drawing.Size(175, 22);
            this.mnuSegColorGray80.Text = "Gray &80";
            // 
            // mnuSegColorRemove
            // 
            this.mnuSegColorRemove.Name = "mnuSegColorRemove";
            this.mnuSegColorRemove.Size = new System.Drawing.Size(221, 22);
            this.mnuSegColorRemove.Text = "Remove Segment Color";
            this.mnuSegColorRemove.Click += mnuSegColorRemove_Click;
            // 
            // mnuSegColorRemoveAll
            // 
            this.mnuSegColorRemoveAll.Name = "mnuSegColorRemoveAll";
            this.mnuSegColorRemoveAll.Size = new System.Drawing.Size(221, 22);
            this.mnuSegColorRemoveAll.Text = "&Remove All Segment Colors";
            this.mnuSegColorRemoveAll.Click += mnuSegColorRemoveAll_Click;
            // 
            // mnuColor
            // 
            this.mnuColor.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuColorBlack,
            this.mnuColorBrown,
            this.mnuColorRed,
            this.mnuColorOrangeRed,
            this.mnuColorTomato,
            this.mnuColorSalmon,
            this.mnuColorOrange,
            this.mnuColorPeru,
            this.mnuColorCoral,
            this.mnuColorChocolate,
            this.mnuColorSaddleBrown,
            this.mnuColorDarkGoldenrod,
            this.mnuColorGoldenrod,
            this.mnuColorYellow,
            this.mnuColorLightGoldenrod,
            this.mnuColorTan,
            this.mnuColorOliveDrab,
            this.mnuColorDarkOliveGreen,
            this.mnuColorDarkGreen,
            this.mnuColorGreen,
            this.mnuColorLawnGreen,
            this.mnuColorFusha,
            this.mnuColorMidnightBlue,
            this.mnuColorBlue,
            this.mnuColorSteelBlue,
            this.mnuColorSkyBlue,
            this.mnuColorCyan,
            this.mnuColorDarkSlateBlue,
            this.mnuColorMediumSlateBlue,
            this.mnuColorMediumPurple,
            this.mnuColorLightSlateGray,
            this.mnuColorDarkViolet,
            this.mnuColorOrchid,
            this.mnuColorViolet,
            this.mnuColorMagenta,
            this.mnuColorMediumVioletRed,
            this.mnuColorGray50,
            this.mnuColorGray30,
            this.mnuColorGray80});
            this.mnuColor.Name = "mnuColor";
            this.mnuColor.Size = new System.Drawing.Size(221, 22);
            this.mnuColor.Text = "&Change Series Color";
            this.mnuColor.Visible = false;
            // 
            // mnuColorBlack
            // 
            this.mnuColorBlack.Name = "mnuColorBlack";
            this.mnuColorBlack.Size = new System.Drawing.Size(175, 22);
            this.mnuColorBlack.Text = "B&lack";
            this.mnuColorBlack.Click += mnuColor_Click;
            // 
            // mnuColorBrown
            // 
            this.mnuColorBrown.Name = "mnuColorBrown";
            this.mnuColorBrown.Size = new System.Drawing.Size(175, 22);
            this.mnuColorBrown.Text = "Bro&wn";
            this.mnuColorBrown.Click += mnuColor_Click;
            // 
            // mnuColorRed
            // 
            this.mnuColorRed.Name = "mnuColorRed";
            this.mnuColorRed.Size = new System.Drawing.Size(175, 22);
            this.mnuColorRed.Text = "&Red";
            this.mnuColorRed.Click += mnuColor_Click;
            // 
            // mnuColorOrangeRed
            // 
            this.mnuColorOrangeRed.Name = "mnuColorOrangeRed";
            this.mnuColorOrangeRed.Size = new System.Drawing.Size(175, 22);
            this.mnuColorOrangeRed.Text = "Orange Red";
            this.mnuColorOrangeRed.Click += mnuColor_Click;
            // 
            // mnuColorTomato
            // 
            this.mnuColorTomato.Name = "mnuColorTomato";
            this.mnuColorTomato.Size = new System.Drawing.Size(175, 22);
            this.mnuColorTomato.Text = "Tomato";
            this.mnuColorTomato.Click += mnuColor_Click;
            // 
            // mnuColorSalmon
            // 
            this.mnuColorSalmon.Name = "mnuColorSalmon";
            this.mnuColorSalmon.Size = new System.Drawing.Size(175, 22);
            this.mnuColorSalmon.Text = "Salmon";
            this.mnuColorSalmon.Click += mnuColor_Click;
            // 
            // mnuColorOrange
            // 
            this.mnuColorOrange.Name = "mnuColorOrange";
            this.mnuColorOrange.Size = new System.Drawing.Size(175, 22);
            this.mnuColorOrange.Text = "Orange";
            this.mnuColorOrange.Click += mnuColor_Click;
            // 
            // mnuColorPeru
            // 
            this.mnuColorPeru.Name = "mnuColorPeru";
            this.mnuColorPeru.Size = new System.Drawing.Size(175, 22);
            this.mnuColorPeru.Text = "Peru";
            this.mnuColorPeru.Click += mnuColor_Click;
            // 
            // mnuColorCoral
            // 
            this.mnuColorCoral.Name = "mnuColorCoral";
            this.mnuColorCoral.Size = new System.Drawing.Size(175, 22);
            this.mnuColorCoral.Text = "Coral";
            this.mnuColorCoral.Click += mnuColor_Click;
            // 
            // mnuColorChocolate
            // 
            this.mnuColorChocolate.Name = "mnuColorChocolate";
            this.mnuColorChocolate.Size = new System.Drawing.Size(175, 22);
            this.mnuColorChocolate.Text = "Chocolate";
            this.mnuColorChocolate.Click += mnuColor_Click;
            // 
            // mnuColorSaddleBrown
            // 
            this.mnuColorSaddleBrown.Name = "mnuColorSaddleBrown";
            this.mnuColorSaddleBrown.Size = new System.Drawing.Size(175, 22);
            this.mnuColorSaddleBrown.Text = "Saddle Brown";
            this.mnuColorSaddleBrown.Click += mnuColor_Click;
            // 
            // mnuColorDarkGoldenrod
            // 
            this.mnuColorDarkGoldenrod.Name = "mnuColorDarkGoldenrod";
            this.mnuColorDarkGoldenrod.Size = new System.Drawing.Size(175, 22);
            this.mnuColorDarkGoldenrod.Text = "Dark Goldenrod";
            this.mnuColorDarkGoldenrod.Click += mnuColor_Click;
            // 
            // mnuColorGoldenrod
            // 
            this.mnuColorGoldenrod.Name = "mnuColorGoldenrod";
            this.mnuColorGoldenrod.Size = new System.Drawing.Size(175, 22);
            this.mnuColorGoldenrod.Text = "Goldenrod";
            this.mnuColorGoldenrod.Click += mnuColor_Click;
            // 
            // mnuColorYellow
            // 
            this.mnuColorYellow.Name = "mnuColorYellow";
            this.mnuColorYellow.Size = new System.Drawing.Size(175, 22);
            this.mnuColorYellow.Text = "&Yellow";
            this.mnuColorYellow.Click += mnuColor_Click;
            // 
            // mnuColorLightGoldenrod
            // 
            this.mnuColorLightGoldenrod.Name = "mnuColorLightGoldenrod";
            this.mnuColorLightGoldenrod.Size = new System.Drawing.Size(175, 22);
            this.mnuColorLightGoldenrod.Text = "Light Goldenrod";
            this.mnuColorLightGoldenrod.Click += mnuColor_Click;
            // 
            // mnuColorTan
            // 
            this.mnuColorTan.Name = "mnuColorTan";
            this.mnuColorTan.Size = new System.Drawing.Size(175, 22);
            this.mnuColorTan.Text = "&Tan";
            this.mnuColorTan.Click += mnuColor_Click;
            // 
            // mnuColorOliveDrab
            // 
            this.mnuColorOliveDrab.Name = "mnuColorOliveDrab";
            this.mnuColorOliveDrab.Size = new System.Drawing.Size(175, 22);
            this.mnuColorOliveDrab.Text = "Olive Drab";
            this.mnuColorOliveDrab.Click += mnuColor_Click;
            // 
            // mnuColorDarkOliveGreen
            // 
            this.mnuColorDarkOliveGreen.Name = "mnuColorDarkOliveGreen";
            this.mnuColorDarkOliveGreen.Size = new System.Drawing.Size(175, 22);
            this.mnuColorDarkOliveGreen.Text = "Dark Olive Green";
            this.mnuColorDarkOliveGreen.Click += mnuColor_Click;
            // 
            // mnuColorDarkGreen
            // 
            this.mnuColorDarkGreen.Name = "mnuColorDarkGreen";
            this.mnuColorDarkGreen.Size = new System.Drawing.Size(175, 22);
            this.mnuColorDarkGreen.Text = "Dark Green";
            this.mnuColorDarkGreen.Click += mnuColor_Click;
            // 
            // mnuColorGreen
            // 
            this.mnuColorGreen.Name = "mnuColorGreen";
            this.mnuColorGreen.Size = new System.Drawing.Size(175, 22);
            this.mnuColorGreen.Text = "Green";
            this.mnuColorGreen.Click += mnuColor_Click;
            // 
            // mnuColorLawnGreen
            // 
            this.mnuColorLawnGreen.Name = "mnuColorLawnGreen";
            this.mnuColorLawnGreen.Size = new System.Drawing.Size(175, 22);
            this.mnuColorLawnGreen.Text = "Lawn Green";
            this.mnuColorLawnGreen.Click += mnuColor_Click;
            // 
            // mnuColorFusha
            // 
            this.mnuColorFusha.Name = "mnuColorFusha";
            this.mnuColorFusha.Size = new System.Drawing.Size(175, 22);
            this.mnuColorFusha.Text = "&Fusha";
            this.mnuColorFusha.Click += mnuColor_Click;
            // 
            // mnuColorMidnightBlue
            // 
            this.mnuColorMidnightBlue.Name = "mnuColorMidnightBlue";
            this.mnuColorMidnightBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuColorMidnightBlue.Text = "Midnight Blue";
            this.mnuColorMidnightBlue.Click += mnuColor_Click;
            // 
            // mnuColorBlue
            // 
            this.mnuColorBlue.Name = "mnuColorBlue";
            this.mnuColorBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuColorBlue.Text = "&Blue";
            this.mnuColorBlue.Click += mnuColor_Click;
            // 
            // mnuColorSteelBlue
            // 
            this.mnuColorSteelBlue.Name = "mnuColorSteelBlue";
            this.mnuColorSteelBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuColorSteelBlue.Text = "Steel Blue";
            this.mnuColorSteelBlue.Click += mnuColor_Click;
            // 
            // mnuColorSkyBlue
            // 
            this.mnuColorSkyBlue.Name = "mnuColorSkyBlue";
            this.mnuColorSkyBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuColorSkyBlue.Text = "S&ky Blue";
            this.mnuColorSkyBlue.Click += mnuColor_Click;
            // 
            // mnuColorCyan
            // 
            this.mnuColorCyan.Name = "mnuColorCyan";
            this.mnuColorCyan.Size = new System.Drawing.Size(175, 22);
            this.mnuColorCyan.Text = "&Cyan";
            this.mnuColorCyan.Click += mnuColor_Click;
            // 
            // mnuColorDarkSlateBlue
            // 
            this.mnuColorDarkSlateBlue.Name = "mnuColorDarkSlateBlue";
            this.mnuColorDarkSlateBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuColorDarkSlateBlue.Text = "Dark Slate Blue";
            this.mnuColorDarkSlateBlue.Click += mnuColor_Click;
            // 
            // mnuColorMediumSlateBlue
            // 
            this.mnuColorMediumSlateBlue.Name = "mnuColorMediumSlateBlue";
            this.mnuColorMediumSlateBlue.Size = new System.Drawing.Size(175, 22);
            this.mnuColorMediumSlateBlue.Text = "Medium Slate Blue";
            this.mnuColorMediumSlateBlue.Click += mnuColor_Click;
            // 
            // mnuColorMediumPurple
            // 
            this.mnuColorMediumPurple.Name = "mnuColorMediumPurple";
            this.mnuColorMediumPurple.Size = new System.Drawing.Size(175, 22);
            this.mnuColorMediumPurple.Text = "Medium Purple";
            this.mnuColorMediumPurple.Click += mnuColor_Click;
            // 
            // mnuColorLightSlateGray
            // 
            this.mnuColorLightSlateGray.Name = "mnuColorLightSlateGray";
            this.mnuColorLightSlateGray.Size = new System.Drawing.Size(175, 22);
            this.mnuColorLightSlateGray.Text = "Light Slate Gray";
            this.mnuColorLightSlateGray.Click += mnuColor_Click;
            // 
            // mnuColorDarkViolet
            // 
            this.mnuColorDarkViolet.Name = "mnuColorDarkViolet";
            this.mnuColorDarkViolet.Size = new System.Drawing.Size(175, 22);
            this.mnuColorDarkViolet.Text = "Dark Violet";
            this.mnuColorDarkViolet.Click += mnuColor_Click;
            // 
            // mnuColorOrchid
            // 
            this.mnuColorOrchid.Name = "mnuColorOrchid";
            this.mnuColorOrchid.Size = new System.Drawing.Size(175, 22);
            this.mnuColorOrchid.Text = "Orchid";
            this.mnuColorOrchid.Click += mnuColor_Click;
            // 
            // mnuColorViolet
            // 
            this.mnuColorViolet.Name = "mnuColorViolet";
            this.mnuColorViolet.Size = new System.Drawing.Size(175, 22);
            this.mnuColorViolet.Text = "&Violet";
            this.mnuColorViolet.Click += mnuColor_Click;
            // 
            // mnuColorMagenta
            // 
            this.mnuColorMagenta.Name = "mnuColorMagenta";
            this.mnuColorMagenta.Size = new System.Drawing.Size(175, 22);
            this.mnuColorMagenta.Text = "&Magenta";
            this.mnuColorMagenta.Click += mnuColor_Click;
            // 
            // mnuColorMediumVioletRed
            // 
            this.mnuColorMediumVioletRed.Name = "mnuColorMediumVioletRed";
            this.mnuColorMediumVioletRed.Size = new System.Drawing.Size(175, 22);
            this.mnuColorMediumVioletRed.Text = "Medium Violet Red";
            this.mnuColorMediumVioletRed.Click += mnuColor_Click;
            // 
            // mnuColorGray50
            // 
            this.mnuColorGray50.Name = "mnuColorGray50";
            this.mnuColorGray50.Size = new System.Drawing.Size(175, 22);
            this.mnuColorGray50.Text = "Gray &50";
            this.mnuColorGray50.Click += mnuColor_Click;
            // 
            // mnuColorGray30
            // 
            this.mnuColorGray30.Name = "mnuColorGray30";
            this.mnuColorGray30.Size = new System.Drawing.Size(175, 22);
            this.mnuColorGray30.Text = "Gray &30";
            this.mnuColorGray30.Click += mnuColor_Click;
            // 
            // mnuColorGray80
            // 
            this.mnuColorGray80.Name = "mnuColorGray80";
            this.mnuColorGray80.Size = new System.Drawing.Size(175, 22);
            this.mnuColorGray80.Text = "Gray &80";
            this.mnuColorGray80.Click += mnuColor_Click;
            // 
            // mnuDisplayCrossSection
            // 
            this.mnuDisplayCrossSection.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuDisplayMeasureDepth,
            this.mnuDisplayVerticalSection});
            this.mnuDisplayCrossSection.Name = "mnuDisplayCrossSection";
            this.mnuDisplayCrossSection.Size = new System.Drawing.Size(221, 22);
            this.mnuDisplayCrossSection.Text = "Open Cross Section";
            // 
            // mnuDisplayMeasureDepth
            // 
            this.mnuDisplayMeasureDepth.Name = "mnuDisplayMeasureDepth";
            this.mnuDisplayMeasureDepth.Size = new System.Drawing.Size(182, 22);
            this.mnuDisplayMeasureDepth.Text = "View Measure Depth";
            this.mnuDisplayMeasureDepth.Click += mnuDisplayMeasureDepth_Click;
            // 
            // mnuDisplayVerticalSection
            // 
            this.mnuDisplayVerticalSection.Name = "mnuDisplayVerticalSection";
            this.mnuDisplayVerticalSection.Size = new System.Drawing.Size(182, 22);
            this.mnuDisplayVerticalSection.Text = "View Vertical Section";
            this.mnuDisplayVerticalSection.Click += mnuDisplayVerticalSection_Click;
            // 
            // mnuSep2
            // 
            this.mnuSep2.Name = "mnuSep2";
            this.mnuSep2.Size = new System.Drawing.Size(218, 6);
            // 
            // resetDipStartingHereToolStripMenuItem
            // 
            this.resetDipStartingHereToolStripMenuItem.Name = "resetDipStartingHereToolStripMenuItem";
            this.resetDipStartingHereToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.resetDipStartingHereToolStripMenuItem.Text = "Reset Dip Starting Here";
            this.resetDipStartingHereToolStripMenuItem.Click += resetDipStartingHereToolStripMenuItem_Click;
            // 
            // imgData
            // 
            this.imgData.ImageStream = ((ImageListStreamer)(resources.GetObject("imgData.ImageStream")));
            this.imgData.TransparentColor = Color.FromArgb(192, 192, 192);
            this.imgData.Images.SetKeyName(0, "SavedFault.JPG");
            this.imgData.Images.SetKeyName(1, "SavedDip.JPG");
            this.imgData.Images.SetKeyName(2, "3ApplyAll.bmp");
            this.imgData.Images.SetKeyName(3, "3Apply.bmp");
            this.imgData.Images.SetKeyName(4, "3Reset_Form.bmp");
            this.imgData.Images.SetKeyName(5, "GridNo.bmp");
            this.imgData.Images.SetKeyName(6, "FileNew.bmp");
            this.imgData.Images.SetKeyName(7, "FileOpen.bmp");
            this.imgData.Images.SetKeyName(8, "FileSave.bmp");
            this.imgData.Images.SetKeyName(9, "FilePrint.bmp");
            this.imgData.Images.SetKeyName(10, "FPrintOptPreview.bmp");
            this.imgData.Images.SetKeyName(11, "FPrintOptPrint.bmp");
            this.imgData.Images.SetKeyName(12, "Cut.bmp");
            this.imgData.Images.SetKeyName(13, "Copy.bmp");
            this.imgData.Images.SetKeyName(14, "Paste.bmp");
            this.imgData.Images.SetKeyName(15, "FindFind.bmp");
            this.imgData.Images.SetKeyName(16, "HelpIndex.bmp");
            this.imgData.Images.SetKeyName(17, "HelpTopics.bmp");
            this.imgData.Images.SetKeyName(18, "HelpGlossary.bmp");
            this.imgData.Images.SetKeyName(19, "Undo.bmp");
            this.imgData.Images.SetKeyName(20, "Redo.bmp");
            this.imgData.Images.SetKeyName(21, "Image.bmp");
            this.imgData.Images.SetKeyName(22, "Interpreter.bmp");
            this.imgData.Images.SetKeyName(23, "dgmRead.ico");
            this.imgData.Images.SetKeyName(24, "DatumSetup.bmp");
            this.imgData.Images.SetKeyName(25, "EditFault.bmp");
            this.imgData.Images.SetKeyName(26, "DipTableTraversal.JPG");
            this.imgData.Images.SetKeyName(27, "SegmentColor.bmp");
            this.imgData.Images.SetKeyName(28, "SegmentColor");
            this.imgData.Images.SetKeyName(29, "FChartLith1.bmp");
            this.imgData.Images.SetKeyName(30, "FChartLith2.JPG");
            this.imgData.Images.SetKeyName(31, "FChartLith3.JPG");
            this.imgData.Images.SetKeyName(32, "FChartTvdWell.bmp");
            this.imgData.Images.SetKeyName(33, "FChartTvdTHL.JPG");
            this.imgData.Images.SetKeyName(34, "FChartCustomMenu.JPG");
            this.imgData.Images.SetKeyName(35, "FaultReportOslant_4.JPG");
            this.imgData.Images.SetKeyName(36, "FormationReport_4.JPG");
            this.imgData.Images.SetKeyName(37, "PointReport_4.JPG");
            this.imgData.Images.SetKeyName(38, "ApplyHorizontal.jpg");
            // 
            // lvwData
            // 
            this.lvwData.Activation = ItemActivation.OneClick;
            this.lvwData.AllowColumnReorder = true;
            this.lvwData.BackColor = System.Drawing.SystemColors.Window;
            this.lvwData.CausesValidation = false;
            this.lvwData.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lvwData.Dock = DockStyle.Fill;
            this.lvwData.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lvwData.ForeColor = SystemColors.WindowText;
            this.lvwData.FullRowSelect = true;
            this.lvwData.GridLines = true;
            this.lvwData.HideSelection = false;
            this.lvwData.HotTracking = true;
            this.lvwData.HoverSelection = true;
            this.lvwData.LabelWrap = false;
            this.lvwData.Location = new System.Drawing.Point(0, 0);
            this.lvwData.MultiSelect = false;
            this.lvwData.Name = "lvwData";
            this.lvwData.Size = new System.Drawing.Size(316, 209);
            this.lvwData.TabIndex = 0;
            this.lvwData.UseCompatibleStateImageBehavior = false;
            this.lvwData.View = View.Details;
            this.lvwData.MouseUp += lvwData_MouseUp;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "MD";
            this.columnHeader1.Width = 55;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "TSP";
            this.columnHeader2.Width = 55;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Up";
            this.columnHeader3.Width = 55;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Down";
            this.columnHeader4.Width = 55;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Gamma";
            this.columnHeader5.Width = 55;
            // 
            // Ctx_mnuPoint
            // 
            this.Ctx_mnuPoint.BackColor = System.Drawing.Color.Transparent;
            this.Ctx_mnuPoint.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.Ctx_mnuPoint.Name = "Ctx_mnuPoint";
            this.Ctx_mnuPoint.Size = new System.Drawing.Size(61, 4);
            // 
            // frmReportData
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.BackgroundColor = Color.Gray;
            this.ClientSize = new System.Drawing.Size(316, 209);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.lvwData);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReportData";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.Text = "Point Data";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;
            this.FormClosing += frmReportData_Closing;
            this.Load += frmReportData_Load;
            this.VisibleChanged += frmReportData_VisibleChanged;
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Brings the open form named frmMain to the front.
        /// </summary>
        private void frmReportData_FormClosing(object sender, FormClosingEventArgs e)
        {
            Application.OpenForms["frmMain"].BringToFront();
        }

        /// <summary>
        /// Puts the designer's placeholder entry into slot 0 of the one-element fault-list array.
        /// </summary>
        private void InitializemnuFaultList()
        {
            this.mnuFaultList[0] = this._mnuFaultList_0;
        }

        /// <summary>
        /// Puts the designer's placeholder entry into slot 0 of the one-element delete-list array.
        /// </summary>
        private void InitializemnuFaultDeleteList()
        {
            this.mnuFaultDeleteList[0] = this._mnuFaultDeleteList_0;
        }

        #region "    Menu Construction     "

        public System.Windows.Forms.ToolTip ToolTip1;
        private System.ComponentModel.IContainer components;
        
        public ToolStripMenuItem mnuSelect;
        public ToolStripSeparator mnuSep1;
        public ToolStripMenuItem mnuDipStartMD;
        public ToolStripMenuItem mnuDipEndMD;
        public ToolStripMenuItem mnuFormationDip;
        public ToolStripMenuItem mnuAddFault;
        public ToolStripMenuItem mnuFaultCaption;
        /// <summary>
        /// One-element array; its only slot is filled by InitializemnuFaultList.
        /// </summary>
        public ToolStripMenuItem[] mnuFaultList = new ToolStripMenuItem[1];
        private ToolStripMenuItem _mnuFaultList_0;
        public ToolStripSeparator mnuFaultsSep;
        public ToolStripMenuItem mnuFaultEdit;
        public ToolStripMenuItem mnuFaultDeleteHidden;
        /// <summary>
        /// One-element array; its only slot is filled by InitializemnuFaultDeleteList.
        /// </summary>
        public ToolStripMenuItem[] mnuFaultDeleteList = new ToolStripMenuItem[1];
        private ToolStripMenuItem _mnuFaultDeleteList_0;
        public ToolStripSeparator mnuFaultDeleteSep;
        public ToolStripMenuItem mnuFaultDelete;
        public ToolStripMenuItem mnuFormation;
        public ToolStripSeparator mnuSep2;

        public ToolStripMenuItem mnuSegColorBlack;
        public ToolStripMenuItem mnuSegColorBrown;
        public ToolStripMenuItem mnuSegColorRed;
        public ToolStripMenuItem mnuSegColorOrangeRed;
        public ToolStripMenuItem mnuSegColorTomato;
        public ToolStripMenuItem mnuSegColorSalmon;
        public ToolStripMenuItem mnuSegColorOrange;
        public ToolStripMenuItem mnuSegColorPeru;
        public ToolStripMenuItem mnuSegColorCoral;
        public ToolStripMenuItem mnuSegColorChocolate;
        public ToolStripMenuItem mnuSegColorSaddleBrown;
        public ToolStripMenuItem mnuSegColorDarkGoldenrod;
        public ToolStripMenuItem mnuSegColorGoldenrod;
        public ToolStripMenuItem mnuSegColorYellow;
        public ToolStripMenuItem mnuSegColorLightGoldenrod;
        public ToolStripMenuItem mnuSegColorTan;
        public ToolStripMenuItem mnuSegColorOliveDrab;
        public ToolStripMenuItem mnuSegColorDarkOliveGreen;
        public ToolStripMenuItem mnuSegColorDarkGreen;
        public ToolStripMenuItem mnuSegColorGreen;
        public ToolStripMenuItem mnuSegColorLawnGreen;
        public ToolStripMenuItem mnuSegColorFusha;
        public ToolStripMenuItem mnuSegColorMidnightBlue;
        public ToolStripMenuItem mnuSegColorBlue;
        public ToolStripMenuItem mnuSegColorSteelBlue;
        public ToolStripMenuItem mnuSegColorSkyBlue;
        public ToolStripMenuItem mnuSegColorCyan;
        public ToolStripMenuItem mnuSegColorDarkSlateBlue;
        public ToolStripMenuItem mnuSegColorMediumSlateBlue;
        public ToolStripMenuItem mnuSegColorMediumPurple;
        public ToolStripMenuItem mnuSegColorLightSlateGray;
        public ToolStripMenuItem mnuSegColorDarkViolet;
        public ToolStripMenuItem mnuSegColorOrchid;
        public ToolStripMenuItem mnuSegColorViolet;
        public ToolStripMenuItem mnuSegColorMagenta;
        public ToolStripMenuItem mnuSegColorMediumVioletRed;
        public ToolStripMenuItem mnuSegColorGray50;
        public ToolStripMenuItem mnuSegColorGray30;
        public ToolStripMenuItem mnuSegColorGray80;
        /// <summary>
        /// Kept in the segment-color submenu, but hidden on each right-click.
        /// </summary>
        public ToolStripMenuItem mnuSegColorTransparent;
        public ToolStripMenuItem mnuSegmentColor;

        public ToolStripMenuItem mnuSegColorRemoveAll;
        public ToolStripMenuItem mnuSegColorRemove;
        public ToolStripMenuItem mnuColorBlack;
        public ToolStripMenuItem mnuColorBrown;
        public ToolStripMenuItem mnuColorRed;
        public ToolStripMenuItem mnuColorOrangeRed;
        public ToolStripMenuItem mnuColorTomato;
        public ToolStripMenuItem mnuColorSalmon;
        public ToolStripMenuItem mnuColorOrange;
        public ToolStripMenuItem mnuColorPeru;
        public ToolStripMenuItem mnuColorCoral;
        public ToolStripMenuItem mnuColorChocolate;
        public ToolStripMenuItem mnuColorSaddleBrown;
        public ToolStripMenuItem mnuColorDarkGoldenrod;
        public ToolStripMenuItem mnuColorGoldenrod;
        public ToolStripMenuItem mnuColorYellow;
        public ToolStripMenuItem mnuColorLightGoldenrod;
        public ToolStripMenuItem mnuColorTan;
        public ToolStripMenuItem mnuColorOliveDrab;
        public ToolStripMenuItem mnuColorDarkOliveGreen;
        public ToolStripMenuItem mnuColorDarkGreen;
        public ToolStripMenuItem mnuColorGreen;
        public ToolStripMenuItem mnuColorLawnGreen;
        public ToolStripMenuItem mnuColorFusha;
        public ToolStripMenuItem mnuColorMidnightBlue;
        public ToolStripMenuItem mnuColorBlue;
        public ToolStripMenuItem mnuColorSteelBlue;
        public ToolStripMenuItem mnuColorSkyBlue;
        public ToolStripMenuItem mnuColorCyan;
        public ToolStripMenuItem mnuColorDarkSlateBlue;
        public ToolStripMenuItem mnuColorMediumSlateBlue;
        public ToolStripMenuItem mnuColorMediumPurple;
        public ToolStripMenuItem mnuColorLightSlateGray;
        public ToolStripMenuItem mnuColorDarkViolet;
        public ToolStripMenuItem mnuColorOrchid;
        public ToolStripMenuItem mnuColorViolet;
        public ToolStripMenuItem mnuColorMagenta;
        public ToolStripMenuItem mnuColorMediumVioletRed;
        public ToolStripMenuItem mnuColorGray50;
        public ToolStripMenuItem mnuColorGray30;
        public ToolStripMenuItem mnuColorGray80;

        public MenuStrip MainMenu1;
        public ToolStripMenuItem mnuColor;

        /// <summary>
        /// Parent of every point-menu item until load moves them into Ctx_mnuPoint.
        /// </summary>
        public ToolStripMenuItem mnuPoint;
        public ImageList imgData;
        public ListView lvwData;
        /// <summary>
        /// Context menu that receives the point-menu items on load and is shown on right-click over
        /// the list.
        /// </summary>
        public ContextMenuStrip Ctx_mnuPoint;
        private ToolStripMenuItem mnuDisplayCrossSection;
        private ToolStripMenuItem mnuDisplayMeasureDepth;
        private ToolStripMenuItem mnuDisplayVerticalSection;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        public ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem resetDipStartingHereToolStripMenuItem;


        #endregion

    }
}
