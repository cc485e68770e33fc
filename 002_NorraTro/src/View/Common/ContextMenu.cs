using NorraTro.Presentation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NorraTro.View.Common
{
    /// <summary>
    /// Marks a ContextMenu as a filter list, the kind InitializeFilter fills.
    /// </summary>
    public sealed class FilterCommand
    {
    }

    /// <summary>
    /// A drop-down holding a check list (InnerControl); T is the kind of list. It hides when it
    /// loses focus or on Esc.
    /// </summary>
    public class ContextMenu<T>
    {
        public ContextMenu()
        {
            this.DropDown.Controls.Add(this.InnerControl);
            this.DropDown.Deactivate += (ss, ee) => this.DropDown.Hide();
            this.DropDown.KeyDown += (ss, ee) => { if (ee.KeyCode == Keys.Escape) this.DropDown.Hide(); };
            // Hidden, not closed: closing would dispose it.
            this.DropDown.FormClosing += (ss, ee) => { ee.Cancel = true; this.DropDown.Hide(); };
        }

        public CheckList InnerControl { get; } = new CheckList { Location = new Point(1, 1) };

        internal Form DropDown { get; } = new Form
        {
            FormBorderStyle = FormBorderStyle.None,
            ShowInTaskbar = false,
            StartPosition = FormStartPosition.Manual,
            KeyPreview = true,
            BackColor = Color.FromArgb(162, 183, 213),
        };

        /// <summary>
        /// Opens the list with its top left corner at (x, y) of control; hides it when it is open.
        /// </summary>
        public void Show(Control control, int x, int y)
        {
            if (this.DropDown.Visible)
            {
                this.DropDown.Hide();
                return;
            }
            this.DropDown.ClientSize = new Size(this.InnerControl.Width + 2, this.InnerControl.Height + 2);
            this.DropDown.Location = control.PointToScreen(new Point(x, y));
            this.DropDown.Show(control.FindForm());
            this.DropDown.Activate();
        }
    }

    /// <summary>
    /// The check boxes of a ContextMenu; each box's text is its name.
    /// </summary>
    public class CheckList : Panel
    {
        public CheckList()
        {
            this.BackColor = Color.White;
        }

        /// <summary>
        /// The box named name, or null.
        /// </summary>
        public UserDropCheckbox GetControlFrom(string name) => this.Controls.OfType<UserDropCheckbox>().FirstOrDefault(f => f.Text == name);

        /// <summary>
        /// The names ticked, in list order.
        /// </summary>
        public IEnumerable<string> SelectedItems => this.Controls.OfType<UserDropCheckbox>().Where(f => f.Checked).Select(f => f.Text);
    }

    public static class FilterEx
    {
        const int ROW = 22;

        /// <summary>
        /// Fills the list with one ticked box per name, width wide; onChanged runs on every tick or
        /// untick. The owner button shows pressed while the list is open.
        /// </summary>
        public static void InitializeFilter(this ContextMenu<FilterCommand> menu, UserButtonDrop owner, int width, List<string> names, Action onChanged)
        {
            for (int i = 0; i < names.Count; i++)
            {
                var box = new UserDropCheckbox { Text = names[i], Checked = true, Bounds = new Rectangle(4, 3 + i * ROW, width - 6, ROW), Padding = new Padding(0, 0, 14, 0), AutoEllipsis = true };
                box.CheckedChanged += (ss, ee) => onChanged();
                menu.InnerControl.Controls.Add(box);
            }
            menu.InnerControl.Size = new Size(width, names.Count * ROW + 6);
            menu.DropDown.VisibleChanged += (ss, ee) => owner.Checked = menu.DropDown.Visible;
        }

        /// <summary>
        /// Draws a colour swatch at the right end of the box (in its right padding).
        /// </summary>
        public static void PaintLegend(this UserDropCheckbox sender, PaintEventArgs e, Color color)
        {
            var r = new Rectangle(sender.Width - 13, (sender.Height - 10) / 2, 10, 10);
            using (var brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, r);
            e.Graphics.DrawRectangle(Pens.DimGray, r);
        }
    }
}
