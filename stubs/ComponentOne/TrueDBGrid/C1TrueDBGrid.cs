// Stand-in for ComponentOne's C1.Win.C1TrueDBGrid.C1TrueDBGrid (commercial, not served): only the
// members LatNavNet calls. It is WinForms' DataGridView: DataSource binding as usual, the grid's
// Columns and Splits[0].DisplayColumns act on the DataGridView's columns (captions, formats,
// widths, visibility, alignment, button cells) and keep their settings per bound field, so they
// survive the DataGridView making its columns again. Row is the current row, and the grid's events
// (HeadClick, ButtonClick, Error, RowColChange, SelChange; Click, DoubleClick and KeyDown as
// usual) are raised from the DataGridView's own. The saved layout (PropBag), print and preview
// settings, images, visual style and the filter bar are kept and not used.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid.BaseGrid
{
    public class Frame : DataGridView
    {
        // The grid's column objects by bound field (or column name), and by the DataGridView
        // column they act on now.
        private readonly Dictionary<string, C1DisplayColumn> _fields = new Dictionary<string, C1DisplayColumn>();
        private readonly Dictionary<DataGridViewColumn, C1DisplayColumn> _columns = new Dictionary<DataGridViewColumn, C1DisplayColumn>();
        private bool _allowSort = true;
        private bool _allowUpdate = true;
        private MarqueeEnum _marqueeStyle = MarqueeEnum.HighlightRowRaiseCell;
        private int _defColWidth;

        public Frame()
        {
            // The grid binds its data source at once, also before it is placed on a form.
            BindingContext = new BindingContext();
            Columns = new C1DataColumnCollection(this);
            Splits = new SplitCollection(this);
            Style.Changed = ApplyGridStyles;
            Style.DefaultFont = () => Font;
            HeadingStyle.Changed = ApplyGridStyles;
            HeadingStyle.DefaultFont = () => ColumnHeadersDefaultCellStyle.Font ?? Font;
            HighLightRowStyle.Changed = ApplyMarquee;
            RowDivider.Changed = ApplyRowDivider;
            ApplyMarquee();
        }

        /// <summary>The grid's columns, in the order of the bound data.</summary>
        public new C1DataColumnCollection Columns { get; }

        /// <summary>The grid's one split and its display columns.</summary>
        public SplitCollection Splits { get; }

        public bool AllowSort
        {
            get { return _allowSort; }
            set
            {
                _allowSort = value;
                foreach (DataGridViewColumn column in base.Columns) ApplySortMode(column);
            }
        }

        /// <summary>False makes the grid read-only.</summary>
        public bool AllowUpdate
        {
            get { return _allowUpdate; }
            set
            {
                _allowUpdate = value;
                ReadOnly = !value;
            }
        }

        public bool AllowAddNew
        {
            get { return AllowUserToAddRows; }
            set { AllowUserToAddRows = value; }
        }

        public bool AllowDelete
        {
            get { return AllowUserToDeleteRows; }
            set { AllowUserToDeleteRows = value; }
        }

        public bool AllowColMove
        {
            get { return AllowUserToOrderColumns; }
            set { AllowUserToOrderColumns = value; }
        }

        /// <summary>False: the arrow keys do not move the current cell.</summary>
        public bool AllowArrows { get; set; } = true;

        /// <summary>Kept: rows are selected as the DataGridView selects them.</summary>
        public bool AllowRowSelect { get; set; } = true;

        /// <summary>Kept: the stand-in has no filter bar.</summary>
        public bool AllowFilter { get; set; }

        /// <summary>Kept: the stand-in has no filter bar.</summary>
        public bool FilterBar { get; set; }

        /// <summary>Show the column headers.</summary>
        public bool ColumnHeaders
        {
            get { return ColumnHeadersVisible; }
            set { ColumnHeadersVisible = value; }
        }

        /// <summary>Show the row selectors (row headers) at the left.</summary>
        public bool RecordSelectors
        {
            get { return RowHeadersVisible; }
            set { RowHeadersVisible = value; }
        }

        /// <summary>Width given to columns added from now on; 0 leaves the DataGridView's.</summary>
        public int DefColWidth
        {
            get { return _defColWidth; }
            set { _defColWidth = value; }
        }

        public MarqueeEnum MarqueeStyle
        {
            get { return _marqueeStyle; }
            set
            {
                _marqueeStyle = value;
                ApplyMarquee();
            }
        }

        /// <summary>Colours of the current row when MarqueeStyle highlights it.</summary>
        public GridStyle HighLightRowStyle { get; } = new GridStyle();

        /// <summary>Style of the cells: its alignment applies to every column.</summary>
        public GridStyle Style { get; } = new GridStyle();

        /// <summary>Style of the column headers.</summary>
        public GridStyle HeadingStyle { get; } = new GridStyle();

        public GridLines RowDivider { get; } = new GridLines();

        public Util.SBar VScrollBar { get; } = new Util.SBar();

        public Util.SBar HScrollBar { get; } = new Util.SBar();

        public VisualStyle VisualStyle { get; set; }

        public string GroupByCaption { get; set; }

        public List<Image> Images { get; } = new List<Image>();

        public PreviewInfo PreviewInfo { get; } = new PreviewInfo();

        public PrintInfo PrintInfo { get; } = new PrintInfo();

        /// <summary>The designer's saved layout: kept, not applied.</summary>
        public string PropBag { get; set; }

        public bool UseCompatibleTextRendering { get; set; }

        public SelectedColumnCollection SelectedCols => new SelectedColumnCollection(this);

        /// <summary>Index of the current row; -1 when there is none. Setting it moves the current cell there.</summary>
        public int Row
        {
            get { return CurrentCell?.RowIndex ?? -1; }
            set
            {
                if (value < 0 || value >= Rows.Count) return;
                var column = CurrentCell?.ColumnIndex ?? -1;
                if (column < 0 || !base.Columns[column].Visible)
                {
                    column = base.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Index).DefaultIfEmpty(-1).First();
                }
                if (column >= 0) CurrentCell = base[column, value];
            }
        }

        /// <summary>The value in row (a row of the grid as shown) and the named column.</summary>
        public object this[int row, string column]
        {
            get { return base[Columns.Find(column).Index, row].Value; }
            set { base[Columns.Find(column).Index, row].Value = value; }
        }

        public event ColEventHandler HeadClick;

        public event ColEventHandler ButtonClick;

        public event ErrorEventHandler Error;

        public event RowColChangeEventHandler RowColChange;

        public event CancelEventHandler SelChange;

        /// <summary>What part of the grid the client point (x, y) is on.</summary>
        public PointAtEnum PointAt(int x, int y)
        {
            switch (HitTest(x, y).Type)
            {
                case DataGridViewHitTestType.Cell:
                    return PointAtEnum.AtDataArea;
                case DataGridViewHitTestType.ColumnHeader:
                case DataGridViewHitTestType.TopLeftHeader:
                    return PointAtEnum.AtColumnHeader;
                case DataGridViewHitTestType.RowHeader:
                    return PointAtEnum.AtRowSelect;
                default:
                    return PointAtEnum.NotInGrid;
            }
        }

        /// <summary>Drops the columns and their settings, so the next DataSource makes them afresh.</summary>
        public void ClearFields()
        {
            DataSource = null;
            base.Columns.Clear();
            _columns.Clear();
            _fields.Clear();
        }

        private static string FieldOf(DataGridViewColumn column) =>
            string.IsNullOrEmpty(column.DataPropertyName) ? column.Name ?? "" : column.DataPropertyName;

        internal C1DisplayColumn ColumnFor(DataGridViewColumn column)
        {
            if (_columns.TryGetValue(column, out var display)) return display;
            if (!_fields.TryGetValue(FieldOf(column), out display))
            {
                display = new C1DisplayColumn(this, new C1DataColumn(this, column));
                _fields[FieldOf(column)] = display;
            }
            display.DataColumn.GridColumn = column;
            _columns[column] = display;
            return display;
        }

        internal DataGridViewColumnCollection GridColumns => base.Columns;

        private void ApplySortMode(DataGridViewColumn column)
        {
            column.SortMode = _allowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
        }

        private void ApplyGridStyles()
        {
            Style.ApplyTo(DefaultCellStyle);
            HeadingStyle.ApplyTo(ColumnHeadersDefaultCellStyle);
        }

        private void ApplyMarquee()
        {
            var style = DefaultCellStyle;
            if (_marqueeStyle == MarqueeEnum.NoMarquee)
            {
                // The current cell and row look like any other.
                SelectionMode = DataGridViewSelectionMode.CellSelect;
                style.SelectionBackColor = style.BackColor.IsEmpty ? SystemColors.Window : style.BackColor;
                style.SelectionForeColor = style.ForeColor.IsEmpty ? SystemColors.ControlText : style.ForeColor;
            }
            else
            {
                SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                style.SelectionBackColor = HighLightRowStyle.BackColor.IsEmpty ? SystemColors.Highlight : HighLightRowStyle.BackColor;
                style.SelectionForeColor = HighLightRowStyle.ForeColor.IsEmpty ? SystemColors.HighlightText : HighLightRowStyle.ForeColor;
            }
        }

        private void ApplyRowDivider()
        {
            CellBorderStyle = RowDivider.Style == LineStyleEnum.Inset
                ? DataGridViewCellBorderStyle.Sunken
                : DataGridViewCellBorderStyle.Single;
            if (!RowDivider.Color.IsEmpty) GridColor = RowDivider.Color;
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            ApplySortMode(e.Column);
            if (_defColWidth > 0) e.Column.Width = _defColWidth;
            // A column made again for a field the grid has settings for gets them back.
            if (_fields.ContainsKey(FieldOf(e.Column))) ColumnFor(e.Column).Apply();
        }

        protected override void OnColumnRemoved(DataGridViewColumnEventArgs e)
        {
            base.OnColumnRemoved(e);
            _columns.Remove(e.Column);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (!_columns.TryGetValue(base.Columns[e.ColumnIndex], out var display) || !display.ButtonText) return;

            // A button cell: the cell's background, then a button captioned with the cell's text.
            e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0);
            var rect = e.CellBounds;
            rect.Inflate(-2, -2);
            if (rect.Width > 0 && rect.Height > 0)
            {
                ControlPaint.DrawButton(e.Graphics, rect, ButtonState.Normal);
                TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font ?? Font, rect,
                    SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            e.Handled = true;
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (e.ColumnIndex >= 0) HeadClick?.Invoke(this, new ColEventArgs(e.ColumnIndex, ColumnFor(base.Columns[e.ColumnIndex])));
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (!_columns.TryGetValue(base.Columns[e.ColumnIndex], out var display) || !display.ButtonText) return;
            // The clicked row becomes the current row, so Row and the column's Value are the button's.
            CurrentCell = base[e.ColumnIndex, e.RowIndex];
            ButtonClick?.Invoke(this, new ColEventArgs(e.ColumnIndex, display));
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            if (Error == null)
            {
                base.OnDataError(displayErrorDialogIfNoHandler, e);
                return;
            }
            var args = new ErrorEventArgs(e.Exception);
            Error(this, args);
            // A handler that does not set Continue gets the DataGridView's own error message.
            base.OnDataError(!args.Continue, e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // DoubleClick carries the mouse position, as LatNavNet's handlers read it.
            if (!(e is MouseEventArgs))
            {
                var p = PointToClient(MousePosition);
                e = new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0);
            }
            base.OnDoubleClick(e);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            RowColChange?.Invoke(this, new RowColChangeEventArgs());
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            SelChange?.Invoke(this, new CancelEventArgs());
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (!AllowArrows && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right))
            {
                return true;
            }
            return base.ProcessDataGridViewKey(e);
        }
    }
}

