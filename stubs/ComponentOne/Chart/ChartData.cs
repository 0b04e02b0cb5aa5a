// Stand-in for ComponentOne's C1.Win.C1Chart (commercial, not served): chart groups, their data
// and series, with only the members LatNavNet calls. A group converts between pixels and its data
// coordinates through the axes and the plot rectangle C1Chart lays out.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace C1.Win.C1Chart
{
    /// <summary>Values of one coordinate of a series (or the corners of a polygon).</summary>
    public class ChartDataArray
    {
        private object[] _values = new object[0];

        internal Action Changed;

        internal int Length => _values.Length;

        public object this[int index] => _values[index];

        /// <summary>Replaces the values with a copy of the given array's.</summary>
        public void CopyDataIn(object data)
        {
            if (data == null)
            {
                _values = new object[0];
            }
            else
            {
                var array = data as Array ?? throw new ArgumentException("CopyDataIn takes an array.", nameof(data));
                var values = new object[array.Length];
                var i = 0;
                foreach (var v in array) values[i++] = v;
                _values = values;
            }
            Changed?.Invoke();
        }

        /// <summary>The value at index as a double; NaN where it is missing or not a number.</summary>
        internal double GetDouble(int index)
        {
            var v = _values[index];
            if (v == null || v is DBNull || v is PointF) return double.NaN;
            try
            {
                return Convert.ToDouble(v);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                return double.NaN;
            }
        }

        internal PointF GetPoint(int index)
        {
            return _values[index] is PointF p ? p : new PointF(float.NaN, float.NaN);
        }
    }

    public class ChartLineStyle
    {
        private LinePatternEnum _pattern;
        private int _thickness = 1;
        private Color _color = Color.Black;

        internal Action Changed;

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
    }

    public class ChartSymbolStyle
    {
        private SymbolShapeEnum _shape;
        private int _size = 5;
        private Color _color = Color.Black;

        internal Action Changed;

        public SymbolShapeEnum Shape
        {
            get { return _shape; }
            set { _shape = value; Changed?.Invoke(); }
        }

        /// <summary>Symbol size in pixels; 0 draws none.</summary>
        public int Size
        {
            get { return _size; }
            set { _size = value; Changed?.Invoke(); }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; Changed?.Invoke(); }
        }
    }

    /// <summary>One curve: X and Y values drawn as lines and/or symbols in its colour.</summary>
    public class ChartDataSeries
    {
        private string _label;
        private bool _legendEntry = true;
        private SeriesDisplayEnum _display;

        public ChartDataSeries()
        {
            X.Changed = OnChanged;
            Y.Changed = OnChanged;
            LineStyle.Changed = OnChanged;
            SymbolStyle.Changed = OnChanged;
        }

        /// <summary>The chart whose series list holds this series.</summary>
        internal C1Chart Chart { get; set; }

        public ChartDataArray X { get; } = new ChartDataArray();

        public ChartDataArray Y { get; } = new ChartDataArray();

        /// <summary>Text of the series' legend entry.</summary>
        public string Label
        {
            get { return _label; }
            set { _label = value; OnChanged(); }
        }

        public ChartLineStyle LineStyle { get; } = new ChartLineStyle();

        public ChartSymbolStyle SymbolStyle { get; } = new ChartSymbolStyle();

        /// <summary>Kept; the stand-in joins the points with straight segments for every fit.</summary>
        public FitTypeEnum FitType { get; set; }

        public bool LegendEntry
        {
            get { return _legendEntry; }
            set { _legendEntry = value; OnChanged(); }
        }

        public SeriesDisplayEnum Display
        {
            get { return _display; }
            set { _display = value; OnChanged(); }
        }

        public object Tag { get; set; }

        internal int PointCount => Math.Min(X.Length, Y.Length);

        private void OnChanged()
        {
            Chart?.Changed();
        }
    }

    public class ChartDataSeriesCollection : IEnumerable<ChartDataSeries>
    {
        private readonly C1Chart _chart;
        private readonly List<ChartDataSeries> _series = new List<ChartDataSeries>();

        internal ChartDataSeriesCollection(C1Chart chart)
        {
            _chart = chart;
        }

        public int Count => _series.Count;

        public ChartDataSeries this[int index] => _series[index];

        public void Add(ChartDataSeries series)
        {
            _series.Add(series);
            series.Chart = _chart;
            _chart.Changed();
        }

        public void Remove(ChartDataSeries series)
        {
            if (!_series.Remove(series)) return;
            if (series.Chart == _chart) series.Chart = null;
            _chart.Changed();
        }

        public int IndexOf(ChartDataSeries series)
        {
            return _series.IndexOf(series);
        }

        public IEnumerator<ChartDataSeries> GetEnumerator() => _series.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ChartData
    {
        internal ChartData(C1Chart chart)
        {
            SeriesList = new ChartDataSeriesCollection(chart);
        }

        public ChartDataSeriesCollection SeriesList { get; }

        public ChartDataSeries this[int index] => SeriesList[index];

        /// <summary>Points with this X or Y value are not drawn (a gap in the line).</summary>
        public double Hole { get; set; } = double.MaxValue;

        internal bool HasData => SeriesList.Any(s => Enumerable.Range(0, s.PointCount)
            .Any(i => IsValid(s.X.GetDouble(i)) && IsValid(s.Y.GetDouble(i))));

        public double MinX => Extent(true, Enumerable.Min);

        public double MaxX => Extent(true, Enumerable.Max);

        public double MinY => Extent(false, Enumerable.Min);

        public double MaxY => Extent(false, Enumerable.Max);

        internal bool IsValid(double v)
        {
            return !double.IsNaN(v) && !double.IsInfinity(v) && v != Hole;
        }

        /// <summary>
        /// The X (or Y) values of all valid points of all series, reduced with pick; 0 without data.
        /// </summary>
        private double Extent(bool x, Func<IEnumerable<double>, double> pick)
        {
            var values = new List<double>();
            foreach (var series in SeriesList)
            {
                for (var i = 0; i < series.PointCount; i++)
                {
                    var vx = series.X.GetDouble(i);
                    var vy = series.Y.GetDouble(i);
                    if (IsValid(vx) && IsValid(vy)) values.Add(x ? vx : vy);
                }
            }
            return values.Count == 0 ? 0 : pick(values);
        }
    }

    public class ChartGroup
    {
        private readonly C1Chart _chart;

        internal ChartGroup(C1Chart chart, int index)
        {
            _chart = chart;
            Index = index;
            ChartData = new ChartData(chart);
        }

        internal int Index { get; }

        public Chart2DTypeEnum ChartType { get; set; }

        public bool Stacked { get; set; }

        public ChartData ChartData { get; }

        /// <summary>Group 0 is drawn against the Y axis, the others against Y2.</summary>
        internal Axis YAxis => Index == 0 ? _chart.ChartArea.AxisY : _chart.ChartArea.AxisY2;

        /// <summary>Pixel (x, y) to data coordinates; true when the pixel is inside the data area.</summary>
        public bool CoordToDataCoord(int x, int y, ref double dataX, ref double dataY)
        {
            var layout = _chart.GetLayout();
            dataX = layout.ToDataX(x);
            dataY = layout.ToDataY(YAxis, y);
            return layout.Plot.Contains(x, y);
        }

        /// <summary>Data coordinates to a pixel; true when the pixel is inside the data area.</summary>
        public bool DataCoordToCoord(double dataX, double dataY, ref float x, ref float y)
        {
            var layout = _chart.GetLayout();
            x = layout.ToPixelX(dataX);
            y = layout.ToPixelY(YAxis, dataY);
            return layout.Plot.Contains((int)x, (int)y);
        }

        /// <summary>
        /// The shown data point nearest to pixel (x, y) along the Y axis (the only focus callers
        /// use): each shown series offers its point nearest in x, and the one with the smallest
        /// distance in y, the cursor's distance to the curve, wins. Gives its series index in
        /// SeriesList, its point index and that distance in pixels; false when no shown series has
        /// a point.
        /// </summary>
        public bool CoordToDataIndex(int x, int y, CoordinateFocusEnum focus, ref int seriesIndex, ref int pointIndex, ref int distance)
        {
            var layout = _chart.GetLayout();
            var best = double.MaxValue;
            var found = false;
            for (var s = 0; s < ChartData.SeriesList.Count; s++)
            {
                var series = ChartData.SeriesList[s];
                if (series.Display == SeriesDisplayEnum.Hidden) continue;
                var nearest = Tuple.Create(double.MaxValue, double.MaxValue);
                var point = -1;
                for (var p = 0; p < series.PointCount; p++)
                {
                    var dx = series.X.GetDouble(p);
                    var dy = series.Y.GetDouble(p);
                    if (!ChartData.IsValid(dx) || !ChartData.IsValid(dy)) continue;
                    var key = Tuple.Create((double)Math.Abs(layout.ToPixelX(dx) - x), (double)Math.Abs(layout.ToPixelY(YAxis, dy) - y));
                    if (((IComparable)key).CompareTo(nearest) < 0)
                    {
                        nearest = key;
                        point = p;
                    }
                }
                if (point >= 0 && nearest.Item2 < best)
                {
                    best = nearest.Item2;
                    seriesIndex = s;
                    pointIndex = point;
                    found = true;
                }
            }
            if (found) distance = (int)Math.Round(Math.Min(best, int.MaxValue));
            return found;
        }
    }

    public class ChartGroupsCollection : IEnumerable<ChartGroup>
    {
        private readonly ChartGroup[] _groups;

        internal ChartGroupsCollection(C1Chart chart)
        {
            _groups = new[] { new ChartGroup(chart, 0), new ChartGroup(chart, 1) };
        }

        public int Count => _groups.Length;

        public ChartGroup this[int index] => _groups[index];

        public ChartGroup Group0 => _groups[0];

        public IEnumerator<ChartGroup> GetEnumerator() => ((IEnumerable<ChartGroup>)_groups).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
