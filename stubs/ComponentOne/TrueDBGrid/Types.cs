// Stand-in for ComponentOne's C1.Win.C1TrueDBGrid (commercial, not served): the enumerations,
// event arguments, styles and column objects of the grid, with only the members LatNavNet uses.
// Columns and styles act on the WinForms DataGridView underneath (see C1TrueDBGrid.cs).

using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    public enum VisualStyle
    {
        Classic,
        Office2010Silver
    }

    public enum AlignHorzEnum
    {
        Near,
        Center,
        Far
    }

    public enum AlignVertEnum
    {
        Center
    }

    /// <summary>Lines between rows: Single and Double give plain lines, Inset sunken ones.</summary>
    public enum LineStyleEnum
    {
        Single,
        Double,
        Inset
    }

    /// <summary>How the current row shows: highlighted (HighLightRowStyle colours) or not at all.</summary>
    public enum MarqueeEnum
    {
        HighlightRowRaiseCell,
        NoMarquee
    }

    public enum ScrollBarStyleEnum
    {
        Automatic,
        HighlightArrow
    }

    public enum PointAtEnum
    {
        NotInGrid,
        AtDataArea,
        AtColumnHeader,
        AtRowSelect
    }

    public delegate void ColEventHandler(object sender, ColEventArgs e);

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public delegate void RowColChangeEventHandler(object sender, RowColChangeEventArgs e);

    public delegate void CancelEventHandler(object sender, CancelEventArgs e);

    public class ColEventArgs : EventArgs
    {
        public ColEventArgs(int colIndex, C1DisplayColumn column)
        {
            ColIndex = colIndex;
            Column = column;
        }

        /// <summary>Index of the column in the grid's Columns.</summary>
        public int ColIndex { get; }

        public C1DisplayColumn Column { get; }
    }

    /// <summary>A data error of the grid. Continue set by the handler carries on without throwing.</summary>
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool Continue { get; set; }
    }

    public class RowColChangeEventArgs : EventArgs
    {
    }

    /// <summary>Raised after the selection changed; Cancel is kept and does not undo it.</summary>
    public class CancelEventArgs : System.ComponentModel.CancelEventArgs
    {
    }

    /// <summary>A filter condition of the grid's filter bar (LatNavNet only names the type).</summary>
    public class FilterInfo
    {
    }

    public class GridStyle
    {
        private Font _font;
        private AlignHorzEnum _horizontalAlignment = AlignHorzEnum.Near;
        private AlignVertEnum _verticalAlignment = AlignVertEnum.Center;
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;

        internal Action Changed;

        /// <summary>The font used when none is set (the grid's).</summary>
        internal Func<Font> DefaultFont;

        /// <summary>The style's font; the grid's font until one is set.</summary>
        public Font Font
        {
            get { return _font ?? DefaultFont?.Invoke() ?? Control.DefaultFont; }
            set { _font = value; Changed?.Invoke(); }
        }

        internal bool HasFont => _font != null;

        public AlignHorzEnum HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; Changed?.Invoke(); }
        }

        public AlignVertEnum VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; Changed?.Invoke(); }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Changed?.Invoke(); }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Changed?.Invoke(); }
        }

        internal DataGridViewContentAlignment Alignment
        {
            get
            {
                switch (HorizontalAlignment)
                {
                    case AlignHorzEnum.Center: return DataGridViewContentAlignment.MiddleCenter;
                    case AlignHorzEnum.Far: return DataGridViewContentAlignment.MiddleRight;
                    default: return DataGridViewContentAlignment.MiddleLeft;
                }
            }
        }

        /// <summary>Puts the style's alignment, and its font when one is set, on a cell style.</summary>
        internal void ApplyTo(DataGridViewCellStyle style)
        {
            style.Alignment = Alignment;
            if (HasFont) style.Font = Font;
        }
    }

    public class GridLines
    {
        private LineStyleEnum _style;
        private Color _color = Color.Empty;

        internal Action Changed;

        public LineStyleEnum Style
        {
            get { return _style; }
            set { _style = value; Changed?.Invoke(); }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; Changed?.Invoke(); }
        }
    }

    /// <summary>Print settings of the grid: kept, the stand-in does not print.</summary>
    public class PrintInfo
    {
        public System.Drawing.Printing.PageSettings PageSettings { get; set; }
    }

    /// <summary>Print preview settings of the grid: kept, the stand-in has no preview.</summary>
    public class PreviewInfo
    {
        public Point Location { get; set; }

        public Size Size { get; set; }

        public double ZoomFactor { get; set; }
    }

    /// <summary>
    /// A column's data side: caption, number format and the value in the current row. Index 0 is
    /// the first column of the bound table. The settings are kept, so they come back on the
    /// column when the grid makes its columns again for the same field.
    /// </summary>
    public class C1DataColumn
    {
        private readonly BaseGrid.Frame _grid;
        private string _caption;
        private string _numberFormat;

        internal C1DataColumn(BaseGrid.Frame grid, DataGridViewColumn column)
        {
            _grid = grid;
            GridColumn = column;
        }

        /// <summary>The DataGridView column this column shows in now.</summary>
        internal DataGridViewColumn GridColumn { get; set; }

        public string Caption
        {
            get { return GridColumn.HeaderText; }
            set
            {
                _caption = value;
                GridColumn.HeaderText = value;
            }
        }

        /// <summary>The name of the bound table's field that the column shows.</summary>
        public string DataField => GridColumn.DataPropertyName;

        /// <summary>.NET format of the column's values, as "0.00".</summary>
        public string NumberFormat
        {
            get { return GridColumn.DefaultCellStyle.Format; }
            set
            {
                _numberFormat = value;
                GridColumn.DefaultCellStyle.Format = value;
            }
        }

        /// <summary>The column's value in the grid's current row; null when there is no current row.</summary>
        public object Value
        {
            get
            {
                var row = _grid.Row;
                return row < 0 ? null : _grid.Rows[row].Cells[GridColumn.Index].Value;
            }
            set
            {
                var row = _grid.Row;
                if (row >= 0) _grid.Rows[row].Cells[GridColumn.Index].Value = value;
            }
        }

        internal void Apply()
        {
            if (_caption != null) GridColumn.HeaderText = _caption;
            if (_numberFormat != null) GridColumn.DefaultCellStyle.Format = _numberFormat;
        }
    }

    /// <summary>A column's display side in a split: visibility, width, styles and buttons.</summary>
    public class C1DisplayColumn
    {
        private readonly BaseGrid.Frame _grid;
        private bool? _visible;
        private int? _width;
        private bool _styled;
        private bool _buttonText;

        internal C1DisplayColumn(BaseGrid.Frame grid, C1DataColumn dataColumn)
        {
            _grid = grid;
            DataColumn = dataColumn;
            Style.Changed = OnStyleChanged;
            HeadingStyle.Changed = OnStyleChanged;
            Style.DefaultFont = () => _grid.Font;
            HeadingStyle.DefaultFont = () => _grid.ColumnHeadersDefaultCellStyle.Font ?? _grid.Font;
        }

        public C1DataColumn DataColumn { get; }

        private DataGridViewColumn GridColumn => DataColumn.GridColumn;

        public bool Visible
        {
            get { return GridColumn.Visible; }
            set
            {
                _visible = value;
                GridColumn.Visible = value;
            }
        }

        public int Width
        {
            get { return GridColumn.Width; }
            set
            {
                _width = value;
                GridColumn.Width = Math.Max(value, GridColumn.MinimumWidth);
            }
        }

        public GridStyle Style { get; } = new GridStyle();

        public GridStyle HeadingStyle { get; } = new GridStyle();

        /// <summary>True draws the column's cells as buttons captioned with their values; a click raises ButtonClick.</summary>
        public bool ButtonText
        {
            get { return _buttonText; }
            set
            {
                _buttonText = value;
                _grid.InvalidateColumn(GridColumn.Index);
            }
        }

        /// <summary>Kept: button cells are always drawn as buttons.</summary>
        public bool ButtonAlways { get; set; }

        private void OnStyleChanged()
        {
            _styled = true;
            ApplyStyles();
        }

        private void ApplyStyles()
        {
            Style.ApplyTo(GridColumn.DefaultCellStyle);
            HeadingStyle.ApplyTo(GridColumn.HeaderCell.Style);
        }

        /// <summary>Puts every setting made so far on the DataGridView column.</summary>
        internal void Apply()
        {
            DataColumn.Apply();
            if (_visible.HasValue) GridColumn.Visible = _visible.Value;
            if (_width.HasValue) GridColumn.Width = Math.Max(_width.Value, GridColumn.MinimumWidth);
            if (_styled) ApplyStyles();
        }
    }
}

namespace C1.Win.C1TrueDBGrid.Util
{
    /// <summary>A scroll bar setting of the grid; the DataGridView shows its scroll bars as needed.</summary>
    public class SBar
    {
        public ScrollBarStyleEnum Style { get; set; }
    }
}
