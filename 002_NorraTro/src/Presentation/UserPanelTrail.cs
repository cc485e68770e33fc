using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.Presentation
{
    /// <summary>
    /// The dark bar at the foot of a view (status line and Refresh).
    /// </summary>
    public class UserPanelTrail : Panel
    {
        public UserPanelTrail()
        {
            this.BackColor = Color.FromArgb(42, 52, 61);
        }
    }
}
