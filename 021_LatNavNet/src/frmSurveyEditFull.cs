/*
 * Shows the survey stations of the lateral named by PublicDef.gLateralNumber in a detail list, and
 * lets the user insert, edit and delete them. GetContent reads the stations sorted by measured
 * depth, PrepareMirrorData copies them into _data as object rows, and AddLines fills one list row
 * per station, so list index, _data index and station number stay equal. Inserts and edits open a
 * frmTextBoxSurvey dialog, whose CompletedEdit event comes back into frmTB_CompletedEdit; deletes
 * go straight through DeleteRow. Each change is written through SurveyEdit, then
 * ProcessAfterChange runs, the main form's status bar and charts are updated, and RefreshGrid
 * reads everything again. _listIdx is the selection shared by all handlers, and the context menu
 * borrows its items from the hidden main menu only while it is open.
 */
namespace LatNavNet
{
    using log4net;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using DRANEREL.Infrastructure.Entity;
    using DRANEREL.DataAccess.Well;
    using DRANEREL.Infrastructure.Double;
    using DRANEREL.Well.Entity;

    internal partial class frmSurveyEditFull : FormBase
    {
        private readonly IEntityRepository<SurveyDatum> _surveyDataRepository = new SurveyDataRepository();
        private readonly DoubleUtility _doubleUtility = new DoubleUtility();

        /// <summary>
        /// Stations of the current lateral in ascending MeasureDepth order, as set by GetContent;
        /// PrepareMirrorData and GetPreviousMDInsert rely on that order.
        /// </summary>
        private IList<SurveyDatum> _surveyData;

        /// <summary>
        /// One object[] row per station, laid out as in SurveyDatumToArray, followed by one extra
        /// slot holding false. Stations start at index 0, and the extra slot is never shown in the
        /// list.
        /// </summary>
        private object[] _data;

