using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorraTro.Presentation
{
    /// <summary>
    /// A close button drawn as a cross; red under the mouse.
    /// </summary>
    public class UserButtonExit : UserHoverControl
    {
        public UserButtonExit()
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// True on a light content area (grey cross), false on a dark bar (white cross).
        /// </summary>
        public bool IsContents { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            if (this.Hover)
                g.FillRectangle(Brushes.IndianRed, this.ClientRectangle);

            var color = this.IsContents && !this.Hover ? Color.FromArgb(98, 107, 122) : Color.White;
            int m = Math.Max(3, this.Width / 4), w = this.Width - m - 1, h = this.Height - m - 1;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var pen = new Pen(color, 2f))
            {
                g.DrawLine(pen, m, m, w, h);
                g.DrawLine(pen, w, m, m, h);
            }
        }
    }
}
