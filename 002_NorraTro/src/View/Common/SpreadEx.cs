using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.View.Common
{
    public static class SpreadEx
    {
        /// <summary>
        /// Cells wrap, so multi-line texts show every line (the rows size to their cells), and a
        /// selected row keeps its text colours on a light background.
        /// </summary>
        public static void InitializeSpread(this DataGridView dv)
        {
            dv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(197, 210, 229);
            dv.DefaultCellStyle.SelectionForeColor = Color.Black;
        }
    }
}
