/*
 * Draws an event's per-phase voltage and current over time in a popup control. The caller calls
 * OnStarting, which blanks the plot and shows "Loading...", and then OnComplete with the read
 * records; the first record is kept and a repaint requested. OnPaint takes the header text and
 * three series per quantity from the Header, Voltage and Current hooks, draws the header and the
 * phase legend, and hands each quantity to Plot. Plot scales the axes to the values with NiceStep
 * grid steps and puts sample k at k times the step given to the constructor. PanelEventTrend
 * supplies the trend record's RMS arrays with INTERVAL_MS as that step.
 */
using NorraTro.Modbus.A7300.Event.Meter;
using NorraTro.Util;
using NorraTro.View.A7300;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace NorraTro.View.Common
{
    /// <summary>
    /// Popup plot of an event's half-cycle RMS voltage and current per phase over time.
    /// </summary>
    public class PanelEventTrend : PanelPhaseChart<StuffEventTrend>
    {
        public PanelEventTrend()
            : base("Voltage RMS [V]", "Current RMS [A]", StuffEventTrend.INTERVAL_MS)
        {
        }

        protected override string Header(StuffEventTrend data) => MakeHeader(data.EventAlias, data.EventUtc);

        /// <summary>
        /// A record without RMS arrays falls back to NoData, which Plot draws as an empty frame
        /// with "No data"; the same holds for Current below.
        /// </summary>
        protected override float[][] Voltage(StuffEventTrend data) => data.VoltageRms ?? NoData;

        protected override float[][] Current(StuffEventTrend data) => data.CurrentRms ?? NoData;
    }

    /// <summary>
    /// Base of the trend and waveform popups: a header and two stacked time plots, voltage over
    /// current, one line per phase. A record without data for a quantity gives an empty plot.
    /// </summary>
    public abstract class PanelPhaseChart<T> : Control where T : class
    {
        /// <summary>
        /// Three empty phase series, used when there is no record, so OnPaint can paint before
        /// OnComplete has delivered anything.
        /// </summary>
        protected static readonly float[][] NoData = { new float[0], new float[0], new float[0] };
        /// <summary>
        /// Indexed by phase (0 = A, 1 = B, 2 = C) for both the legend text and the line pens.
        /// </summary>
        static readonly Color[] _phaseColors = { Color.FromArgb(220, 50, 50), Color.FromArgb(30, 150, 60), Color.FromArgb(40, 90, 220) };

        readonly string _voltageTitle;
        readonly string _currentTitle;
        readonly float _stepMs;
        T _data;
        /// <summary>
        /// True only between OnStarting and OnComplete; it only switches the header to
        /// "Loading...".
        /// </summary>
        bool _loading;

        protected PanelPhaseChart(string voltageTitle, string currentTitle, float stepMs)
        {
            this._voltageTitle = voltageTitle;
            this._currentTitle = currentTitle;
            this._stepMs = stepMs;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.White;
            this.Size = new Size(760, 520);
        }

        /// <summary>
        /// Clears the plot while the record is read.
        /// </summary>
        public void OnStarting()
        {
            this._data = null;
            this._loading = true;
            this.Invalidate();
        }

        /// <summary>
        /// Shows the first record of the list.
        /// </summary>
        public void OnComplete(TimeSpan elapsed, List<Wrapper<T>> list)
        {
            // An empty list leaves _data null, so the header is blank and both plots show "No
            // data".
            this._data = list.Select(f => f.Data).FirstOrDefault();
            this._loading = false;
            this.Invalidate();
        }

        protected abstract string Header(T data);

        /// <summary>Three series (phase A, B, C), _stepMs apart.</summary>
        protected abstract float[][] Voltage(T data);

        protected abstract float[][] Current(T data);

        protected static string MakeHeader(string alias, DateTime utc)
        {
            // Only the text output is used; the second output is discarded.
            _SharedV2.MakeEventTimeInfo(utc, out var text, out var _);
            return alias + "   " + text;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var r = this.ClientRectangle;
            var v = this._data != null ? this.Voltage(this._data) : NoData;
            var i = this._data != null ? this.Current(this._data) : NoData;
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

            var header = this._loading ? "Loading..." : this._data != null ? this.Header(this._data) : "";
            g.DrawString(header, this.Font, Brushes.Black, r.Left + 8, r.Top + 8);
            // The phase legend is shown only when there is something to tell apart.
            if (v.Concat(i).SelectMany(f => f).Any(f => !float.IsNaN(f)))
            {
                for (int p = 0; p < 3; p++)
                {
                    using (var b = new SolidBrush(_phaseColors[p]))
                        g.DrawString("Phase " + (char)('A' + p), this.Font, b, r.Right - 200 + p * 64, r.Top + 8);
                }
            }

            // The top 30 pixels hold the header and legend; the rest is split evenly, with voltage
            // above current.
            var h = (r.Height - 30) / 2;
            this.Plot(g, new Rectangle(r.Left, r.Top + 30, r.Width, h), this._voltageTitle, v);
            this.Plot(g, new Rectangle(r.Left, r.Top + 30 + h, r.Width, h), this._currentTitle, i);
        }

        void Plot(Graphics g, Rectangle r, string title, float[][] series)
        {
            var area = Rectangle.FromLTRB(r.Left + 64, r.Top + 22, r.Right - 20, r.Bottom - 26);
            g.DrawRectangle(Pens.Gray, area);
            g.DrawString(title, this.Font, Brushes.Black, area.Left, r.Top + 4);

            // Without a single value the plot stays an empty frame.
            var values = series.SelectMany(f => f).Where(f => !float.IsNaN(f)).ToList();
            if (values.Count == 0)
            {
                using (var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    g.DrawString("No data", this.Font, Brushes.Gray, area, center);
                return;
            }

            // The value range always holds 0, so RMS plots start at 0 and waveforms are centred.
            var count = series.Max(f => f.Length);
            // Widening to 0 makes RMS axes start at 0; for example values 0 to 230 give lo 0 and
            // hi 230.
            var lo = Math.Min(0, values.Min());
            var hi = Math.Max(0, values.Max());
            // A flat series, such as all zeros, would make hi equal lo and the Y mapping divide by
            // zero, so the range is forced to one unit.
            if (hi - lo < 1e-6f)
                hi = lo + 1;
            // For 0 to 230 the raw step is 57.5, NiceStep gives 100, and snapping gives lo 0 and
            // hi 300, so there are grid lines at 0, 100, 200 and 300.
            var yStep = NiceStep((hi - lo) / 4);
            lo = (float)Math.Floor(lo / yStep) * yStep;
            hi = (float)Math.Ceiling(hi / yStep) * yStep;
            // A single sample still gets one step of width. For example, 100 samples 10 ms apart
            // give xMax 990 and xStep NiceStep(165) = 200.
            var xMax = Math.Max(count - 1, 1) * this._stepMs;
            var xStep = NiceStep(xMax / 6);

            Func<float, float> X = x => area.Left + x / xMax * area.Width;
            Func<float, float> Y = y => area.Bottom - (y - lo) / (hi - lo) * area.Height;

            using (var right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            using (var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                // The half-step slack lets float rounding in lo + k * yStep still reach the top
                // line.
                for (int k = 0; lo + k * yStep <= hi + yStep / 2; k++)
                {
                    var y = Y(lo + k * yStep);
                    g.DrawLine(Pens.Gainsboro, area.Left, y, area.Right, y);
                    g.DrawString((lo + k * yStep).ToString("G5"), this.Font, Brushes.Gray, area.Left - 4, y, right);
                }
                for (int k = 0; k * xStep <= xMax; k++)
                {
                    var x = X(k * xStep);
                    g.DrawLine(Pens.Gainsboro, x, area.Top, x, area.Bottom);
                    g.DrawString((k * xStep).ToString("G5"), this.Font, Brushes.Gray, x, area.Bottom + 10, center);
                }
                g.DrawString("ms", this.Font, Brushes.Gray, area.Right + 10, area.Bottom + 10, center);
            }
            g.DrawRectangle(Pens.Gray, area);

            // A missing value (NaN) breaks the line, so gaps stay visible.
            var run = new List<PointF>();
            for (int p = 0; p < series.Length; p++)
            {
                using (var pen = new Pen(_phaseColors[p]))
                {
                    // k runs one past the end so that the last run is drawn. A run of a single
                    // point is skipped, because DrawLines needs at least two points.
                    for (int k = 0; k <= series[p].Length; k++)
                    {
                        if (k < series[p].Length && !float.IsNaN(series[p][k]))
                        {
                            run.Add(new PointF(X(k * this._stepMs), Y(series[p][k])));
                            continue;
                        }
                        if (run.Count > 1)
                            g.DrawLines(pen, run.ToArray());
                        // The run is cleared after every break, so lines never join across a NaN
                        // gap or from one phase to the next.
                        run.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The 1, 2 or 5 times a power of ten at or above raw, for grid steps.
        /// </summary>
        static float NiceStep(float raw)
        {
            // e is the largest power of ten not above raw, so m lies in [1, 10). For example, raw
            // 165 gives e 100 and m 1.65, which rounds up to 2, for a step of 200.
            var e = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            var m = raw / e;
            return (float)((m <= 1 ? 1 : m <= 2 ? 2 : m <= 5 ? 5 : 10) * e);
        }
    }
}
