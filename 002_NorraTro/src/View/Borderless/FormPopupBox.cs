using NorraTro.Presentation;
using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.View.Borderless
{
    /// <summary>
    /// A borderless popup: a dark frame with a close button in its top bar around Ctrl, sized to
    /// Ctrl when Ctrl is set. Esc closes it too.
    /// </summary>
    public class FormPopupBox : Form
    {
        const int BAR = 18;

        readonly UserButtonExit _close = new UserButtonExit { Size = new Size(14, 14), Anchor = AnchorStyles.Top | AnchorStyles.Right };
        Control _ctrl;

        public FormPopupBox()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.KeyPreview = true;
            this.BackColor = Color.FromArgb(42, 52, 61);
            this._close.Click += (ss, ee) => this.Close();
            this.Controls.Add(this._close);
        }

        public Control Ctrl
        {
            get { return this._ctrl; }
            set
            {
                this._ctrl = value;
                this.ClientSize = new Size(value.Width + 2, value.Height + BAR + 1);
                this._close.Location = new Point(this.ClientSize.Width - 16, 2);
                value.Location = new Point(1, BAR);
                this.Controls.Add(value);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
            base.OnKeyDown(e);
        }
    }
}
