using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.Presentation
{
    /// <summary>
    /// A side strip of a view's frame, filled with its ForeColor.
    /// </summary>
    public class UserSideDock : Control
    {
        public UserSideDock()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var brush = new SolidBrush(this.ForeColor))
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
        }
    }
}
