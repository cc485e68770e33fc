using NorraTro.Presentation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NorraTro.View.Common
{
    /// <summary>
    /// Joins a grid to its minimap: each key has its own colour, MakeKey gives a row's key, and the
    /// map shows the grid's visible rows by the colour of their key.
    /// </summary>
    public class BizVScroll<T>
    {
        readonly Dictionary<T, Color> _colors = new Dictionary<T, Color>();

        public BizVScroll(List<T> keys)
        {
            // Hues a golden angle apart, so neighbouring keys differ clearly.
            for (int i = 0; i < keys.Count; i++)
                this._colors[keys[i]] = FromHue(i * 137.508 % 360);
        }

        public Func<DataGridViewRow, T> MakeKey { get; set; }

        /// <summary>
        /// The colour of key, or null for a key not given to the constructor.
        /// </summary>
        public Color? GetColor(T key)
        {
            Color color;
            return key != null && this._colors.TryGetValue(key, out color) ? color : (Color?)null;
        }

        /// <summary>
        /// Gives the map the grid's visible rows, their colours and the part in view.
        /// </summary>
        public void UpdateFrom(UserVScroll mm, DataGridView dv)
        {
            var rows = new List<int>();
            var marks = new List<Color?>();
            int first = -1;
            foreach (DataGridViewRow row in dv.Rows)
            {
                if (!row.Visible)
                    continue;
                // The first row Displayed, not FirstDisplayedScrollingRowIndex: Mono never updates
                // that one.
                if (first < 0 && row.Displayed)
                    first = rows.Count;
                rows.Add(row.Index);
                marks.Add(this.GetColor(this.MakeKey(row)));
            }
            // The map spans the grid: Mono does not stretch an anchored control while it is hidden.
            mm.Height = dv.Height;
            mm.SetMarks(rows.ToArray(), marks.ToArray(), Math.Max(0, first), dv.DisplayedRowCount(false));
        }

        /// <summary>
        /// Scrolls the grid so that row index is in the middle of the view (as far as it goes).
        /// </summary>
        public void UpdateTo(UserVScroll mm, DataGridView dv, int index)
        {
            // The grid may have been refilled since the map was drawn.
            if (index < 0 || index >= dv.Rows.Count || !dv.Rows[index].Visible)
                return;

            int top = index;
            for (int k = dv.DisplayedRowCount(false) / 2; k > 0; k--)
            {
                int previous = dv.Rows.GetPreviousRow(top, DataGridViewElementStates.Visible);
                if (previous < 0)
                    break;
                top = previous;
            }
            dv.FirstDisplayedScrollingRowIndex = top;

            // Mono's setter above only stores the index: its grid scrolls on its scroll bar's Scroll
            // event, which code cannot raise, so its handler is called directly.
            var bar = dv.Controls.OfType<VScrollBar>().FirstOrDefault();
            var scroll = typeof(DataGridView).GetMethod("OnVScrollBarScroll", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(ScrollEventArgs) }, null);
            if (bar != null && scroll != null)
            {
                int offset = dv.Rows.Cast<DataGridViewRow>().Take(top).Where(f => f.Visible).Sum(f => f.Height);
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum - bar.LargeChange + 1, offset));
                scroll.Invoke(dv, new object[] { bar, new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value) });
            }
        }

        static Color FromHue(double hue)
        {
            // HSV to RGB with saturation 0.7 and value 0.85.
            Func<int, int> channel = n =>
            {
                double k = (n + hue / 60) % 6;
                return (int)(255 * 0.85 * (1 - 0.7 * Math.Max(0, Math.Min(Math.Min(k, 4 - k), 1))));
            };
            return Color.FromArgb(channel(5), channel(3), channel(1));
        }
    }
}
