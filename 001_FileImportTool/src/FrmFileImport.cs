/*
 * Drives a three-step import into a well's database: the user picks a well and a file on the
 * select tab, previews the file on a survey or LAS tab, and the import button hands a file
 * template to FileInterpreter inside a database transaction. Only one tab is visible at a time;
 * LoadFile swaps the select tab for a preview tab, and cancel or a successful import swaps it
 * back. Survey imports are set up by right-clicking grid cells, which records the tie-in row and
 * column roles in _surveySchema and recolors the grid. LAS imports read the curve list bound to
 * the grid, and each checked curve must be mapped to one of the selected well's curves. Choosing a
 * well loads that well's curve list and null value, so a well should be chosen before either
 * import.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using General.Utilities;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.Well;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Transfer.Entity;
using DRANEREL.Well.Entity;
using ValvaVik.Server.Custom;
using log4net;

namespace FileImportTool
{
    public partial class FrmFileImport : Form
    {
        /// <summary>
        /// Errors caught in the load handler and in both import paths are logged here before being
        /// shown or rethrown.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(FrmFileImport));

        /// <summary>
        /// Compares samples against _nullValue so that sentinel samples are left out of the preview
        /// chart and out of the minimum used for the log-scale check.
        /// </summary>
        private readonly DoubleUtility _doubleUtility = new DoubleUtility();
        /// <summary>
        /// Holds the survey layout picked through the context menu: the tie-in row in DataRowOffset
        /// and one column index per survey quantity, each null until chosen. It lives as long as
        /// the form, so earlier choices remain when another survey file is loaded.
        /// </summary>
        private readonly SurveyFileSchema _surveySchema = new SurveyFileSchema();
        /// <summary>
        /// Row and column of the last right-clicked survey cell, captured in dataGridSurvey_MouseUp
        /// and read in ContextMenu_Click when the user picks a menu item.
        /// </summary>
        private int _rowIdx;
        private int _colIdx;
        /// <summary>
        /// One shared menu for the survey grid; every item routes to ContextMenu_Click, which tells
        /// the items apart by their text.
        /// </summary>
        private readonly ContextMenu _contextMenu = new ContextMenu();
        private readonly DranerelRepository<Lateral> _lateralRepository = new DranerelRepository<Lateral>();
        private readonly DranerelRepository<Curve> _curveRepository = new DranerelRepository<Curve>();
        private readonly WellRepository _wellRepository = new WellRepository();
        /// <summary>
        /// Parsed LAS file from LoadFile; its Curves list is the grid's data source, so grid row i
        /// and Curves[i] are the same curve.
        /// </summary>
        private LASFileInfo _lasFile;
        /// <summary>
        /// Path handed to ImportSurveyData; after an Excel conversion it points at the converted
        /// delimited file instead of the picked file.
        /// </summary>
        private string _surveyFile;
        private string _convertedFile;
        /// <summary>
        /// Value that marks a missing LAS sample, taken from the selected well's lateral in
        /// GetCurveMaps; it stays 0 until a lateral supplies one.
        /// </summary>
        private double _nullValue;
        /// <summary>
        /// Set once an Excel file has been converted, so that a successful survey import deletes
        /// _convertedFile.
        /// </summary>
        private bool _converted;
        public FrmFileImport()
        {
            InitializeComponent();

            var previewDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"LatNavTemp");
            if (!Directory.Exists(previewDir))
                Directory.CreateDirectory(previewDir);

            // The preview tabs are removed at start and added back by LoadFile, so the form opens
            // on the select tab alone.
            tabControlMain.TabPages.Remove(tabSurvey);
            tabControlMain.TabPages.Remove(tabLAS);
            dataGridSurvey.MouseUp += dataGridSurvey_MouseUp;

            // The LAS grid shows only the designer's columns; turning off generation keeps the
            // binding to las.Curves from adding a column per curve property.
            dataGridLAS.AutoGenerateColumns = false;
            dataGridLAS.MouseUp += dataGridLAS_MouseUp;

            // These texts are matched verbatim in ContextMenu_Click, so a text changed here must
            // be changed there too.
            _contextMenu.MenuItems.Add("Set Survey Tie-In", ContextMenu_Click);
            _contextMenu.MenuItems.Add("Set Measure Depth column", ContextMenu_Click);
            _contextMenu.MenuItems.Add("Set Inclination column", ContextMenu_Click);
            _contextMenu.MenuItems.Add("Set Azimuth column", ContextMenu_Click);
            _contextMenu.MenuItems.Add("Set True Vertical Depth column", ContextMenu_Click);
            _contextMenu.MenuItems.Add("Set East-West column", ContextMenu_Click);
            _contextMenu.MenuItems.Add("Set North-South column", ContextMenu_Click);

            // Subscribed before SetupDropDowns fills the list; adding items does not change the
            // selection, so no well is attached until one is chosen.
            cbWells.SelectedIndexChanged += cbWells_SelectedIndexChanged;
            SetupDropDowns();
        }

        /// <summary>
        /// Preselects a well passed on the command line as an argument containing WELLID_ in any
        /// letter case. Setting SelectedIndex raises SelectedIndexChanged, which attaches the well
        /// database and loads its curve maps. Without such an argument the form stays with no well
        /// chosen.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                var commandLineArgs = Environment.GetCommandLineArgs();
                Guid? wellID = null;
                foreach (var q in commandLineArgs)
                {
                    if (q.ToUpper().Contains("WELLID_"))
                    {
                        // The ID is the text between the first and second underscore: for an
                        // argument "/wellId_X" the split yields ["/wellId", "X"] and X is parsed.
                        // Text that is not a GUID throws, and the catch below logs and rethrows
                        // it.
                        wellID = new Guid(q.Split('_')[1]);
                        break;
                    }

                }
                if (wellID == null)
                {
                    return;
                }

                var wells = _wellRepository.GetWellDatabases();
                // First throws when no known well has this ID; the exception is logged and
                // rethrown.
                var currentElement = wells.First(w => w.WellID == wellID);

                // The combo shows each entry's Key, so the qualified name locates the entry; if
                // the name is not found, FindStringExact gives -1 and no well is selected.
                cbWells.SelectedIndex = cbWells.FindStringExact(currentElement.QualifiedName);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                throw;
            }
        }
        /// <summary>
        /// Opens a picked file in the matching preview tab. Survey files are read into a DataTable
        /// bound to dataGridSurvey, and .xls or .xlsx workbooks are first converted to a delimited
        /// .dat file. LAS files are parsed and their curve list is bound to dataGridLAS. Either way
        /// the select tab is removed, so the user returns only through cancel or a successful
        /// import.
        /// </summary>
        private void LoadFile(string fileName)
        {
            var fileType = GetImportType(fileName);
            switch (fileType)
            {
                case FileImportType.Survey:

                    // Workbooks are converted because the rest of the survey path, including
                    // delimiter detection and the grid table, reads a delimited text file. The
                    // output keeps the input's file name with .dat appended, so "survey.xlsx"
                    // becomes "survey.xlsx.dat" in a temp folder under local application data.
                    if (fileName.EndsWith("xls", StringComparison.CurrentCultureIgnoreCase) ||
                        fileName.EndsWith("xlsx", StringComparison.CurrentCultureIgnoreCase))
                    {
                        var previewDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                            , "Contoso Wellsite Tools", "LatNav .Net", "temp");
                        var outputFileName = Path.GetFileName(fileName) + ".dat";
                        var convert = new ExcelConverter
                        {
                            InputFilePath = fileName,
                            OutputFilePath = previewDir,
                            OutputFileName = outputFileName,
                            SheetName = "ActiveSheet"
                        };
                        convert.SimpleConvert();

                        // From here on fileName is the converted file, so _surveyFile and the grid
                        // both use it.
                        fileName = Path.Combine(convert.OutputFilePath, convert.OutputFileName);
                        _convertedFile = fileName;
                        _converted = true;
                    }

                    _surveyFile = fileName;
                    // The delimiter is detected on the file that is actually read, so a converted
                    // workbook is checked in its .dat form.
                    _surveySchema.Delimiter = ExcelConverter.FindDelimiter(fileName, 3);
                    tabControlMain.TabPages.Add(tabSurvey);
                    tabControlMain.SelectedTab = tabSurvey;
                    tabControlMain.TabPages.Remove(tabSelect);
                    var dataTable = ExcelConverter.ConvertDelimFileToDataTable(fileName);
                    dataGridSurvey.DataSource = dataTable;
                    dataGridSurvey.Refresh();
                    // Every column starts as "Not Imported"; UpdateGridSchema renames a column
                    // once it has a role and there are rows below the tie-in.
                    foreach (DataGridViewColumn col in dataGridSurvey.Columns)
                    {
                        col.HeaderText = "Not Imported";
                    }
                    break;
                case FileImportType.LAS:
                    // Parse fills Curves and Data; AddLogPreview reads Data's first column as
                    // depth.
                    var las = new LASFileInfo(fileName, null);
                    las.Parse();
                    _lasFile = las;
                    tabControlMain.TabPages.Add(tabLAS);
                    tabControlMain.SelectedTab = tabLAS;
                    tabControlMain.TabPages.Remove(tabSelect);
                    dataGridLAS.DataSource = las.Curves;
                    dataGridLAS.Refresh();
                    break;
                default:
                    return;
            }

        }

        /// <summary>
        /// Classifies by the text after the last dot, ignoring case: "run.2.LAS" gives "las" and so
        /// LAS, "survey.xls" gives Survey. Every other extension, including xlsx, csv and a name
        /// with no dot (the whole name is then the last part), also falls to Survey, so LoadFile's
        /// default branch is never reached through this method.
        /// </summary>
        private FileImportType GetImportType(string fileName)
        {
            var parts = fileName.Split('.');
            switch (parts[parts.Length - 1].ToLower())
            {
                case "xls":
                    return FileImportType.Survey;
                case "las":
                    return FileImportType.LAS;
                default:
                    return FileImportType.Survey;
            }
        }

        /// <summary>
        /// Only a right-click on a data cell opens the menu; the cell's row and column are stored
        /// first so the chosen item knows which cell it applies to. Clicks on headers or empty
        /// space are ignored.
        /// </summary>
        private void dataGridSurvey_MouseUp(object sender, MouseEventArgs e)
        {
            var hitTest = dataGridSurvey.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && hitTest.Type == DataGridViewHitTestType.Cell)
            {

                _rowIdx = hitTest.RowIndex;
                _colIdx = hitTest.ColumnIndex;
                _contextMenu.Show(dataGridSurvey, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Applies the menu choice to the cell captured at right-click: the tie-in item records its
        /// row, and each column item records its column. Before a role moves to a new column, the
        /// old column's header goes back to "Not Imported"; the new header is written by
        /// UpdateGridSchema. Example: with Azimuth on column 2, choosing it on column 4 resets
        /// column 2's header, stores 4, and the redraw names column 4 "Azimuth".
        /// </summary>
        private void ContextMenu_Click(object sender, EventArgs e)
        {
            switch (((MenuItem)sender).Text)
            {
                case "Set Survey Tie-In":
                    _surveySchema.DataRowOffset = _rowIdx;
                    // Marks the tie-in row in its header; an earlier tie-in row keeps its marker
                    // text.
                    dataGridSurvey.Rows[_rowIdx].HeaderCell.Value = "Tie In >";
                    break;
                case "Set Measure Depth column":
                    if (_surveySchema.MeasureDepthColumn != null)
                        if (_surveySchema.MeasureDepthColumn.Value != -1)
                            dataGridSurvey.Columns[_surveySchema.MeasureDepthColumn.Value].HeaderText =
                                "Not Imported";
                    _surveySchema.MeasureDepthColumn = _colIdx;
                    break;
                case "Set Inclination column":
                    if (_surveySchema.InclinationColumn != null)
                        if (_surveySchema.InclinationColumn.Value != -1)
                            dataGridSurvey.Columns[_surveySchema.InclinationColumn.Value].HeaderText =
                                "Not Imported";
                    _surveySchema.InclinationColumn = _colIdx;
                    break;
                case "Set Azimuth column":
                    if (_surveySchema.AzimuthColumn != null)
                        if (_surveySchema.AzimuthColumn.Value != -1)
                            dataGridSurvey.Columns[_surveySchema.AzimuthColumn.Value].HeaderText = "Not Imported";
                    _surveySchema.AzimuthColumn = _colIdx;
                    break;
                case "Set True Vertical Depth column":
                    if (_surveySchema.TrueVerticalDepthColumn != null)
                        if (_surveySchema.TrueVerticalDepthColumn.Value != -1)
                            dataGridSurvey.Columns[_surveySchema.TrueVerticalDepthColumn.Value].HeaderText =
                                "Not Imported";
                    _surveySchema.TrueVerticalDepthColumn = _colIdx;
                    break;
                case "Set East-West column":
                    if (_surveySchema.EastWestColumn != null)
                        if (_surveySchema.EastWestColumn.Value != -1)
                            dataGridSurvey.Columns[_surveySchema.EastWestColumn.Value].HeaderText = "Not Imported";
                    _surveySchema.EastWestColumn = _colIdx;
                    break;
                case "Set North-South column":
                    if (_surveySchema.NorthSouthColumn != null)
                        if (_surveySchema.NorthSouthColumn.Value != -1)
                            dataGridSurvey.Columns[_surveySchema.NorthSouthColumn.Value].HeaderText = "Not Imported";
                    _surveySchema.NorthSouthColumn = _colIdx;
                    break;
            }
            UpdateGridSchema();
        }

        /// <summary>
        /// Recolors the whole survey grid from _surveySchema and does nothing until a tie-in row is
        /// set. All cells go back to white, the tie-in row turns red, and every row below it gets
        /// one color per assigned column while that column's header gets the role name. Rows above
        /// the tie-in stay white, and with the tie-in on the last row no column is colored or
        /// renamed.
        /// </summary>
        private void UpdateGridSchema()
        {
            if (_surveySchema.DataRowOffset != null)
            {
                // Clearing every cell first removes the colors of a previous tie-in row or of a
                // column whose role has moved elsewhere.
                foreach (DataGridViewRow r in dataGridSurvey.Rows)
                {
                    foreach (DataGridViewCell c in r.Cells)
                    {
                        c.Style.BackColor = Color.White;
                    }
                }
                foreach (DataGridViewCell c in dataGridSurvey.Rows[_surveySchema.DataRowOffset.Value].Cells)
                {
                    c.Style.BackColor = Color.Red;
                }

                // If one column holds two roles, the role checked later in this loop decides its
                // color and header.
                for (var i = _surveySchema.DataRowOffset.Value + 1; i < dataGridSurvey.Rows.Count; i++)
                {
                    if (_surveySchema.MeasureDepthColumn != null)
                    {
                        if (_surveySchema.MeasureDepthColumn.Value != -1)
                        {
                            dataGridSurvey.Rows[i].Cells[_surveySchema.MeasureDepthColumn.Value].Style.BackColor =
                                Color.Yellow;
                            dataGridSurvey.Columns[_surveySchema.MeasureDepthColumn.Value].HeaderText =
                                "Measure Depth";
                        }
                    }

                    if (_surveySchema.InclinationColumn != null)
                    {
                        if (_surveySchema.InclinationColumn.Value != -1)
                        {
                            dataGridSurvey.Rows[i].Cells[_surveySchema.InclinationColumn.Value].Style.BackColor =
                                Color.YellowGreen;
                            dataGridSurvey.Columns[_surveySchema.InclinationColumn.Value].HeaderText = "Inclination";
                        }
                    }
                    if (_surveySchema.AzimuthColumn != null)
                    {
                        if (_surveySchema.AzimuthColumn.Value != -1)
                        {
                            dataGridSurvey.Rows[i].Cells[_surveySchema.AzimuthColumn.Value].Style.BackColor =
                                Color.Aqua;
                            dataGridSurvey.Columns[_surveySchema.AzimuthColumn.Value].HeaderText = "Azimuth";
                        }
                    }

                    if (_surveySchema.TrueVerticalDepthColumn != null)
                    {
                        if (_surveySchema.TrueVerticalDepthColumn.Value != -1)
                        {
                            dataGridSurvey.Rows[i].Cells[_surveySchema.TrueVerticalDepthColumn.Value].Style.BackColor
                                = Color.LightPink;
                            dataGridSurvey.Columns[_surveySchema.TrueVerticalDepthColumn.Value].HeaderText = "TVD";
                        }
                    }

                    if (_surveySchema.EastWestColumn != null)
                    {
                        if (_surveySchema.EastWestColumn.Value != -1)
                        {
                            dataGridSurvey.Rows[i].Cells[_surveySchema.EastWestColumn.Value].Style.BackColor =
                                Color.Cyan;
                            dataGridSurvey.Columns[_surveySchema.EastWestColumn.Value].HeaderText = "E-W";
                        }
                    }

                    if (_surveySchema.NorthSouthColumn != null)
                    {
                        if (_surveySchema.NorthSouthColumn.Value != -1)
                        {
                            dataGridSurvey.Rows[i].Cells[_surveySchema.NorthSouthColumn.Value].Style.BackColor =
                                Color.Blue;
                            dataGridSurvey.Columns[_surveySchema.NorthSouthColumn.Value].HeaderText = "N-S";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A left-click previews the curve on the clicked row; HitTest gives -1 for a click outside
        /// the rows, which AddLogPreview treats as nothing to show.
        /// </summary>
        private void dataGridLAS_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var hitTest = dataGridLAS.HitTest(e.X, e.Y);
                AddLogPreview(hitTest.RowIndex);
            }
        }

        /// <summary>
        /// Plots one LAS curve against depth in the chart under the grid. The grid row index is
        /// used as the column index into _lasFile.Data, whose column 0 is depth; row 0 and a -1
        /// from a missed click both hide the chart instead of plotting. Samples equal to _nullValue
        /// are skipped, and the smallest remaining value decides whether a log scale is offered.
        /// </summary>
        private void AddLogPreview(int curveOrdinal)
        {
            var min = double.MaxValue;
            if (curveOrdinal > 0)
            {
                chart.Visible = true;
                cbLog.Visible = true;

                chart.ChartAreas[0].AxisX.Title = "Depth";
                chart.Series[0].Points.Clear();
                for (var i = 0; i < _lasFile.Data.Rows.Count; i++)
                {
                    var x = Convert.ToDouble(_lasFile.Data.Rows[i][0]);
                    var y = Convert.ToDouble(_lasFile.Data.Rows[i][curveOrdinal]);
                    // min considers only non-null samples: with values 5, -999.25 and 12 and a
                    // null value of -999.25, min ends at 5 and the log option is enabled. When
                    // every sample is null, min stays double.MaxValue and the option is enabled as
                    // well.
                    if (y < min && !_doubleUtility.AreEqual(y, _nullValue))
                        min = y;
                    if (_doubleUtility.AreEqual(y, _nullValue)) continue;
                    chart.Series[0].Points.AddXY(x, y);
                }
                // A log axis cannot show zero or negative values, so with min at 0 or below the
                // option is unchecked and disabled and the axis is forced back to linear.
                if (min <= 0)
                {
                    cbLog.Checked = false;
                    cbLog.Enabled = false;
                    chart.ChartAreas[0].AxisY.IsLogarithmic = false;
                }
                else
                {
                    cbLog.Enabled = true;
                }
            }
            else
            {
                cbLog.Visible = false;
                chart.Visible = false;
            }
        }

        private void cbLog_CheckedChanged(object sender, EventArgs e)
        {
            chart.ChartAreas[0].AxisY.IsLogarithmic = cbLog.Checked;
        }

        /// <summary>
        /// Fills the well combo with one DictionaryEntry per known well database: Key holds the
        /// qualified name that is shown, and Value holds the well ID. GetWellID and
        /// cbWells_SelectedIndexChanged read the entry back from SelectedItem.
        /// </summary>
        private void SetupDropDowns()
        {
            cbWells.Items.Clear();
            cbWells.ResetText();
            var wells = _wellRepository.GetWellDatabases();
            var wellList = wells.ToList();

            cbWells.ValueMember = "Value";
            cbWells.DisplayMember = "Key";

            foreach (var well in wellList)
            {
                cbWells.Items.Add(new DictionaryEntry(well.QualifiedName, well.WellID));
            }
        }

        /// <summary>
        /// Attaches the chosen well's database and then loads its curve maps. The casts assume a
        /// selected item; the ID is rebuilt from the Value's text and matched against a freshly
        /// fetched well list, where First throws if the well is no longer listed.
        /// </summary>
        private void cbWells_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedItem = (DictionaryEntry)cbWells.SelectedItem;

            var guidWellID = new Guid(selectedItem.Value.ToString());

            var wells = _wellRepository.GetWellDatabases();
            var db = wells.First(w => w.WellID == guidWellID);
            var repo = new WellRepository();
            repo.AttachDatabase(db, false);
            GetCurveMaps();
        }

        /// <summary>
        /// Imports the survey file inside one transaction on a new session. The schema's XML
        /// template is deserialized into a FileTemplate for FileInterpreter, along with the
        /// measured depth read from the tie-in row. The transaction is committed only after a
        /// successful result, and only then is the data state flagged, the select tab restored and
        /// a converted file deleted; an early return or an exception leaves the using blocks
        /// without a commit.
        /// </summary>
        private void ImportSurveyData(string fileName)
        {
            using (var sessionContext = (DranerelContext)new DranerelRepository<SurveyDatum>().CreateEntitySession(false, true, null))
            {
                using (var trans = sessionContext.BeginTransaction())
                {
                    var repo = new DranerelRepository<Lateral>() { DbContextTransaction = trans };
                    try
                    {

                        var wellID = GetWellID();

                        var lateral = repo.FindByPredicate(l => l.WellID == wellID, null);
                        var serializer = new XmlSerializer(typeof(FileTemplate));
                        var fileTemplate =
                            (FileTemplate)
                                serializer.Deserialize(new StringReader(_surveySchema.GetXmlStringTemplate()));
                        // Both values are needed to read the tie-in depth below; without them
                        // nothing is imported and no message is shown.
                        if (_surveySchema.DataRowOffset == null || _surveySchema.MeasureDepthColumn == null)
                            return;
                        // The depth comes from the grid's bound DataTable at the tie-in row and
                        // the measure-depth column, so for tie-in row 3 and column 0 it is the
                        // first field of the fourth table row.
                        var tieInDepth = Convert.ToDouble(((DataTable)dataGridSurvey.DataSource).Rows[(_surveySchema.DataRowOffset.Value)][(_surveySchema.MeasureDepthColumn.Value)]);

                        var result = new FileInterpreter(lateral.LateralID, FileInterpreter.Filetype.SurveyFile,
                            tieInDepth, trans).ImportFile(fileTemplate, new FileInfo(fileName));

                        // A failed result returns without a message and without committing.
                        if (!result.Successful)
                        {
                            return;
                        }
                        MessageBox.Show(@"Process Time: " + result.ProcessTime + Environment.NewLine +
                                                      @"Records Imported: " + result.RecordsProcessed, @"Survey Data Imported");
                        // MessageBox.Show is modal, so the commit waits until the summary is
                        // closed.
                        trans.Commit();

                        // Runs after the commit through its own service, outside the import
                        // transaction.
                        SetHasClientSideImport(lateral.LateralID);

                        tabControlMain.TabPages.Add(tabSelect);
                        tabControlMain.SelectedTab = tabSelect;
                        tabControlMain.TabPages.Remove(tabSurvey);
                        if (_converted)
                        {
                            File.Delete(_convertedFile);
                        }

                    }
                    catch (Exception exc)
                    {
                        Logger.Error(exc);
                        MessageBox.Show(exc.Message, "Error",MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }


        /// <summary>
        /// Imports the checked LAS curves inside one transaction. Each checked row marks its curve
        /// for import and copies the curve type of the well curve chosen in its data-type cell; a
        /// checked row without a data type stops the whole import before any data is written.
        /// Unchecked rows are not reset, so a curve marked in an earlier attempt stays marked. The
        /// file is then interpreted with a template built from _lasFile, with -1 in the place where
        /// the survey path passes the tie-in depth.
        /// </summary>
        private void btnLASImport_Click(object sender, EventArgs e)
        {
            using (var sessionContext = (DranerelContext)new DranerelRepository<CurveDatum>().CreateEntitySession(false, true, null))
            {
                using (var trans = sessionContext.BeginTransaction())
                {
                    var repo = new DranerelRepository<Lateral>() { DbContextTransaction = trans };
                    try
                    {
                        for (var i = 0; i < dataGridLAS.Rows.Count; i++)
                        {
                            // Convert.ToBoolean turns the null value of a never-touched checkbox
                            // cell into false.
                            if (Convert.ToBoolean(dataGridLAS.Rows[i].Cells["colImport"].Value))
                            {
                                _lasFile.Curves[i].IsMarkedForImport = true;
                                if (dataGridLAS.Rows[i].Cells["colDataType"].Value == null)
                                {
                                    MessageBox.Show("Please select data type for curve.","Error",MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                                // The cell holds a CurveID because colDataType's ValueMember is
                                // "CurveID" in GetCurveMaps (Mono's combo cell keeps the shown Name
                                // instead); the matching Curve record supplies the curve type.
                                var mappedCurve = ((IEnumerable<Curve>)colDataType.DataSource).First(c => new[] { c.CurveID.ToString(), c.Name }.Contains(dataGridLAS.Rows[i].Cells["colDataType"].Value.ToString()));
                                _lasFile.Curves[i].CurveType = mappedCurve.CurveType;
                            }
                        }

                        // At least one curve must be marked, either now or by an earlier attempt
                        // on the same file.
                        if(!_lasFile.Curves.Any(c=>c.IsMarkedForImport))
                        {
                            MessageBox.Show("No curves were selected for import.", "Error",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                            return;
                        }

                        var wellID = GetWellID();
                        var lateral = repo.FindByPredicate(l => l.WellID == wellID, null);
                        var serializer = new XmlSerializer(typeof(FileTemplate));
                        var fileTemplate =
                            (FileTemplate)
                                serializer.Deserialize(new StringReader(_lasFile.GetXmlStringTemplate()));
                        var result = new FileInterpreter(lateral.LateralID, FileInterpreter.Filetype.LASFile,
                            -1, trans).ImportFile(fileTemplate, new FileInfo(_lasFile.FilePath));

                        if (!result.Successful)
                        {
                            return;
                        }
                        MessageBox.Show(@"Records Processed: " + result.RecordsProcessed + Environment.NewLine +
                                                      @"Process Time: " + result.ProcessTime, @"LAS Data Imported");
                        // Committed only after a successful result; then the data state is flagged
                        // and the select tab restored.
                        trans.Commit();
                        SetHasClientSideImport(lateral.LateralID);

                        tabControlMain.TabPages.Add(tabSelect);
                        tabControlMain.SelectedTab = tabSelect;
                        tabControlMain.TabPages.Remove(tabLAS);
                    }
                    catch (Exception exc)
                    {
                        Logger.Error(exc);
                        MessageBox.Show(exc.Message, "Error",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected well's ID, or null when nothing is selected. The unboxing cast
        /// relies on SetupDropDowns having stored a Guid as the entry's Value.
        /// </summary>
        private Guid? GetWellID()
        {
            if (cbWells.SelectedIndex < 0) return null;
            var selectedItem = (DictionaryEntry)cbWells.SelectedItem;
            return (Guid)selectedItem.Value;
        }

        /// <summary>
        /// Marks the lateral's data state as holding client-side imported data, then has the
        /// service set all its depths.
        /// </summary>
        private void SetHasClientSideImport(Guid lateralID)
        {
            var dataStateService = new DataStateService();

            var dataState = dataStateService.GetDataState(lateralID);
            dataStateService.SetHasClientSideDataImport(dataState, true);
            dataStateService.SetAllDepths(dataState);
        }
        /// <summary>
        /// Runs the survey import on _surveyFile, which LoadFile set to the picked or converted
        /// file.
        /// </summary>
        private void btnSurveyImport_Click(object sender, EventArgs e)
        {
            ImportSurveyData(_surveyFile);
        }

        /// <summary>
        /// Loads the selected well's lateral and binds its curves to the LAS grid's data-type
        /// column, so each data-type cell offers the lateral's curve names. The lateral's null
        /// value replaces _nullValue when present; otherwise the earlier value stays.
        /// </summary>
        private void GetCurveMaps()
        {
            var wellID = GetWellID();
            var lateral = _lateralRepository.FindByPredicate(l => l.WellID == wellID, null);
            if (lateral.NullValue != null)
                _nullValue = lateral.NullValue.Value;
            colDataType.DataSource = _curveRepository.FindAllByPredicate(c => c.LateralID == lateral.LateralID, null);
            colDataType.DisplayMember = "Name";
            colDataType.ValueMember = "CurveID";
        }

        /// <summary>
        /// Returns to the select tab without importing; the parsed file and the grid binding stay
        /// as they are until the next LoadFile.
        /// </summary>
        private void btnCancelLas_Click(object sender, EventArgs e)
        {
            tabControlMain.TabPages.Add(tabSelect);
            tabControlMain.SelectedTab = tabSelect;
            tabControlMain.TabPages.Remove(tabLAS);
        }

        /// <summary>
        /// Returns to the select tab without importing; the survey schema choices are kept and
        /// still apply to the next survey file loaded.
        /// </summary>
        private void btnCancelSurvey_Click(object sender, EventArgs e)
        {
            tabControlMain.TabPages.Add(tabSelect);
            tabControlMain.SelectedTab = tabSelect;
            tabControlMain.TabPages.Remove(tabSurvey);
        }

        /// <summary>
        /// Only checks that the typed path exists; LoadFile decides the file type from the
        /// extension.
        /// </summary>
        private void cmdImport_Click(object sender, EventArgs e)
        {
            FileInfo file = new FileInfo(txtFileName.Text);
            //make sure the item exists in the folder
            if (!file.Exists)
            {
                MessageBox.Show("File doesn't exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            LoadFile(file.FullName);
        }

        /// <summary>
        /// Copies the chosen path into the text box without loading it; the Import button does the
        /// loading.
        /// </summary>
        private void cmdChoose_Click(object sender, EventArgs e)
        {
            if (fdOpen.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            txtFileName.Text = fdOpen.FileName;
        }
    }
}
