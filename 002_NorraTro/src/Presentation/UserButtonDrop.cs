using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.Presentation
{
    /// <summary>
    /// A button with a drop-down arrow that opens a list or popup. Checked draws it pressed; the
    /// owner sets it (a click does not toggle it).
    /// </summary>
    public class UserButtonDrop : UserHoverControl
    {
        bool _checked;

        public StringAlignment Alignment { get; set; }

        public Color ThemeBorderColor { get; set; }

        public bool Checked
        {
            get { return this._checked; }
            set { this._checked = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var b = this.BackColor;
            // Pressed: a darker face; under the mouse: the lighter theme colour.
            var face = this._checked ? Color.FromArgb(b.R * 4 / 5, b.G * 4 / 5, b.B * 4 / 5) : this.Hover && this.Enabled ? this.ThemeBorderColor : b;
            using (var brush = new SolidBrush(face))
                g.FillRectangle(brush, this.ClientRectangle);
            using (var pen = new Pen(this._checked ? Color.FromArgb(98, 107, 122) : this.ThemeBorderColor))
                g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);

            var fore = this.Enabled ? this.ForeColor : SystemColors.GrayText;
            int x = this.Width - this.Padding.Right - 9, y = this.Height / 2 - 1, s = this._checked ? 1 : 0;
            using (var brush = new SolidBrush(fore))
            {
                g.FillPolygon(brush, new[] { new Point(x + s, y + s), new Point(x + 7 + s, y + s), new Point(x + 3 + s, y + 4 + s) });
                using (var sf = new StringFormat(StringFormatFlags.NoWrap) { Alignment = this.Alignment, LineAlignment = StringAlignment.Center })
                    g.DrawString(this.Text, this.Font, brush, new RectangleF(s, s, x - 1, this.Height), sf);
            }
        }
    }
}
