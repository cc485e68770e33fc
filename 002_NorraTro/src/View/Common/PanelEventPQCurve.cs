using NorraTro.Modbus.A7300.Event.Meter;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace NorraTro.View.Common
{
    /// <summary>
    /// Popup plot of end events as points of duration (log scale) against magnitude, over the
    /// voltage-tolerance envelope of the chosen curve. The selected event is marked.
    /// </summary>
    public class PanelEventPQCurve : Control
    {
        // Duration axis in seconds, one grid line a decade.
        const double X_MIN = 1e-4;
        const double X_MAX = 1e2;
        static readonly string[] _decades = { "100µs", "1ms", "10ms", "100ms", "1s", "10s", "100s" };

        // Envelopes as (duration s, % of nominal) corners. ITIC (CBEMA): the upper
        // (overvoltage) and lower (undervoltage) boundary of the no-damage region.
        static readonly PointF[][] _itic =
        {
            new[] { P(1e-4, 500), P(1e-3, 200), P(3e-3, 140), P(3e-3, 120), P(0.5, 120), P(0.5, 110), P(X_MAX, 110) },
            new[] { P(0.02, 0), P(0.02, 70), P(0.5, 70), P(0.5, 80), P(10, 80), P(10, 90), P(X_MAX, 90) },
        };
        // SEMI F47: sags to 50% for 200 ms, 70% for 0.5 s and 80% for 1 s must be ridden through.
        static readonly PointF[][] _semiF47 =
        {
            new[] { P(0.05, 0), P(0.05, 50), P(0.2, 50), P(0.2, 70), P(0.5, 70), P(0.5, 80), P(1, 80), P(1, 90), P(X_MAX, 90) },
        };

        InnerCurveType _shownType;
        PointF[] _points = new PointF[0];
        PointF? _selected;

        public PanelEventPQCurve()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.White;
            this.Size = new Size(640, 480);
        }

        /// <summary>May be null, then no point is marked.</summary>
        public StuffEvent64PQCurveEnd SelectedItem { get; set; }

        public List<StuffEvent64PQCurveEnd> ListItem { get; set; }

        public InnerCurveType CurveType { get; set; }

        /// <summary>
        /// Takes the properties into the plot: every end event of ListItem becomes a point at
        /// (duration, magnitude).
        /// </summary>
        public void UpdatePQCurve()
        {
            this._shownType = this.CurveType;
            this._points = (this.ListItem ?? new List<StuffEvent64PQCurveEnd>()).Select(ToPoint).ToArray();
            this._selected = this.SelectedItem != null ? ToPoint(this.SelectedItem) : (PointF?)null;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var r = this.ClientRectangle;
            var area = Rectangle.FromLTRB(r.Left + 56, r.Top + 34, r.Right - 24, r.Bottom - 40);
            var yMax = this._shownType == InnerCurveType.SEMI_F47 ? 150f : 500f;
            var yStep = this._shownType == InnerCurveType.SEMI_F47 ? 10 : 50;
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

            // Values outside the axes are pinned to the nearest edge, so every event stays visible.
            Func<PointF, PointF> map = f => new PointF(
                area.Left + (float)((Math.Log10(Clamp(f.X, X_MIN, X_MAX)) - Math.Log10(X_MIN)) / (Math.Log10(X_MAX) - Math.Log10(X_MIN)) * area.Width),
                area.Bottom - (float)Clamp(f.Y, 0, yMax) / yMax * area.Height);

            using (var right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            using (var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near })
            {
                for (int y = 0; y <= yMax; y += yStep)
                {
                    var py = map(P(X_MIN, y)).Y;
                    g.DrawLine(Pens.Gainsboro, area.Left, py, area.Right, py);
                    g.DrawString(y.ToString(), this.Font, Brushes.Gray, area.Left - 4, py, right);
                }
                for (int k = 0; k < _decades.Length; k++)
                {
                    var px = map(P(X_MIN * Math.Pow(10, k), 0)).X;
                    g.DrawLine(Pens.Gainsboro, px, area.Top, px, area.Bottom);
                    g.DrawString(_decades[k], this.Font, Brushes.Gray, px, area.Bottom + 4, center);
                }
                g.DrawString("Duration", this.Font, Brushes.Black, area.Left + area.Width / 2, area.Bottom + 20, center);
            }
            g.DrawRectangle(Pens.Gray, area);

            var title = this._shownType == InnerCurveType.ITIC ? "ITIC (CBEMA) curve" : this._shownType == InnerCurveType.SEMI_F47 ? "SEMI F47 curve" : "No curve";
            g.DrawString(title + "   |   Magnitude [% of nominal] by duration   |   " + this._points.Length + " events", this.Font, Brushes.Black, r.Left + 8, r.Top + 10);

            g.SetClip(area);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var envelope = this._shownType == InnerCurveType.ITIC ? _itic : this._shownType == InnerCurveType.SEMI_F47 ? _semiF47 : new PointF[0][];
            using (var pen = new Pen(Color.FromArgb(90, 90, 90), 2))
            {
                foreach (var line in envelope)
                    g.DrawLines(pen, line.Select(map).ToArray());
            }
            g.ResetClip();
            using (var brush = new SolidBrush(Color.FromArgb(160, 40, 90, 220)))
            {
                foreach (var p in this._points.Select(map))
                    g.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
            }
            if (this._selected != null)
            {
                var p = map(this._selected.Value);
                g.FillEllipse(Brushes.Red, p.X - 5, p.Y - 5, 10, 10);
                g.DrawEllipse(Pens.DarkRed, p.X - 8, p.Y - 8, 16, 16);
            }
        }

        static PointF P(double seconds, double percent) => new PointF((float)seconds, (float)percent);

        static PointF ToPoint(StuffEvent64PQCurveEnd ev) => P(ev.DurationMs / 1000.0, ev.Magnitude);

        // NaN fails the first test and goes to the low edge.
        static double Clamp(double v, double lo, double hi) => v > lo ? Math.Min(v, hi) : lo;
    }
}
