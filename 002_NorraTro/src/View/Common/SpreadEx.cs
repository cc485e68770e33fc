using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NorraTro.View.Common
{
    public static class SpreadEx
    {
        /// <summary>
        /// Cells wrap and rows grow to their wrapped text, so multi-line texts show every line, and
        /// a selected row keeps its text colours on a light background.
        /// </summary>
        public static void InitializeSpread(this DataGridView dv)
        {
            dv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(197, 210, 229);
            dv.DefaultCellStyle.SelectionForeColor = Color.Black;

            // Mono sizes rows without wrapping (and not at all on AddRange), so the heights are set
            // here; .NET keeps its own row auto-size and ignores them.
            Action<int, int> fit = (from, count) =>
            {
                for (int i = from; i < from + count; i++)
                {
                    var row = dv.Rows[i];
                    int height = row.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => TextRenderer.MeasureText(
                        Convert.ToString(c.Value), c.InheritedStyle.Font, new Size(c.OwningColumn.Width - 6, int.MaxValue),
                        TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl).Height + 8).DefaultIfEmpty(0).Max();
                    row.Height = Math.Max(dv.RowTemplate.Height, height);
                }
            };
            dv.RowsAdded += (ss, ee) => fit(ee.RowIndex, ee.RowCount);
            dv.ColumnStateChanged += (ss, ee) => { if (ee.StateChanged == DataGridViewElementStates.Visible) fit(0, dv.Rows.Count); };
        }
    }
}