namespace C1.Win.C1TrueDBGrid
{
    public class C1TrueDBGrid : BaseGrid.Frame
    {
    }

    /// <summary>
    /// The grid's columns. A name finds the column by caption, then by the bound field's name,
    /// first exactly and then ignoring case.
    /// </summary>
    public class C1DataColumnCollection : IEnumerable<C1DataColumn>
    {
        private readonly BaseGrid.Frame _grid;

        internal C1DataColumnCollection(BaseGrid.Frame grid)
        {
            _grid = grid;
        }

        public int Count => _grid.GridColumns.Count;

        public C1DataColumn this[int index] => _grid.ColumnFor(_grid.GridColumns[index]).DataColumn;

        public C1DataColumn this[string name] => _grid.ColumnFor(Find(name)).DataColumn;

        internal DataGridViewColumn Find(string name)
        {
            var columns = _grid.GridColumns.Cast<DataGridViewColumn>().ToList();
            foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                var column = columns.FirstOrDefault(c => string.Equals(c.HeaderText, name, comparison))
                             ?? columns.FirstOrDefault(c => string.Equals(c.DataPropertyName, name, comparison))
                             ?? columns.FirstOrDefault(c => string.Equals(c.Name, name, comparison));
                if (column != null) return column;
            }
            throw new ArgumentException($"The grid has no column '{name}'.", nameof(name));
        }

