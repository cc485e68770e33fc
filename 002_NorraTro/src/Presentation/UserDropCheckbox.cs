using System;
using System.Windows.Forms;

namespace NorraTro.Presentation
{
    /// <summary>
    /// A check box of a drop-down list; PaintCustom draws over it after its own painting.
    /// </summary>
    public class UserDropCheckbox : CheckBox
    {
        public Action<UserDropCheckbox, PaintEventArgs> PaintCustom { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.PaintCustom?.Invoke(this, e);
        }
    }
}