        /// <summary>
        /// Index of the list row last reported by ItemSelectionChanged. Guards treat 0 as "nothing
        /// usable": the first station cannot be edited by double-click or Enter, or deleted.
        /// </summary>
        private int _listIdx = 0;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmSurveyEditFull));
        private frmTextBoxSurvey _frmTb;

        /// <summary>
        /// Keeps exactly one CompletedEdit subscription: the old dialog is unhooked before the new
        /// one is hooked, and assigning the same instance again does nothing, so one save never
        /// runs the handler twice.
        /// </summary>
        private frmTextBoxSurvey FrmTb
        {
            get { return this._frmTb; }
            set
            {
                if (this._frmTb == value)
                    return;
                if (this._frmTb != null)
                    this.FrmTb.CompletedEdit -= new frmTextBoxSurvey.CompletedEditHandler(this.frmTB_CompletedEdit);
                this._frmTb = value;
                if (this._frmTb == null)
                    return;
                this.FrmTb.CompletedEdit += new frmTextBoxSurvey.CompletedEditHandler(this.frmTB_CompletedEdit);
            }
        }

        /// <summary>
        /// _isFormLoaded is true while a dialog opened by this form is still open, and tells
        /// frmTB_CompletedEdit to close it; _isAdd chooses between the insert and edit paths there.
        /// </summary>
        private bool _isFormLoaded = false;
        private bool _isAdd;

        protected override Point? DefaultLocation => this.GetLocationCenter();

        public frmSurveyEditFull()
        {
            InitializeComponent();
        }

        private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            Close();


        }

        /// <summary>
        /// Rebuilds the whole list from the repository after a change. _listIdx is reset to 0, so
        /// the user must select a row again before the guarded actions work.
        /// </summary>
        private void RefreshGrid()
        {
            // The list stays hidden while it is cleared and refilled, so it is not redrawn for
            // every row added.
            this.lvwSurvey.Visible = false;
            lvwSurvey.Items.Clear();
            GetContent();

            PrepareMirrorData();
            AddLines();
            _listIdx = 0;
            this.lvwSurvey.Visible = true;


        }

        /// <summary>
        /// Same read, mirror and fill sequence as RefreshGrid, preceded by the one-time column
        /// setup in SetLv, which must run before AddLines adds subitems.
        /// </summary>
        private void frmSurveyEditFull_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            Text = "Edit Survey data";
            // Handles pending window messages, such as painting the new caption, before the
            // blocking repository read.
            Application.DoEvents();

            SetLv();
            GetContent();

            PrepareMirrorData();
            AddLines();

        }

        /// <summary>
        /// Empties the list and the row references in _data on close. Any exception is logged and
        /// the close goes on; the Cancel value is written back unchanged.
        /// </summary>
        private void frmSurveyEditFull_Closing(System.Object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
        {

            int Cancel = eventArgs.Cancel ? -1 : 0;

            try
            {
                lvwSurvey.Items.Clear();
                if (_data != null) Array.Clear(_data, 0, _data.Length);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            
            eventArgs.Cancel = Cancel != 0;

        }



        /// <summary>
        /// Switches the list to a read-only details grid. LabelEdit is turned off here even though
        /// the designer enabled it, so row text cannot be typed over.
        /// </summary>
        private void SetLv()
        {

            lvwSurvey.Font = new Font("Arial", 8.25f);
            lvwSurvey.View = View.Details;
            lvwSurvey.FullRowSelect = true;
            lvwSurvey.GridLines = true;
            lvwSurvey.LabelWrap = false;
            lvwSurvey.LabelEdit = false;
            lvwSurvey.AllowColumnReorder = false;
            lvwSurvey.HotTracking = false;
            lvwSurvey.HoverSelection = false;
            lvwSurvey.SmallImageList = imlSurvey;
            lvwSurvey.LargeImageList = imlSurvey;

            // Ten columns in the same order as indices 0 to 9 of a _data row; index 10, the row
            // ID, has no column.
            lvwSurvey.Columns.Add("SN", "Station", 875);
            lvwSurvey.Columns.Add("MD", "MD", 875);
            lvwSurvey.Columns.Add("INC", "Inc", 875);
            lvwSurvey.Columns.Add("AZI", "Azi", 875);
            lvwSurvey.Columns.Add("VS", "VS", 875);
            lvwSurvey.Columns.Add("TVD", "TVD", 875);
            lvwSurvey.Columns.Add("NS", "N/S", 875);
            lvwSurvey.Columns.Add("EW", "E/W", 875);
            lvwSurvey.Columns.Add("DLS", "DLS", 875);
            lvwSurvey.Columns.Add("BUR", "BUR", 875);

            //Set width for the first column, narrower.
            lvwSurvey.Columns[0].Width = 45;

            //Set width for all the rest of columns
            for (int x = 1; x < 10; x++)
            {
                lvwSurvey.Columns[x].Width = 62;
            }


        }

        /// <summary>
        /// Adds one list row for each station in _data. Column 0 holds the station number with no
        /// decimals, columns 1 to 9 hold two decimals, and a DBNull value shows as an empty cell.
        /// </summary>
        private void AddLines()
        {

            // The upper bound is the extra false slot, so stopping one below it covers stations
            // only. With no stations, the upper bound is 0 and the loop never runs.
            for (int x = 0; x <= _data.GetUpperBound(0) - 1; x++)
            {

                ArrayList Garry = new ArrayList(_data);

                ListViewItem tempListItem;

                // The station number becomes the row text, which is subitem 0, so every new row
                // starts with exactly one subitem.
                tempListItem = lvwSurvey.Items.Add(string.Format("{0:0}", ((object[])Garry[x])[0]));

                // For a newly added row, Count is 1, so the Insert branch runs; the same holds for
                // each later column, since each step adds exactly one subitem.
                if (tempListItem.SubItems.Count > 1)
                {
                    tempListItem.SubItems[1].Text = Convert.IsDBNull(((object[])Garry[x])[1]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[1]);
                }
                else
                {
                    tempListItem.SubItems.Insert(1, Convert.IsDBNull(((object[])Garry[x])[1]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[1])));
                }


                if (tempListItem.SubItems.Count > 2)
                {
                    tempListItem.SubItems[2].Text = Convert.IsDBNull(((object[])Garry[x])[2]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[2]);
                }
                else
                {
                    tempListItem.SubItems.Insert(2, Convert.IsDBNull(((object[])Garry[x])[2]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[2])));
                }


                if (tempListItem.SubItems.Count > 3)
                {
                    tempListItem.SubItems[3].Text = Convert.IsDBNull(((object[])Garry[x])[3]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[3]);
                }
                else
                {
                    tempListItem.SubItems.Insert(3, Convert.IsDBNull(((object[])Garry[x])[3]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[3])));
                }


                if (tempListItem.SubItems.Count > 4)
                {
                    tempListItem.SubItems[4].Text = Convert.IsDBNull(((object[])Garry[x])[4]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[4]);
                }
                else
                {
                    tempListItem.SubItems.Insert(4, Convert.IsDBNull(((object[])Garry[x])[4]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[4])));
                }


                if (tempListItem.SubItems.Count > 5)
                {
                    tempListItem.SubItems[5].Text = Convert.IsDBNull(((object[])Garry[x])[5]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[5]);
                }
                else
                {
                    tempListItem.SubItems.Insert(5, Convert.IsDBNull(((object[])Garry[x])[5]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[5])));
                }


                if (tempListItem.SubItems.Count > 6)
                {
                    tempListItem.SubItems[6].Text = Convert.IsDBNull(((object[])Garry[x])[6]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[6]);
                }
                else
                {
                    tempListItem.SubItems.Insert(6, Convert.IsDBNull(((object[])Garry[x])[6]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[6])));
                }


                if (tempListItem.SubItems.Count > 7)
                {
                    tempListItem.SubItems[7].Text = Convert.IsDBNull(((object[])Garry[x])[7]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[7]);
                }
                else
                {
                    tempListItem.SubItems.Insert(7, Convert.IsDBNull(((object[])Garry[x])[7]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[7])));
                }


                if (tempListItem.SubItems.Count > 8)
                {
                    tempListItem.SubItems[8].Text = Convert.IsDBNull(((object[])Garry[x])[8]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[8]);
                }
                else
                {
                    tempListItem.SubItems.Insert(8, Convert.IsDBNull(((object[])Garry[x])[8]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[8])));
                }


                if (tempListItem.SubItems.Count > 9)
                {
                    tempListItem.SubItems[9].Text = Convert.IsDBNull(((object[])Garry[x])[9]) ? "" : string.Format("{0:0.00}", ((object[])Garry[x])[9]);
                }
                else
                {
                    tempListItem.SubItems.Insert(9, Convert.IsDBNull(((object[])Garry[x])[9]) ? new ListViewItem.ListViewSubItem(null, "") : new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", ((object[])Garry[x])[9])));
                }

            }




        }

        private void GetContent()
        {
            // A save still running after a change would leave its rows out of this read.
            modMain.MemoryManager.WaitForPersist();
            try
            {
                // Sorting by MD makes the row order follow depth, and GetPreviousMDInsert depends
                // on that.
                _surveyData = _surveyDataRepository.FindAllByPredicate(sd => sd.LateralID == PublicDef.gLateralNumber, null).OrderBy(sd => { return sd.MeasureDepth; }).ToList();
            }
            catch (Exception ex)
            {
                // On failure, _surveyData keeps its previous contents, so the grid is rebuilt from
                // the last successful read, or is empty when no read has succeeded yet.
                Logger.Error($"Could not access Survey information for lateral {PublicDef.gLateralNumber}", ex);
                if (_surveyData == null) _surveyData = new List<SurveyDatum>();
                return;
            }

        }


        /// <summary>
        /// Turns _surveyData into the _data mirror. Each station becomes an object[] whose first
        /// value is its position in the sorted list, used as its station number. With no stations,
        /// _data is a single false slot.
        /// </summary>
        private void PrepareMirrorData()
        {

            var stationRows = new object[_surveyData.Count];

            for (int i = 0; i < _surveyData.Count; i++)
            {
                stationRows[i] = SurveyDatumToArray(i, _surveyData[i]);
            }

            long lastStationIndex;

            lastStationIndex = (stationRows.GetUpperBound(0));
            // One slot beyond the stations holds the end marker. For 3 stations, lastStationIndex is 2 and _data
            // has length 4.
            _data = new object[stationRows.GetUpperBound(0) + 1 + 1];

            //Copy existing/new array
            for (int x2 = 0; x2 <= stationRows.GetUpperBound(0); x2++)
            {
                
                _data[x2] = stationRows[x2];
            }

            // Each pass writes false into the same last slot, the one after the final station.
            for (int x2 = 0; x2 <= _data.GetUpperBound(0); x2++)
            {
                _data[(int) (lastStationIndex + 1)] = false;
            }

            // Only the temporary array is cleared; _data holds the same row arrays, so its rows
            // stay intact.
            Array.Clear(stationRows, 0, stationRows.Length);

        }


        /// <summary>
        /// Runs when the dialog reports a saved row. It writes the insert or edit through
        /// SurveyEdit, runs ProcessAfterChange from the MD just before the change, and rebuilds the
        /// grid. In an edit, the row at _listIdx must still be the one edited.
        /// </summary>
        private void frmTB_CompletedEdit( double md, double sngAzi, double sngInc, double? tvd = null, double? ns = null, double? ew = null)
        {
            if (_listIdx < 0)
            {
                return;
            }

            try
            {
                // A new row whose MD equals an existing one, as judged by _doubleUtility.AreEqual,
                // is refused. Returning before the dialog is closed leaves it open for another
                // try; an exception in this check is logged and the save goes on.
                if (_isAdd && _surveyData.Any(sd => _doubleUtility.AreEqual(sd.MeasureDepth, md)))
                {
                    MessageBox.Show($"The MD of the new row ({md}) is equal to another row in the Survey data.\nPlease try again.", "LatNavNet",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


            // Closing only once: the flag is cleared before Close, so a second completion does not
            // close the dialog again.
            if (_isFormLoaded)
            {
                _isFormLoaded = false;
                FrmTb.Close();
            }

            double dPrevMD;

            if (_isAdd)
            {
                _isAdd = false;
                // Taken from _data before AddSurvey, so it is the MD of the row that will sit just
                // above the new one. For MDs 100, 200, 300 and a new MD of 250, it is 200.
                dPrevMD = GetPreviousMDInsert(md);
                
                SurveyEdit.AddSurvey( PublicDef.gLateralNumber, md, sngInc, sngAzi);
                
            }
            else
            {

                // Index 10 of the row is the SurveyDataID placed there by SurveyDatumToArray, and
                // it names the row to update.
                var guid = (System.Guid) ((object[]) _data[_listIdx])[10];
                

                // The MD of the row above the edited one, or the row's own MD when it is the
                // first.
                dPrevMD = _listIdx > 0 ? Convert.ToDouble(((object[])_data[_listIdx - 1])[1]) : Convert.ToDouble(((object[])_data[0])[1]);

                SurveyEdit.EditSurvey( PublicDef.gLateralNumber, guid, md, sngInc, sngAzi, tvd, ns, ew);
            }

            Application.DoEvents();


            // dPrevMD is passed by ref, so ProcessAfterChange may change it; the status text and
            // chart update depend on its result.
            if (SurveyEdit.ProcessAfterChange(this, ref PublicDef.gLateralNumber, ref dPrevMD))
            {

                modMain.FrmMainForm.SetSbText("Database updated to reflect new survey data...");
                modMain.FrmMainForm.CallUpdateCharts(false);

            }
            else
            {

                modMain.FrmMainForm.SetSbText("Could not update Database to reflect new survey data...");
                Logger.Error("Could not complete ProcessAfterChange");

            }

            Application.DoEvents();

            // Re-reads the repository, so the list shows the stored data after the change,
            // including values changed by ProcessAfterChange.
            RefreshGrid();

            Cursor = Cursors.Default;
        }



        /// <summary>
        /// Double-clicking the first row does nothing, because of the _listIdx guard.
        /// </summary>
        private void lvwSurvey_DoubleClick(object sender, System.EventArgs e)
        {

            if (_listIdx > 0)
            {
                mnuEdit_Click(mnuEdit, new EventArgs());
            }
        }

        private void lvwSurvey_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {

            // This event fires both when an item is selected and when it is deselected, so
            // _listIdx holds the last item whose state changed, which may no longer be selected.
            _listIdx = e.ItemIndex;


        }


        private void lvwSurvey_KeyUp(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyAscii = (int)eventArgs.KeyCode;

            // Enter and Delete both do nothing for the first row.
            if (_listIdx <= 0)
            {
                return;
            }

            switch (KeyAscii)
            {
                case ((int)System.Windows.Forms.Keys.Enter):

                    mnuEdit_Click(mnuEdit, new System.EventArgs());
                    
                    break;

                case ((int)System.Windows.Forms.Keys.Delete):

                    string PMesgStr = Convert.ToString(((object[])_data[_listIdx])[0]) + " " + Convert.ToString(((object[])_data[_listIdx])[0]) + "?";
                    if (MessageBox.Show("Delete Station " + PMesgStr, "LatNavNet", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        DeleteRow(_listIdx);
                    }
                    break;
            }


        }


        private void lvwSurvey_MouseUp(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {

            if (eventArgs.Button == MouseButtons.Right)
            {
                // The cursor position is changed from screen coordinates to this form's client
                // coordinates, because the menu is shown relative to the form.
                Ctx_mnuSurvey.Show(this, PointToClient(Cursor.Position).X, (PointToClient(Cursor.Position)).Y);

            }

        }

        /// <summary>
        /// Deletes the selected station, or with bRange set, asks SurveyEdit to delete a range from
        /// that station's MD. On success it runs ProcessAfterChange from the MD above it and
        /// rebuilds the grid. The MD is read from _data[_listIdx], which every caller here passes
        /// as lVal.
        /// </summary>
        private void DeleteRow(int lVal, bool bRange = false)
        {
            try
            {

                if (lVal <= 0)
                {
                    return;
                }


                // Row 0 is stopped by the check above and row 1 here, so the first two stations
                // can never be deleted from this form.
                if (lVal == 1)
                {
                    MessageBox.Show("The tie-in or initial survey reading cannot be deleted!\nIf these values are incorrect, you should restart the lateral interpretation.", "Lat Nav Net", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                double dPrevMD;

                // For MDs 100, 200, 300 and the row at 300 deleted, this gives 200.
                dPrevMD = GetPreviousMD(Convert.ToDouble(((object[])_data[_listIdx])[1]));

                if (bRange)
                {
                    if (SurveyEdit.DeleteSurveyRange(PublicDef.gLateralNumber, Convert.ToDouble(((object[])_data[_listIdx])[1])))
                    {

                        modMain.FrmMainForm.SetSbText("Survey row deleted...");

                        if (SurveyEdit.ProcessAfterChange(this, ref PublicDef.gLateralNumber, ref dPrevMD))
                        {

                            modMain.FrmMainForm.SetSbText("Database updated to reflect new survey data...");
                            modMain.FrmMainForm.CallUpdateCharts(false);

                        }
                        else
                        {

                            modMain.FrmMainForm.SetSbText("Could not update Database to reflect new survey data...");
                            Logger.Error("Could not complete ProcessAfterChange");

                        }

                    }
                    else
                    {
                        modMain.FrmMainForm.SetSbText("Could not Delete Survey row...");
                    }
                }
                else
                {
                    //DELETE A SINGLE ROW
                    if (SurveyEdit.DeleteSurvey(PublicDef.gLateralNumber, Convert.ToDouble(((object[])_data[_listIdx])[1])))
                    {

                        modMain.FrmMainForm.SetSbText("Survey row deleted...");

                        if (SurveyEdit.ProcessAfterChange(this, ref PublicDef.gLateralNumber, ref dPrevMD))
                        {

                            modMain.FrmMainForm.SetSbText("Database updated to reflect new survey data...");
                            modMain.FrmMainForm.CallUpdateCharts(false);

                        }
                        else
                        {

                            modMain.FrmMainForm.SetSbText("Could not update Database to reflect new survey data...");
                            Logger.Error("Could not complete ProcessAfterChange");

                        }

                    }
                    else
                    {
                        modMain.FrmMainForm.SetSbText("Could not Delete Survey row...");
                    }
                }

                Application.DoEvents();

                RefreshGrid();

                // The cursor is put back to the default on success, on an exception, and again in
                // finally.
                Cursor = Cursors.Default;
            }
            catch (Exception exc)
            {
                Cursor = Cursors.Default;
                Logger.Error(exc);
                Logger.Debug(exc.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
                
        }

        private void mnuDelete_Click(System.Object eventSender, EventArgs eventArgs)
        {
            if (_listIdx > 0)
            {
                DeleteRow(_listIdx);
            }
        }

        /// <summary>
        /// Opens the edit dialog for the row at _listIdx, finding its SurveyDatum by MD. It has no
        /// index guard of its own: the double-click and Enter paths require _listIdx &gt; 0, but
        /// the context menu calls it for any row, including row 0.
        /// </summary>
        private void mnuEdit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            double MD = Convert.ToDouble(((object[])_data[_listIdx])[1]);

            // The datum is matched by MD through _doubleUtility.AreEqual, not by the ID stored at
            // index 10; if no station matches, nothing opens.
            var data = _surveyData.FirstOrDefault(sd1 => _doubleUtility.AreEqual(sd1.MeasureDepth, MD));

            if (data == null) return;

            // True when this datum has the smallest MD of the lateral, which for the sorted list
            // is row 0; the dialog receives it as its last argument.
            var isfirst = _doubleUtility.AreEqual(_surveyData.Min(sd1 => sd1.MeasureDepth), data.MeasureDepth);
            

            FrmTb = new frmTextBoxSurvey( data.MeasureDepth, data.Azimuth, data.Inclination, data.TrueVerticalDepth, data.NorthSouth, data.EastWest, isfirst);
            
            // Set before showing the dialog, so that frmTB_CompletedEdit closes it and takes the
            // edit path.
            _isFormLoaded = true;
            _isAdd = false;
            modMain.FrmMainForm.ShowForm(FrmTb, true);


            RefreshGrid();

            
        }





        /// <summary>
        /// Opens an empty dialog for a new station. The new row's place in the list comes only from
        /// the MD entered, once RefreshGrid sorts by depth again.
        /// </summary>
        private void mnuInsert_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FrmTb = new frmTextBoxSurvey();
            _isFormLoaded = true;
            _isAdd = true;
            FrmTb.MyCaption = "New Survey Entry ";
            FrmTb.MyToolTip = "The MD you enter determines the relative position  of the new row.";
            modMain.FrmMainForm.ShowForm(FrmTb, true);

            RefreshGrid();

        }

        /// <summary>
        /// Finds the first row whose MD equals dMD by _doubleUtility.Equals and returns the MD of
        /// the row above it, or that row's own MD when it is at index 0. For MDs 100, 200, 300 and
        /// a dMD of 200, it returns 100.
        /// </summary>
        private double GetPreviousMD(double dMD)
        {
            int i = 0;

            bool bPreviousMDFound = false;

            for (var j = _data.GetLowerBound(0); j <= _data.GetUpperBound(0); j++)
            {
                if (_doubleUtility.Equals(dMD, Convert.ToDouble(((object[])_data[j])[1])))
                {

                    if (j > 0)
                    {
                        i = j - 1;
                    }
                    else
                    {
                        i = j;
                    }

                    bPreviousMDFound = true;

                    break;
                }
            }

            var previousMD = bPreviousMDFound ? Convert.ToDouble(((object[])_data[i])[1]) : Convert.ToDouble(((object[])_data[0])[1]);


            return previousMD;
        }


        /// <summary>
        /// Returns the MD of the deepest station whose MD is below dMD, searching upward from the
        /// last station; the false slot is skipped. For MDs 100, 200, 300, a dMD of 350 gives 300,
        /// and a dMD of 50 finds no smaller MD, so it falls back to row 0's 100.
        /// </summary>
        private double GetPreviousMDInsert(double dMD)
        {

            var i = _data.GetUpperBound(0) - 1;

            for (; i >= _data.GetLowerBound(0); i--)
            {
                if (dMD > Convert.ToDouble(((object[])_data[i])[1]))
                {
                    break;
                }
            }

            // When dMD is not above any station, the loop ends at -1, and this clamps it to the
            // first row.
            if (i < _data.GetLowerBound(0))
            {
                i = _data.GetLowerBound(0);
            }

            return Convert.ToDouble(((object[])_data[i])[1]);
        }


        /// <summary>
        /// Asks before deleting by range from the selected row's MD; the first row is refused, and
        /// DeleteRow refuses the second.
        /// </summary>
        private void mnuSurveyDelteRange_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            if (_listIdx <= 0)
            {
                return;
            }

            string MesgStr = "Delete all Survey values below " + Convert.ToString(((object[])_data[_listIdx])[1]) + "?";

            if (MessageBox.Show(MesgStr, "LatNavNet", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DeleteRow(_listIdx, true);
            }

        }

        /// <summary>
        /// Row layout used by all the code here: 0 station number, 1 MD, 2 Inc, 3 Azi, 4 VS, 5 TVD,
        /// 6 N/S, 7 E/W, 8 DLS, 9 BUR, 10 SurveyDataID.
        /// </summary>
        private object[] SurveyDatumToArray(int stationNumber, SurveyDatum datum)
        {
            return new object[]{ stationNumber, datum.MeasureDepth, datum.Inclination, datum.Azimuth, datum.VerticalSection, datum.TrueVerticalDepth,
                datum.NorthSouth, datum.EastWest, datum.DogLegSeverity, datum.BuildupRate, datum.SurveyDataID};

        }


        /// <summary>
        /// Moves the four items of the hidden mnuSurvey menu into the context menu while it is
        /// open, so their Click handlers work from right-clicks; Ctx_mnuSurvey_Closing hands them
        /// back.
        /// </summary>
        private void Ctx_mnuSurvey_Opening(object sender, CancelEventArgs e)
        {

            var menusForMove = new List<ToolStripItem>();

            Ctx_mnuSurvey.Items.Clear();
            // Items are copied to a list first, because removing them from DropDownItems during
            // the foreach would change the collection being enumerated.
            foreach (ToolStripItem menu in this.mnuSurvey.DropDownItems)
            {
                menusForMove.Add(menu);
            }

            foreach (var toolStripItem in menusForMove)
            {
                // Taken out of the hidden menu first: Mono's ToolStrip keeps an added item's old
                // parent otherwise, and draws and clicks nothing.
                mnuSurvey.DropDownItems.Remove(toolStripItem);
                Ctx_mnuSurvey.Items.Add(toolStripItem);
            }

            // A context menu that starts with no items, as this one does after each close, begins
            // Opening with Cancel set to true; clearing it lets the menu appear.
            e.Cancel = false;   //ha nem itt, akkor sehol.
        }

        /// <summary>
        /// Returns the borrowed items to mnuSurvey. Adding an item to another ToolStrip removes it
        /// from this one, so the context menu is left empty.
        /// </summary>
        private void Ctx_mnuSurvey_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {

            var menusForMove = new List<ToolStripItem>();

            // The snapshot is needed because each Add below takes an item out of
            // Ctx_mnuSurvey.Items during the loop.
            foreach (ToolStripItem menu in this.Ctx_mnuSurvey.Items)
            {
                menusForMove.Add(menu);
            }

            foreach (var toolStripItem in menusForMove)
            {
                this.mnuSurvey.DropDownItems.Add(toolStripItem);
            }

        }
    }
}