        public IEnumerator<C1DataColumn> GetEnumerator()
        {
            for (var i = 0; i < Count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class C1DisplayColumnCollection : IEnumerable<C1DisplayColumn>
    {
        private readonly BaseGrid.Frame _grid;

        internal C1DisplayColumnCollection(BaseGrid.Frame grid)
        {
            _grid = grid;
        }

        public int Count => _grid.GridColumns.Count;

        public C1DisplayColumn this[int index] => _grid.ColumnFor(_grid.GridColumns[index]);

        public C1DisplayColumn this[string name] => _grid.ColumnFor(_grid.Columns.Find(name));

        public IEnumerator<C1DisplayColumn> GetEnumerator()
        {
            for (var i = 0; i < Count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A view of the grid's columns; the grid has one split.</summary>
    public class Split
    {
        private readonly BaseGrid.Frame _grid;

        internal Split(BaseGrid.Frame grid)
        {
            _grid = grid;
            DisplayColumns = new C1DisplayColumnCollection(grid);
            CaptionStyle.DefaultFont = () => grid.Font;
            HeadingStyle.DefaultFont = () => grid.ColumnHeadersDefaultCellStyle.Font ?? grid.Font;
            HeadingStyle.Changed = () => HeadingStyle.ApplyTo(grid.ColumnHeadersDefaultCellStyle);
        }

        public C1DisplayColumnCollection DisplayColumns { get; }

        /// <summary>Style of the split's caption (the stand-in shows no caption).</summary>
        public GridStyle CaptionStyle { get; } = new GridStyle();

        public GridStyle HeadingStyle { get; } = new GridStyle();

        /// <summary>Height of the column headers in pixels.</summary>
        public int ColumnCaptionHeight
        {
            get { return _grid.ColumnHeadersHeight; }
            set
            {
                _grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                _grid.ColumnHeadersHeight = Math.Max(4, Math.Min(32768, value));
            }
        }
    }

    public class SplitCollection
    {
        private readonly Split _split;

        internal SplitCollection(BaseGrid.Frame grid)
        {
            _split = new Split(grid);
        }

        public Split this[int index]
        {
            get
            {
                if (index != 0) throw new ArgumentOutOfRangeException(nameof(index), "The grid has one split.");
                return _split;
            }
        }
    }

    /// <summary>The selected columns; Clear takes the selection off every column.</summary>
    public class SelectedColumnCollection
    {
        private readonly BaseGrid.Frame _grid;

        internal SelectedColumnCollection(BaseGrid.Frame grid)
        {
            _grid = grid;
        }

        public void Clear()
        {
            if (_grid.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect &&
                _grid.SelectionMode != DataGridViewSelectionMode.FullColumnSelect) return;
            foreach (DataGridViewColumn column in _grid.GridColumns) column.Selected = false;
        }
    }
}
