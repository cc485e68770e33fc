/*
 * Drives the system-log view inside a real form, loading rows from a backup database built per
 * test. Tests reach private fields and handlers through reflection to untick a type filter, type a
 * contents filter and press the minimap. Loading and filtering finish later than the calls that
 * start them, so every step is followed by Pump, which runs the message loop until a condition
 * holds or five seconds pass. Only then does the test assert. Field and Pump are also used by the
 * viewer job tests.
 */
using NorraTro.Presentation;
using NorraTro.View.A7300.Event;
using NorraTro.View.Borderless;
using NorraTro.View.Common;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono posts await continuations to one UI thread, so tests must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorraTro.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null, and the
        /// call then throws NullReferenceException rather than a clear message.
        /// </summary>
        internal static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Never fails on its own: after five seconds it simply returns, leaving the caller's
        /// following Assert to report the failure.
        /// </summary>
        internal static void Pump(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 5000)
            {
                // DoEvents lets queued messages, including posted await continuations, run on this
                // thread; the short sleep keeps the loop from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Counts only rows that no filter has hidden, whereas Rows.Count includes hidden rows.
        /// </summary>
        static int Visible(DataGridView grid) => grid.Rows.GetRowCount(DataGridViewElementStates.Visible);

        // A system-log view in a form, loaded with count rows: odd numbers are Power On (1) with
        // "boot" text, even ones Setup Change (4) with "VT changed".
        static EventSystemViewV2 Open(Form form, string folder, int count)
        {
            var db = Backup.Create(folder);
            for (int i = 1; i <= count; i++)
                Backup.Exec(db, "INSERT INTO SystemLog VALUES (@p0, @p1, @p2, @p3)", i, 1706702400000L + i * 1000, i % 2 == 1 ? 1 : 4, i % 2 == 1 ? "boot" : "VT changed");
            var view = new EventSystemViewV2();
            form.Controls.Add(view);
            form.Show();
            view.AssignMany(db);
            view.RefreshMany();
            var grid = Field<DataGridView>(view, "dvEvent");
            // Returns once every inserted row has reached the grid, or after the timeout.
            Pump(() => grid.Rows.Count == count);
            return view;
        }

        [Fact]
        public void UntickingATypeHidesItsRows()
        {
            using (var form = new Form())
            {
                var view = Open(form, "Ctl1-127.0.0.1-20240131_12_00_00", 4);
                var grid = Field<DataGridView>(view, "dvEvent");
                var list = Field<ContextMenu<FilterCommand>>(view, "_cmFilterEventType").InnerControl;

                // All 11 type entries start ticked, each with a custom painter, and no row is
                // hidden.
                Assert.Equal(11, list.SelectedItems.Count());
                Assert.All(list.Controls.OfType<UserDropCheckbox>(), f => Assert.NotNull(f.PaintCustom));
                Assert.Equal(4, Visible(grid));

                // With four rows, unticking Power On should leave rows 2 and 4, both showing Setup
                // Change in column 1.
                list.GetControlFrom("Power On").Checked = false;
                Pump(() => Visible(grid) == 2);
                Assert.Equal(new[] { "Setup Change", "Setup Change" }, grid.Rows.Cast<DataGridViewRow>().Where(f => f.Visible).Select(f => (string)f.Cells[1].Value));
            }
        }

        [Fact]
        public void ContentsFilterStaysAppliedOnRefresh()
        {
            using (var form = new Form())
            {
                var view = Open(form, "Ctl2-127.0.0.1-20240131_12_00_00", 4);
                var grid = Field<DataGridView>(view, "dvEvent");
                var button = Field<UserButtonDrop>(view, "ubdFilterContents");
                // The private click handler is invoked with the button as sender; this opens the
                // contents-filter popup and presses the button.
                typeof(EventSystemViewV2).GetMethod("UbdFilterContents_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { button, EventArgs.Empty });
                var popup = Field<FormPopupBox>(view, "_filterForm");
                Assert.True(button.Checked);

                // The mixed case is deliberate: the filter must match "VT changed" regardless of
                // case and hide the two "boot" rows.
                popup.Ctrl.Controls.OfType<TextBox>().Single().Text = "vt CHANGED";
                Pump(() => Visible(grid) == 2);
                Assert.Equal(2, Visible(grid));

                view.RefreshMany();
                // Waits for the reload to end, seen as Reset enabled again with all four rows
                // back, before checking that the filter was applied to the new rows.
                Pump(() => Field<UserButtonTrail>(view, "ubReset").Enabled && grid.Rows.Count == 4);
                Assert.Equal(2, Visible(grid));
                Assert.All(grid.Rows.Cast<DataGridViewRow>().Where(f => f.Visible), f => Assert.Equal("VT changed", f.Cells[3].Value));
                // Closing the popup must release the pressed filter button.
                popup.Close();
                Assert.False(button.Checked);
            }
        }

        [Fact]
        public void MinimapClickScrollsTheGrid()
        {
            using (var form = new Form())
            {
                var view = Open(form, "Ctl3-127.0.0.1-20240131_12_00_00", 60);
                var grid = Field<DataGridView>(view, "dvEvent");
                var map = Field<UserVScroll>(view, "mmEvent");
                // Sixty rows are loaded so that the minimap becomes visible; the test waits for it
                // to appear.
                Pump(() => map.Visible);
                Assert.True(map.Visible);

                var down = typeof(UserVScroll).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
                // A press on the minimap's bottom edge must scroll to row 59 and push row 0 out of
                // view; a press on its top edge must bring row 0 back.
                down.Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, map.Height - 1, 0) });
                Pump(() => grid.Rows[59].Displayed && !grid.Rows[0].Displayed);
                Assert.True(grid.Rows[59].Displayed);

                down.Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 0, 0) });
                Pump(() => grid.Rows[0].Displayed);
                Assert.True(grid.Rows[0].Displayed);
            }
        }
    }
}
