using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.Presentation
{
    /// <summary>
    /// A flat button for the dark foot bar: an optional image at the left, the text centred.
    /// </summary>
    public class UserButtonTrail : UserHoverControl
    {
        public Image Image { get; set; }

        /// <summary>
        /// Space around the image.
        /// </summary>
        public Padding ImagePadding { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var back = !this.Enabled ? Color.FromArgb(75, 85, 95) : this.Hover ? Color.FromArgb(80, 120, 165) : Color.FromArgb(59, 89, 125);
            using (var brush = new SolidBrush(back))
                g.FillRectangle(brush, this.ClientRectangle);

            var r = this.ClientRectangle;
            if (this.Image != null)
            {
                var p = this.ImagePadding;
                g.DrawImage(this.Image, p.Left, (this.Height - this.Image.Height) / 2, this.Image.Width, this.Image.Height);
                int left = p.Left + this.Image.Width + p.Right;
                r = new Rectangle(left, 0, this.Width - left, this.Height);
            }
            TextRenderer.DrawText(g, this.Text, this.Font, r, this.Enabled ? this.ForeColor : Color.Silver, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
