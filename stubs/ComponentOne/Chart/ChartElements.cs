// Stand-in for ComponentOne's C1.Win.C1Chart (commercial, not served): the chart's parts (area,
// axes, grids, plot area, margins, alarm zones, legend, header and styles) with only the members
// LatNavNet sets and reads. They hold settings; C1Chart draws from them and repaints when one of
// them changes.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace C1.Win.C1Chart
{
    public class Border
    {
        private BorderStyleEnum _borderStyle = BorderStyleEnum.None;
        private int _thickness = 1;
        private Color _color = Color.Black;

        internal Action Changed;

        public BorderStyleEnum BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Changed?.Invoke(); }
        }

        public int Thickness
        {
            get { return _thickness; }
            set { _thickness = value; Changed?.Invoke(); }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; Changed?.Invoke(); }
        }
    }

    public class Style
    {
        private Color _backColor = Color.Transparent;
        private Color _backColor2 = Color.Transparent;
        private Font _font;
        private Color _foreColor = Color.Black;
        private RotationEnum _rotation;
        private AlignHorzEnum _horizontalAlignment = AlignHorzEnum.Center;
        private AlignVertEnum _verticalAlignment;

        internal Action Changed;

        public Style()
        {
            Border.Changed = () => Changed?.Invoke();
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Changed?.Invoke(); }
        }

        /// <summary>Second colour of a gradient; kept, the stand-in fills with BackColor only.</summary>
        public Color BackColor2
        {
            get { return _backColor2; }
            set { _backColor2 = value; Changed?.Invoke(); }
        }

        public Border Border { get; } = new Border();

        /// <summary>Null means the chart control's font.</summary>
        public Font Font
        {
            get { return _font; }
            set { _font = value; Changed?.Invoke(); }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Changed?.Invoke(); }
        }

        public RotationEnum Rotation
        {
            get { return _rotation; }
            set { _rotation = value; Changed?.Invoke(); }
        }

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
    }

    /// <summary>Extra space, in pixels, between the chart's edge and its plot area.</summary>
    public class Margins
    {
        private int _left;
        private int _top;
        private int _right;
        private int _bottom;

        internal Action Changed;

        public int Left
        {
            get { return _left; }
            set { _left = value; Changed?.Invoke(); }
        }

        public int Top
        {
            get { return _top; }
            set { _top = value; Changed?.Invoke(); }
        }

        public int Right
        {
            get { return _right; }
            set { _right = value; Changed?.Invoke(); }
        }

        public int Bottom
        {
            get { return _bottom; }
            set { _bottom = value; Changed?.Invoke(); }
        }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
            Changed?.Invoke();
        }
    }

    public class Area
    {
        internal Area(C1Chart chart)
        {
            AxisX = new Axis(chart, AxisKind.X);
            AxisY = new Axis(chart, AxisKind.Y) { Compass = CompassEnum.W };
            AxisY2 = new Axis(chart, AxisKind.Y2) { Compass = CompassEnum.E, Visible = false };
            PlotArea = new PlotArea(chart);
            Margins.Changed = chart.Changed;
            Style.Changed = chart.Changed;
        }

        public Axis AxisX { get; }

        public Axis AxisY { get; }

        public Axis AxisY2 { get; }

        public IEnumerable<Axis> Axes => new[] { AxisX, AxisY, AxisY2 };

        public PlotArea PlotArea { get; }

        public Margins Margins { get; } = new Margins();

        public Style Style { get; } = new Style();
    }

    public class PlotArea
    {
        private readonly C1Chart _chart;
        private Color _backColor = Color.White;
        private bool _useAntiAlias;

        internal PlotArea(C1Chart chart)
        {
            _chart = chart;
            AlarmZones = new AlarmZonesCollection(chart);
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; _chart.Changed(); }
        }

        public bool UseAntiAlias
        {
            get { return _useAntiAlias; }
            set { _useAntiAlias = value; _chart.Changed(); }
        }

        public AlarmZonesCollection AlarmZones { get; }
    }

    public class ChartGridStyle
    {
        private bool _visible;
        private LinePatternEnum _pattern;
        private int _thickness;
        private Color _color = Color.LightGray;
        private bool _autoSpace = true;
        private double _spacing;

        internal Action Changed;

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed?.Invoke(); }
        }

        public LinePatternEnum Pattern
        {
            get { return _pattern; }
            set { _pattern = value; Changed?.Invoke(); }
        }

        /// <summary>Line width in pixels; 0 draws the thinnest line.</summary>
        public int Thickness
        {
            get { return _thickness; }
            set { _thickness = value; Changed?.Invoke(); }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; Changed?.Invoke(); }
        }

        /// <summary>True: lines at the axis' tick spacing; false: every Spacing data units.</summary>
        public bool AutoSpace
        {
            get { return _autoSpace; }
            set { _autoSpace = value; Changed?.Invoke(); }
        }

        public double Spacing
        {
            get { return _spacing; }
            set
            {
                _spacing = value;
                _autoSpace = false;
                Changed?.Invoke();
            }
        }

        /// <summary>Kept; grid lines have no joins to limit.</summary>
        public float MiterLimit { get; set; }
    }

    public class ValueLabel
    {
        public double NumericValue { get; set; }

        public string Text { get; set; }
    }

    public class ValueLabelsCollection : Collection<ValueLabel>
    {
        internal Action Changed;

        protected override void InsertItem(int index, ValueLabel item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }

    internal enum AxisKind
    {
        X,
        Y,
        Y2
    }

    /// <summary>
    /// One axis. With AutoMin/AutoMax its range follows the data of the chart groups on it;
    /// setting Min, Max or SetMinMax fixes it. Ticks, labels and grid lines fall on multiples of
    /// their spacing counted from Origin.
    /// </summary>
    public class Axis
    {
        private readonly C1Chart _chart;
        private double _min;
        private double _max = 10;
        private double _origin;
        private bool _visible = true;
        private bool _reversed;
        private bool _autoMajor = true;
        private double _unitMajor;
        private double _unitMinor;
        private TickLabelsEnum _tickLabels;
        private AnnotationMethodEnum _annoMethod;
        private string _annoFormatString;
        private StringAlignment _alignment = StringAlignment.Center;
        private Font _font;
        private Color _foreColor = Color.Black;
        private string _text;
        private CompassEnum _compass;
        private RotationEnum _rotation;
        private int _thickness = 1;
        private bool _onTop;

        internal Axis(C1Chart chart, AxisKind kind)
        {
            _chart = chart;
            Kind = kind;
            GridMajor.Changed = chart.Changed;
            GridMinor.Changed = chart.Changed;
            ValueLabels.Changed = chart.Changed;
        }

        internal AxisKind Kind { get; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; _chart.Changed(); }
        }

        public double Min
        {
            get { return AutoMin ? _chart.DataMin(Kind, _min) : _min; }
            set
            {
                _min = value;
                AutoMin = false;
                _chart.Changed();
            }
        }

        public double Max
        {
            get { return AutoMax ? _chart.DataMax(Kind, _max) : _max; }
            set
            {
                _max = value;
                AutoMax = false;
                _chart.Changed();
            }
        }

        public double Origin
        {
            get { return _origin; }
            set { _origin = value; _chart.Changed(); }
        }

        public bool Reversed
        {
            get { return _reversed; }
            set { _reversed = value; _chart.Changed(); }
        }

        public bool AutoMin { get; set; } = true;

        public bool AutoMax { get; set; } = true;

        public bool AutoOrigin { get; set; } = true;

        public bool AutoMajor
        {
            get { return _autoMajor; }
            set { _autoMajor = value; _chart.Changed(); }
        }

        public bool AutoMinor { get; set; } = true;

        public double UnitMajor
        {
            get { return _unitMajor; }
            set
            {
                _unitMajor = value;
                _autoMajor = false;
                _chart.Changed();
            }
        }

        public double UnitMinor
        {
            get { return _unitMinor; }
            set { _unitMinor = value; _chart.Changed(); }
        }

        public ChartGridStyle GridMajor { get; } = new ChartGridStyle();

        public ChartGridStyle GridMinor { get; } = new ChartGridStyle();

        public TickLabelsEnum TickLabels
        {
            get { return _tickLabels; }
            set { _tickLabels = value; _chart.Changed(); }
        }

        /// <summary>Kept; the stand-in draws major tick marks only.</summary>
        public TickMarksEnum TickMinor { get; set; }

        public AnnotationMethodEnum AnnoMethod
        {
            get { return _annoMethod; }
            set { _annoMethod = value; _chart.Changed(); }
        }

        public FormatEnum AnnoFormat { get; set; }

        /// <summary>.NET numeric format of the tick labels ("0" for whole numbers); empty gives "G".</summary>
        public string AnnoFormatString
        {
            get { return _annoFormatString; }
            set { _annoFormatString = value; _chart.Changed(); }
        }

        public ValueLabelsCollection ValueLabels { get; } = new ValueLabelsCollection();

        /// <summary>Where the title sits along the axis.</summary>
        public StringAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; _chart.Changed(); }
        }

        /// <summary>Unset, the chart control's font (as C1's axes inherit it).</summary>
        public Font Font
        {
            get { return _font ?? _chart.Font; }
            set { _font = value; _chart.Changed(); }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; _chart.Changed(); }
        }

        /// <summary>The axis title.</summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; _chart.Changed(); }
        }

        /// <summary>For Y axes: W puts the axis on the left, E on the right. The X axis is at the bottom.</summary>
        public CompassEnum Compass
        {
            get { return _compass; }
            set { _compass = value; _chart.Changed(); }
        }

        /// <summary>Rotation of the title.</summary>
        public RotationEnum Rotation
        {
            get { return _rotation; }
            set { _rotation = value; _chart.Changed(); }
        }

        /// <summary>Width of the axis line and ticks; 0 draws no line.</summary>
        public int Thickness
        {
            get { return _thickness; }
            set { _thickness = value; _chart.Changed(); }
        }

        /// <summary>Draw this axis' major grid over the data instead of under it.</summary>
        public bool OnTop
        {
            get { return _onTop; }
            set { _onTop = value; _chart.Changed(); }
        }

        public void SetMinMax(double min, double max)
        {
            _min = min;
            _max = max;
            AutoMin = false;
            AutoMax = false;
            _chart.Changed();
        }

        /// <summary>The rectangle, in chart pixels, that the axis (line, ticks, labels, title) takes up.</summary>
        public Rectangle GetAxisRect()
        {
            return _chart.GetLayout().AxisRect(this);
        }

        /// <summary>Spacing of ticks: UnitMajor when set, otherwise a round step of about a fifth of the range.</summary>
        internal double MajorStep(double min, double max)
        {
            var range = Math.Abs(max - min);
            if (!AutoMajor && UnitMajor > 0 && range / UnitMajor <= 500) return UnitMajor;
            return NiceStep(range / 5);
        }

        internal double MajorGridStep(double min, double max)
        {
            var range = Math.Abs(max - min);
            if (!GridMajor.AutoSpace && GridMajor.Spacing > 0 && range / GridMajor.Spacing <= 500) return GridMajor.Spacing;
            return MajorStep(min, max);
        }

        internal double MinorGridStep(double min, double max)
        {
            var range = Math.Abs(max - min);
            var step = !GridMinor.AutoSpace && GridMinor.Spacing > 0 ? GridMinor.Spacing : UnitMinor;
            if (step > 0 && range / step <= 1000) return step;
            return MajorGridStep(min, max) / 5;
        }

        internal static double NiceStep(double rough)
        {
            if (rough <= 0 || double.IsNaN(rough) || double.IsInfinity(rough)) return 1;
            var power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            var f = rough / power;
            var nice = f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10;
            return nice * power;
        }

        /// <summary>Multiples of step counted from Origin that fall inside min..max.</summary>
        internal IEnumerable<double> StepsIn(double min, double max, double step)
        {
            var lo = Math.Min(min, max);
            var hi = Math.Max(min, max);
            if (step <= 0 || double.IsNaN(step) || double.IsInfinity(step) || (hi - lo) / step > 1000) yield break;
            var eps = step * 1e-9;
            var k = Math.Ceiling((lo - Origin - eps) / step);
            for (var v = Origin + k * step; v <= hi + eps; v = Origin + (++k) * step)
            {
                yield return Math.Abs(v) < eps ? 0 : v;
            }
        }

        /// <summary>Tick values with their label text, as AnnoMethod asks.</summary>
        internal List<KeyValuePair<double, string>> TickLabelsFor(double min, double max)
        {
            var lo = Math.Min(min, max);
            var hi = Math.Max(min, max);
            if (AnnoMethod == AnnotationMethodEnum.ValueLabels)
            {
                return ValueLabels.Where(v => v.NumericValue >= lo && v.NumericValue <= hi)
                    .Select(v => new KeyValuePair<double, string>(v.NumericValue, v.Text ?? ""))
                    .ToList();
            }
            var format = string.IsNullOrEmpty(AnnoFormatString) ? "G" : AnnoFormatString;
            return StepsIn(min, max, MajorStep(min, max))
                .Select(v => new KeyValuePair<double, string>(v, v.ToString(format)))
                .ToList();
        }
    }

    public class AlarmZone
    {
        private int _groupIndex;
        private Color _backColor = Color.LightGray;
        private bool _visible = true;

        internal Action Changed;

        public AlarmZone()
        {
            PolygonData.PointData.Changed = () => Changed?.Invoke();
        }

        public int GroupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; Changed?.Invoke(); }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Changed?.Invoke(); }
        }

        public AlarmZoneShapeEnum Shape { get; set; }

        public PolygonData PolygonData { get; } = new PolygonData();

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed?.Invoke(); }
        }
    }

    public class PolygonData
    {
        /// <summary>The polygon's corners in data coordinates (PointF values).</summary>
        public ChartDataArray PointData { get; } = new ChartDataArray();
    }

    public class AlarmZonesCollection : IEnumerable<AlarmZone>
    {
        private readonly C1Chart _chart;
        private readonly List<AlarmZone> _zones = new List<AlarmZone>();

        internal AlarmZonesCollection(C1Chart chart)
        {
            _chart = chart;
        }

        public AlarmZone AddNewZone()
        {
            var zone = new AlarmZone { Changed = _chart.Changed };
            _zones.Add(zone);
            _chart.Changed();
            return zone;
        }

        public void Clear()
        {
            _zones.Clear();
            _chart.Changed();
        }

        public IEnumerator<AlarmZone> GetEnumerator() => _zones.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A box listing the series that have LegendEntry set, each with its line and symbol.</summary>
    public class Legend
    {
        private readonly C1Chart _chart;
        private bool _visible;
        private CompassEnum _compass = CompassEnum.E;

        internal Legend(C1Chart chart)
        {
            _chart = chart;
            Style.Changed = chart.Changed;
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; _chart.Changed(); }
        }

        /// <summary>North puts the legend above the plot, E right of it, W left of it.</summary>
        public CompassEnum Compass
        {
            get { return _compass; }
            set { _compass = value; _chart.Changed(); }
        }

        public Style Style { get; } = new Style { BackColor = Color.White };

        /// <summary>
        /// True when (x, y) is on the legend's entry for a series: gives that series' group and
        /// index in the group's SeriesList.
        /// </summary>
        public bool SeriesFromCoord(int x, int y, ref int groupIndex, ref int seriesIndex)
        {
            foreach (var entry in _chart.GetLayout().LegendEntries)
            {
                if (entry.Bounds.Contains(x, y))
                {
                    groupIndex = entry.GroupIndex;
                    seriesIndex = entry.SeriesIndex;
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>The chart's header; LatNavNet sets its style only, and no header text is drawn.</summary>
    public class Title
    {
        public Style Style { get; } = new Style();
    }
}
