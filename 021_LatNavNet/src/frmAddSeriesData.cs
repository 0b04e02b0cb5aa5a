/*
 * Loads a delimited or spreadsheet file into an editable grid, lets the user pick a rectangle
 * whose first row holds column names and whose remaining rows hold numbers, and saves it as series
 * data. Parsing binds a DataTable to the grid, and the context menu edits that same table, so
 * _dataTable, the grid and SelectedSquare must stay in step. On Add, the selection is read into
 * names and double rows, confirmed by the user, then written as a file record, column records and
 * a data blob, with the database transaction committed only after all three calls return true.
 * Passing an existing SeriesDataFile opens the same form in view mode, with stored data bound
 * read-only and every input disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using General.Utilities;
using DRANEREL.Application.SeriesData;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet
{
	public partial class frmAddSeriesData : FormBase
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof (frmAddSeriesData));
		
		/// <summary>
		/// Built in the constructor rather than as a field initializer because it needs
		/// _sdcRepository, and C# initializers cannot read other instance fields.
		/// </summary>
		private readonly SeriesDataBlobRepository _sdbRepository;

		private readonly IEntityRepository<SeriesDataColumn> _sdcRepository =
			new DranerelRepository<SeriesDataColumn>();

		private readonly IEntityRepository<SeriesDataFile> _sdfRepository =
			new DranerelRepository<SeriesDataFile>();

		private readonly IEntityFactory<SeriesDataColumn> _sdcFactory =
			new DranerelFactory<SeriesDataColumn>();

		private readonly IEntityFactory<SeriesDataFile> _sdfFactory =
			new DranerelFactory<SeriesDataFile>();

		/// <summary>
		/// Null means add mode; a value switches the form to view mode in the Load handler.
		/// </summary>
		private readonly SeriesDataFile _sdf;
		/// <summary>
		/// The table currently bound to the grid; row and column menu actions change it directly
		/// and the grid follows through binding.
		/// </summary>
		private DataTable _dataTable;

		public frmAddSeriesData()
		{
			InitializeComponent();
			_sdbRepository = new SeriesDataBlobRepository(modMain.BlobStore, _sdcRepository);
		}

		public frmAddSeriesData(SeriesDataFile sdf)
			: this()
		{
			_sdf = sdf;
		}

		private void cmdClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnChoose_Click(object sender, EventArgs e)
		{
			if (fldOpen.ShowDialog() == DialogResult.Cancel) return;
			txtFile.Text = fldOpen.FileName;

			// Only fills an empty name, so a name the user already typed is kept.
			if (string.IsNullOrEmpty(txtName.Text))
			{
				txtName.Text = Path.GetFileNameWithoutExtension(fldOpen.FileName);
			}
		}

		private void btnParse_Click(object sender, EventArgs e)
		{
			// With no path, the chooser opens; if it is cancelled the path stays empty and the
			// next check returns.
			if (string.IsNullOrEmpty(txtFile.Text))
			{
				btnChoose_Click(sender, e);
			}

			if (string.IsNullOrEmpty(txtFile.Text)) return;

			var fi = new FileInfo(txtFile.Text);

			if (!fi.Exists)
			{
				MessageBox.Show("File is not found.", "Add Series Data",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			try
			{
				DataTable dt;

				// Extensions containing "xls" (such as .xls and .xlsx) are first converted to a
				// delimited temp file, which is then read by the same reader used for other files
				// and deleted afterwards.
				if (fi.Extension.Contains("xls"))
				{
					var tmpfile = new FileInfo(Path.GetTempFileName());
					var converter = new ExcelConverter
					{
						InputFilePath = fi.FullName,
						OutputFileName = tmpfile.Name,
						OutputFilePath = tmpfile.DirectoryName
					};
					converter.SimpleConvert();
					dt = ExcelConverter.ConvertDelimFileToDataTable(tmpfile.FullName);
					tmpfile.Delete();
				}
				else dt = ExcelConverter.ConvertDelimFileToDataTable(fi.FullName);
				BindDataTable(dt);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				MessageBox.Show("Unable to open file.  An error occurred.", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// The enclosing rectangle of all selected cells, found with Min and Max, so a scattered
		/// selection of cells (row 2, col 1) and (row 5, col 3) gives rows 2..5 and columns 1..3,
		/// RowCount 4 and ColCount 3. At least one cell must be selected, since Min and Max throw
		/// on an empty list.
		/// </summary>
		private class SelectedSquare
		{
			public readonly int StartRow;
			public readonly int EndRow;
			public readonly int StartCol;
			public readonly int EndCol;
			public readonly int RowCount;
			public readonly int ColCount;

			public readonly int LastExportRow;
			public readonly int ExportRowCount;


			public SelectedSquare(frmAddSeriesData frm)
			{
				var lastRowIndex = frm._dataTable.Rows.Count - 1;

				var selectedCells = frm.dgvTable.SelectedCells.Cast<DataGridViewCell>().ToList();

				StartRow = selectedCells.Min(c => c.RowIndex);
				// Clamped to the table's last row so the grid's new-row placeholder, which has no
				// DataTable row, is never included.
				EndRow = Math.Min(lastRowIndex, selectedCells.Max(c => c.RowIndex));
				RowCount = EndRow - StartRow + 1;

				StartCol = selectedCells.Min(c => c.ColumnIndex);
				EndCol = selectedCells.Max(c => c.ColumnIndex);
				ColCount = EndCol - StartCol + 1;

				// With All Rows checked the export runs to the table's end whatever the
				// selection's bottom: StartRow 0 and 100 table rows give LastExportRow 99 and
				// ExportRowCount 100.
				LastExportRow = frm.chkAllRows.Checked ? lastRowIndex : EndRow;
				ExportRowCount = LastExportRow - StartRow + 1;
			}
		}

		private void BindDataTable(DataTable data, bool readOnly = false)
		{
			_dataTable = data;
			dgvTable.DataSource = data;

			foreach (DataGridViewColumn x in dgvTable.Columns)
			{
				// Sorting is disabled so grid row indexes keep matching DataTable row positions,
				// which selection reading and row insert/delete rely on.
				x.SortMode = DataGridViewColumnSortMode.NotSortable;
			}

			NumberRows();

			if (readOnly)
			{
				foreach (DataGridViewRow r in dgvTable.Rows)
				{
					foreach (DataGridViewCell c in r.Cells)
					{
						c.ReadOnly = true;
					}
				}
			}

			SetIndexColumnCombo(resetSelected: true);
		}

		/// <summary>
		/// Header cells show 1-based row numbers; this must be rerun after rows are inserted or
		/// deleted because the headers are not renumbered by binding.
		/// </summary>
		private void NumberRows()
		{
			var ret =
				(from r in dgvTable.Rows.OfType<DataGridViewRow>()
					select new {Row = r, Index = r.Index}).ToList();


			ret.ForEach(x => x.Row.HeaderCell.Value = string.Format("{0}", x.Index + 1));
		}

		private void SetIndexColumnCombo(bool resetSelected = false)
		{
			// The previous choice is read before DataSource is replaced, since rebinding changes
			// SelectedItem; it is kept only if that column name still exists, otherwise the first
			// column is chosen.
			var selected = resetSelected ? null : cmbAxisColumn.SelectedItem as string;

			var columnNames = dgvTable.Columns.Cast<DataGridViewColumn>().Select(c => c.Name)
				.ToList();

			cmbAxisColumn.DataSource = columnNames;

			if (!columnNames.Contains(selected))
			{
				selected = null;
			}

			cmbAxisColumn.SelectedItem = selected ?? columnNames.FirstOrDefault();
		}


		private void frmAddSeriesData_Load(object sender, EventArgs e)
		{
			// The combo holds enum descriptions, and GetSeriesDataType turns the chosen text back
			// into the enum.
			cmbSeriesDataType.DataSource =
				Enum.GetValues(typeof (SeriesDataType))
					.Cast<SeriesDataType>()
					.Select(sdt => sdt.GetDescription())
					.ToList();

			if (_sdf == null)
			{
				Text = "Add Series Data";
				BindDataTable(EmptyDataSource());
				return;
			}

			Text = "View Series Data";

			_dataTable = _sdbRepository.GetAllData(_sdf);
			BindDataTable(_dataTable, readOnly: true);

			txtName.Text = _sdf.Name;
			cmbSeriesDataType.SelectedItem = _sdf.SeriesDataType.GetDescription();
			// The stored IndexColumn is applied directly as the combo's index over the grid's
			// column names.
			cmbAxisColumn.SelectedIndex = _sdf.IndexColumn;


			cmdAdd.Enabled = false;
			btnChoose.Enabled = false;
			btnParse.Enabled = false;
			txtName.Enabled = false;
			cmbAxisColumn.Enabled = false;
			cmbSeriesDataType.Enabled = false;
			chkAllRows.Enabled = false;
			// Hiding the placeholder row and removing the context menu keeps the viewed data from
			// being changed structurally.
			dgvTable.AllowUserToAddRows = false;
			dgvTable.ContextMenuStrip = null;
			cmdClose.Text = "Close";
		}

		/// <summary>
		/// A starter table: the first row holds names because Add reads names from the first
		/// selected row, and the second row holds numeric values.
		/// </summary>
		private DataTable EmptyDataSource()
		{
			var dt = new DataTable();
			dt.Columns.Add("Column1");
			dt.Columns.Add("Column2");
			dt.Columns.Add("Column3");
			dt.Columns.Add("Column4");
			dt.Rows.Add(new object[] {"Heading1", "Heading2", "Heading3", "Heading4"});
			dt.Rows.Add(new object[] {"0", "0", "0", "0"});
			return dt;
		}

		private void cmdAdd_Click(object sender, EventArgs e)
		{
			if (!ValidateForm()) return;

			var selected = new SelectedSquare(this);

			IList<string> columns;

			try
			{
				columns = GetColumns(selected).ToList();
			}
			catch (Exception ex)
			{
				Logger.Debug(ex);
				MessageBox.Show("An error occurred reading column name.  Please ensure all columns have names.",
					"Data Reading Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			IList<double[]> data;

			try
			{
				data = GetData(selected).ToList();
			}
			catch (GetDoubleException ex)
			{
				Logger.Debug(ex);
				MessageBox.Show(
					string.Format(
						"An error occurred reading the data at row {0} and column {1}.  Please ensure all values are numeric.",
						ex.Row + 1, ex.Column + 1),
					"Data Reading Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// ex.Row and ex.Column are grid indexes; the message shows them 1-based, and the
				// cursor is moved to the failing cell.
				dgvTable.CurrentCell = dgvTable.Rows[ex.Row].Cells[ex.Column];
				return;
			}

			var axisColumn = GetIndexColumn();

			// The axis column's position must fall inside the selected columns: selection columns
			// 2..4 with the axis at 3 passes and gives indexColumn 1 below.
			if (selected.StartCol > axisColumn || selected.EndCol < axisColumn)
			{
				MessageBox.Show("Index column must be included in the selection.",
					"Data Reading Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}


			// record all the needed values here in case UI values change between the prompt and actual save
			var name = txtName.Text;
			var sdt = GetSeriesDataType();
			var indexColumn = axisColumn - selected.StartCol;
			var indexColumnTitle = cmbAxisColumn.SelectedItem as string;

			if (!PromptToContinue(name, sdt, indexColumnTitle, indexColumn, columns, data))
			{
				return;
			}

			// Every early return below leaves the transaction uncommitted when it is disposed.
			using (var sc = (DranerelContext) _sdfRepository.CreateEntitySession())
			using (var txn = sc.BeginTransaction())
			{
				var sdf = SaveSeriesDataFile(name, sdt, indexColumn, data.Count, columns.Count, txn);

				if (sdf == null)
				{
					return;
				}

				if (!SaveSeriesData(sdf, columns, txn))
				{
					return;
				}

				// The blob is written through the blob repository, which is not handed the
				// transaction.
				if (!SaveSeriesDataBlob(sdf, data))
				{
					return;
				}

				txn.Commit();

				Close();
			}
		}

		private bool PromptToContinue(string name, SeriesDataType sdt, string indexColumn, int indexColumnIndex,
			IEnumerable<string> cols, IEnumerable<double[]> rows)
		{
			var message = BuildPromptMessage(name, sdt, indexColumn, indexColumnIndex, cols, rows);

			return
				MessageBox.Show(message, "Confirm Adding Series Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
					== DialogResult.Yes;
		}

		/// <summary>
		/// indexColumnIndex is relative to the selection and picks the axis name out of cols; the
		/// other columns are listed with 1-based positions within the selection. indexColumn is the
		/// axis column's title from the combo.
		/// </summary>
		private static string BuildPromptMessage(string name, SeriesDataType sdt, string indexColumn,
			int indexColumnIndex,
			IEnumerable<string> cols, IEnumerable<double[]> rows)
		{
			var colsList = cols as List<string> ?? cols.ToList();

			var sb = new StringBuilder();

			sb.AppendLine("Do you want to add series data with the following structure?");
			sb.AppendLine("");
			sb.AppendLine(string.Format("Name is {0}.", name));
			sb.AppendLine("");

			var axisColumnName = colsList[indexColumnIndex];

			sb.AppendLine(string.Format("Axis column {0}, named {1}, is {2}.", indexColumn, axisColumnName,
				sdt.GetDescription()));

			// print the rest of the columns excluding the axis column as this was already displayed
			foreach (var column in colsList.Select((c, i) => new {Name = c, Index = i})
				.Where(c => c.Index != indexColumnIndex))
			{
				sb.AppendLine(string.Format("Column {0} is named {1}.", column.Index + 1, column.Name));
			}

			sb.AppendLine("");
			sb.AppendLine(string.Format("{0} rows.", rows.Count()));
			sb.AppendLine("");
			sb.AppendLine("Click Yes to continue.");

			return sb.ToString();
		}

		/// <summary>
		/// Names come from the selection's first row across its columns. An inserted row holds
		/// DBNull, whose text is empty and is rejected here; a null cell value throws from
		/// ToString, and the caller reports both in the same way.
		/// </summary>
		private IEnumerable<string> GetColumns(SelectedSquare selected)
		{
			var ret = Enumerable.Range(selected.StartCol, selected.ColCount)
				.Select(index => dgvTable.Rows[selected.StartRow].Cells[index])
				.Select(nameCell => nameCell.Value.ToString())
				.ToList();

			if (ret.Any(string.IsNullOrEmpty))
			{
				throw new Exception("Column name cannot be empty.");
			}

			return ret;
		}

		private bool SaveSeriesDataBlob(SeriesDataFile sdf, IEnumerable<double[]> rows)
		{
			_sdbRepository.SaveData(sdf, rows);
			return true;
		}

		/// <summary>
		/// ColumnNumber is the position within the selection, and the axis column is left out
		/// because the file record already holds it as IndexColumn.
		/// </summary>
		private bool SaveSeriesData(SeriesDataFile sdf, IEnumerable<string> cols, DbContextTransaction txn)
		{
			var axisColumn = sdf.IndexColumn;

			var seriesDataColumnTransient =
				cols
					.Select((c, i) => new SeriesDataColumn
					{
						SeriesDataFileID = sdf.SeriesDataFileID,
						Name = c,
						ColumnNumber = i
					})
					.Where(sd => sd.ColumnNumber != axisColumn);

			var sdlist = _sdcFactory.CreateAll(seriesDataColumnTransient);
			_sdcRepository.SaveAll(sdlist, txn);
			return true;
		}

		/// <summary>
		/// Returns the column's on-screen position, which the column insert handler keeps equal to
		/// its DataTable ordinal; with no selection or an unknown name it falls back to 0.
		/// </summary>
		private int GetIndexColumn()
		{
			var selected = cmbAxisColumn.SelectedItem as string;

			return selected != null ? (dgvTable.Columns[selected]?.DisplayIndex ?? 0) : 0;
		}

		private SeriesDataFile SaveSeriesDataFile(string name, SeriesDataType sdt, int indexColumn, int rowCount,
			int colCount, DbContextTransaction txn)
		{
			// The blob identifier is tied to the current lateral and is stored as JSON in FilePath
			// so the blob can be located later.
			var blobIdentifier = _sdbRepository.CreateBlobIdentifier(PublicDef.gLateralNumber);

			var sdfTransient = new SeriesDataFile
			{
				LateralID = PublicDef.gLateralNumber,
				Name = name,
				FilePath = blobIdentifier.ToJson(),
				SeriesDataType = sdt,
				IndexColumn = indexColumn,
				RowCount = rowCount,
				ColumnCount = colCount,
			};
			_sdfFactory.Create(sdfTransient);

			_sdfRepository.Save(sdfTransient, txn);
			return sdfTransient;
		}


		private SeriesDataType GetSeriesDataType()
		{
			return SeriesDataTypeMethods.ParseDescription(cmbSeriesDataType.SelectedItem.ToString());
		}

		/// <summary>
		/// The name row at StartRow is skipped, so StartRow 0 and LastExportRow 10 read rows 1..10,
		/// giving 10 arrays of ColCount values. Any failure, including a null cell or a non-number,
		/// is rethrown as GetDoubleException carrying the last row and column reached.
		/// </summary>
		private IEnumerable<double[]> GetData(SelectedSquare selected)
		{
			var row = 0;
			var col = 0;
			try
			{
				var ret = new List<double[]>();

				foreach (var r in Enumerable.Range(selected.StartRow + 1, selected.ExportRowCount - 1))
				{
					row = r;
					var values = new double[selected.ColCount];
					var i = 0;
					foreach (var c in Enumerable.Range(selected.StartCol, selected.ColCount))
					{
						col = c;
						var dataCell = dgvTable.Rows[r].Cells[c];
						var val = GetDouble(dataCell.Value.ToString());
						if (!val.HasValue)
						{
							throw new GetDoubleException("An error occurred reading double value.", row, col);
						}

						values[i++] = val.Value;
					}
					ret.Add(values);
				}

				return ret;
			}
			catch (Exception ex)
			{
				throw new GetDoubleException("An error occurred reading double value.", row, col, ex);
			}
		}

		private bool ValidateForm()
		{
			if (string.IsNullOrEmpty(txtName.Text))
			{
				MessageBox.Show("Name is requierd.", "Required Field", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				txtName.Focus();
				return false;
			}

			if (cmbAxisColumn.SelectedItem == null)
			{
				MessageBox.Show("Axis column is required.", "Required Field", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				cmbAxisColumn.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// double.TryParse with no culture argument uses the current culture, so the decimal
		/// separator follows the system settings.
		/// </summary>
		private double? GetDouble(string text)
		{
			double ret;
			return double.TryParse(text, out ret) ? ret : (double?) null;
		}

		private void insertRowToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var selected = new SelectedSquare(this);
			foreach (var i in Enumerable.Range(0, selected.RowCount))
			{
				var row = _dataTable.NewRow();
				// Each blank row goes in at the same index, so RowCount rows end up above the old
				// selection, which moves down.
				_dataTable.Rows.InsertAt(row, selected.StartRow);
			}
			NumberRows();
		}

		private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var selected = new SelectedSquare(this);
			var noun = MakePlural(selected.RowCount, "row");
			var result = MessageBox.Show(string.Format("Click OK to delete {0} {1}.", selected.RowCount, noun),
				"Delete Data Rows", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

			if (result == DialogResult.Cancel) return;

			foreach (var i in Enumerable.Range(0, selected.RowCount))
			{
				// Removing at the same index works because each removal shifts the following rows
				// up.
				_dataTable.Rows.RemoveAt(selected.StartRow);
			}
			NumberRows();
		}

		private string MakePlural(int count, string noun)
		{
			return count != 1 ? string.Format("{0}s", noun) : noun;
		}

		/// <summary>
		/// New columns are named from the current column count upward and placed at the selection
		/// start: with 4 columns and 2 selected from column 1, Column5 takes ordinal 1 and Column6
		/// ordinal 2.
		/// </summary>
		private void insertColumnsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var selected = new SelectedSquare(this);
			var columnCount = dgvTable.ColumnCount;
			foreach (var i in Enumerable.Range(0, selected.ColCount))
			{
				var name = string.Format("Column{0}", ++columnCount);
				_dataTable.Columns.Add(name)
					.SetOrdinal(selected.StartCol + i);
			}

			// The grid appends new bound columns at the end, so display order is reset to match
			// the DataTable ordinals.
			foreach (DataGridViewColumn col in dgvTable.Columns)
			{
				col.DisplayIndex = _dataTable.Columns[col.DataPropertyName].Ordinal;
			}

			SetIndexColumnCombo();
		}

		private void deleteColumnsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var selected = new SelectedSquare(this);
			var noun = MakePlural(selected.ColCount, "column");

			var result = MessageBox.Show(string.Format("Click OK to delete {0} {1}.", selected.ColCount, noun),
				"Delete Data Columns", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

			if (result == DialogResult.Cancel) return;

			foreach (var i in Enumerable.Range(0, selected.ColCount))
			{
				// Each removal shifts later columns left, so removing at StartCol ColCount times
				// deletes the selected block.
				_dataTable.Columns.RemoveAt(selected.StartCol);
			}

			SetIndexColumnCombo();
		}
	}
}
