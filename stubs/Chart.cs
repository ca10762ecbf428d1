// System.Windows.Forms.DataVisualization.Charting の代わり（Mono のものは NotImplementedException を
// 投げ、NuGet にもないため）。FormPyramid とその Designer が使うメンバーだけ。
// 読み込んだ点（DBNull の点は空の点）を、有効な系列ごとの縦棒として軸の題・凡例とともに描き、マウスの下の棒を探す。
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Axis { public string Title { get; set; } = ""; }

    public class ChartArea
    {
        public string Name { get; set; } = "";
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Legend { public string Name { get; set; } = ""; }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
        /// <summary>DBNull を読み込んだ点。描かず、棒の場所もとらない。</summary>
        public bool IsEmpty { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        internal Action Changed = () => { };

        /// <summary>X と Y の値を、データソース（同じ DataReader でもよい）の列から読み込む。DBNull の点は空の点になる。</summary>
        public void DataBindXY(IEnumerable xValue, string xField, IEnumerable yValue, string yField)
        {
            Clear();
            IEnumerator ys = ReferenceEquals(xValue, yValue) ? null : yValue.GetEnumerator();
            foreach (IDataRecord x in xValue)
            {
                IDataRecord y = x;
                if (ys != null) { ys.MoveNext(); y = (IDataRecord)ys.Current; }
                if (x[xField] is DBNull || y[yField] is DBNull) Add(new DataPoint { IsEmpty = true });
                else Add(new DataPoint { XValue = Convert.ToDouble(x[xField]), YValues = new[] { Convert.ToDouble(y[yField]) } });
            }
            Changed();
        }
    }

    public class Series
    {
        bool enabled = true;
        internal Action Changed = () => { };

        public string Name { get; set; } = "";
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public bool Enabled { get => enabled; set { enabled = value; Changed(); } }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : List<Series>
    {
        public Series this[string name] => this.First(s => s.Name == name);
    }

    public class HitTestResult
    {
        public int PointIndex { get; internal set; } = -1;
        public Series Series { get; internal set; }
        public object Object { get; internal set; }
    }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] Palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod };
        readonly List<(RectangleF Rect, Series Series, int Index)> bars = new List<(RectangleF, Series, int)>();

        public List<ChartArea> ChartAreas { get; } = new List<ChartArea>();
        public List<Legend> Legends { get; } = new List<Legend>();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public void BeginInit() { }

        public void EndInit()
        {
            // In this stub, only series present when EndInit runs get their Changed hooks pointed
            // at Invalidate. Series added later, or a chart never initialised, do not repaint on
            // new data, unlike the library's chart, which redraws when its data changes.
            foreach (var s in Series) s.Points.Changed = s.Changed = Invalidate;
        }

        /// <summary>
        /// This stub hit-tests only the bars drawn by the last paint. Before the first paint, or
        /// anywhere outside a bar, PointIndex stays -1 and Series and Object stay null. The
        /// library's HitTest also reports axes, legends and other chart elements.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            var result = new HitTestResult();
            foreach (var bar in bars.Where(b => b.Series.Enabled && b.Rect.Contains(x, y)))
            {
                result.PointIndex = bar.Index;
                result.Series = bar.Series;
                result.Object = bar.Series.Points[bar.Index];
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            bars.Clear();
            var shown = Series.Where(s => s.Enabled).ToList();
            var area = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
            var plot = new RectangleF(50, 10, Width - 150, Height - 60);
            if (plot.Width <= 0 || plot.Height <= 0) return;

            var points = shown.SelectMany(s => s.Points).Where(p => !p.IsEmpty).ToList();
            double minX = points.Count > 0 ? points.Min(p => p.XValue) : 0;
            double maxX = points.Count > 0 ? points.Max(p => p.XValue) : 1;
            double maxY = points.Count > 0 ? Math.Max(1, points.Max(p => p.YValues[0])) : 1;
            float slot = plot.Width / (float)(maxX - minX + 1);
            float barWidth = slot / Math.Max(1, shown.Count);

            for (int i = 0; i < shown.Count; i++)
            {
                using var brush = new SolidBrush(Palette[Series.IndexOf(shown[i]) % Palette.Length]);
                for (int j = 0; j < shown[i].Points.Count; j++)
                {
                    var p = shown[i].Points[j];
                    if (p.IsEmpty) continue;
                    float h = (float)(p.YValues[0] / maxY * plot.Height);
                    var rect = new RectangleF(plot.Left + (float)(p.XValue - minX) * slot + i * barWidth, plot.Bottom - h, barWidth, h);
                    g.FillRectangle(brush, rect);
                    bars.Add((rect, shown[i], j));
                }
                g.FillRectangle(brush, plot.Right + 10, plot.Top + 20 * i, 12, 12);
                g.DrawString(shown[i].Name, Font, Brushes.Black, plot.Right + 25, plot.Top + 20 * i);
            }

            g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawString(maxY.ToString(), Font, Brushes.Black, 5, plot.Top);
            g.DrawString(minX.ToString(), Font, Brushes.Black, plot.Left, plot.Bottom + 2);
            g.DrawString(maxX.ToString(), Font, Brushes.Black, plot.Right - 20, plot.Bottom + 2);
            g.DrawString(area.AxisX.Title, Font, Brushes.Black, plot.Left + plot.Width / 2 - 40, plot.Bottom + 20);
            g.DrawString(area.AxisY.Title, Font, Brushes.Black, 5, plot.Top + plot.Height / 2);
        }
    }
}
