/*
 * Drives the viewer as a user would: it starts the program through Program.Main with a
 * command-line switch, opens backups in FormViewerA7300 and presses the views' own buttons by
 * calling their private click handlers. MeterBackup builds a meter database with one start event
 * and one end event, plus waveform and trend rows for the start event; the filter, popup and
 * export tests share it. Each asynchronous step is followed by Pump from ControlsTests before its
 * asserts. The export test answers the modal dialogs from a timer whose ticks run inside their
 * message loops.
 */
using NorraTro.Main;
using NorraTro.Modbus;
using NorraTro.Presentation;
using NorraTro.View.A7300.Event;
using NorraTro.View.Borderless;
using NorraTro.View.Common;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static NorraTro.Tests.ControlsTests;

namespace NorraTro.Tests
{
    /// <summary>
    /// The viewer's jobs as a user meets them: through Main, the window and the views' own buttons.
    /// </summary>
    public class ViewerJobTests
    {
        const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Passes a null sender, so it suits only handlers that do not use their sender.
        /// </summary>
        static void Click(object view, string handler) => view.GetType().GetMethod(handler, Flags).Invoke(view, new object[] { null, EventArgs.Empty });

        // Opens a view on the file as the window's Open command does, and waits for its rows.
        static DataGridView Open(FormViewerA7300 form, Control view, string db, int rows)
        {
            form.Show();
            typeof(FormViewerA7300).GetMethod("Open", Flags).Invoke(form, new object[] { view, db });
            var grid = Field<DataGridView>(view, "dvEvent");
            // Returns once the grid holds the expected row count, or after Pump's timeout; when
            // the grid already holds that many rows, it returns at once.
            Pump(() => grid.Rows.Count == rows);
            return grid;
        }

        // 36 cycles of 128 samples per quantity, the length an export needs.
        static string MeterBackup(string folder)
        {
            var db = Backup.Create(folder);
            // Event 1 is a start (kind 1) on signal 0 with FetchedIndex 7. Event 2 is an end (kind
            // 2) on signal 3, 100 ms later, with FetchedIndex 8, and no waveform or trend rows
            // exist for it.
            Backup.Exec(db, "INSERT INTO PQEvent VALUES (1, 1706702400000, 1, 1, 0, 2, 7, 1900, 1900, 5, NULL, NULL, NULL, NULL, NULL),"
                + "(2, 1706702400100, 2, 1, 3, 1, 8, 1900, 1900, 5, 60, 100, NULL, NULL, NULL)");
            // One sine period over 128 samples with amplitude 10000: i = 32 gives 10000 and i = 96
            // gives -10000; BitConverter turns each sample into two bytes.
            var blob = Enumerable.Range(0, 128).SelectMany(i => BitConverter.GetBytes((short)(10000 * Math.Sin(i * Math.PI / 64)))).ToArray();
            // 36 cycles each of V and I, 72 rows in all, give 36 × 128 = 4608 samples per
            // quantity, matching 7680 Hz over 0.6 s at 60 Hz.
            for (int c = 0; c < 36; c++)
                foreach (var q in new[] { "V", "I" })
                    Backup.Exec(db, "INSERT INTO PQWaveform VALUES (7, @p0, @p1, @p2, @p2, @p2, 0.02, 0.02, 0.02)", q, c, blob);
            // Ten trend rows, Seq 0 to 9, hold 190 V and 5 A on every phase.
            for (int s = 0; s < 10; s++)
                Backup.Exec(db, "INSERT INTO PQTrend VALUES (7, @p0, 190, 190, 190, 5, 5, 5)", s);
            return db;
        }

        [Fact]
        public void ViewerStartsOnlyWithItsSwitch()
        {
            // Main is not public, so it is found by reflection and run twice in the same test.
            var main = typeof(FormViewerA7300).Assembly.GetType("NorraTro.Main.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            string title = null;
            // On each idle pass, the handler looks for a viewer window; when it finds one, it
            // records the title and closes the window, and when none is open it does nothing.
            EventHandler idle = (ss, ee) =>
            {
                var form = Application.OpenForms.OfType<FormViewerA7300>().FirstOrDefault();
                if (form == null) return;
                title = form.Text;
                form.Close();
            };
            Application.Idle += idle;
            try
            {
                main.Invoke(null, new object[] { new[] { "-sldeditor" } });
                // The editor switch must not open the viewer, so title stays null.
                Assert.Null(title);
                // Spaces around the switch must not stop it from being recognised.
                main.Invoke(null, new object[] { new[] { " -Viewer7300 " } });
                Assert.Equal("Daldadex 7300 Viewer 1.0.100", title);
            }
            finally
            {
                // Idle is a static event, so the handler is removed even after a failure, keeping
                // it out of later tests.
                Application.Idle -= idle;
            }
        }

        [Fact]
        public void SystemLogShowsBackupRefreshesAndCloses()
        {
            var db = Backup.Create("SystemLog-127.0.0.1-20240131_12_00_00");
            Backup.Exec(db, "INSERT INTO SystemLog VALUES (1, 1706702400000, 1, 'boot'), (2, 1706702460000, 4, 'VT changed')");
            using (var form = new FormViewerA7300())
            {
                var view = new EventSystemViewV2 { Alias = DaldadexType.A7300 };
                var grid = Open(form, view, db, 2);

                // The address and the backup time come from the parts of the folder name.
                Assert.Equal("127.0.0.1", Field<UserTextBox>(view, "usCurrIPAddr").Text);
                Assert.Equal("2024-01-31 12:00:00", Field<UserTextBox>(view, "usBackupDate").Text);
                // Newest first: event 2 (type 4) sits above event 1.
                Assert.Equal(new[] { "Setup Change", "Power On" }, grid.Rows.Cast<DataGridViewRow>().Select(f => (string)f.Cells[1].Value));
                var status = Field<UserShape>(view, "usBottom");
                // The status line numbers each refresh: #1 after the first load, #2 after Reset.
                Assert.StartsWith("Refresh | #1 |", status.Text);

                Click(view, "UbReset_Click");
                Pump(() => status.Text.StartsWith("Refresh | #2"));
                Assert.StartsWith("Refresh | #2 |", status.Text);

                Click(view, "UbClose_Click");
                // Close must detach the view from the form and dispose it.
                Assert.Null(view.Parent);
                Assert.True(view.IsDisposed);

                // A file that is not a database loads no rows and leaves Refresh usable.
                var text = Path.Combine(Path.GetDirectoryName(db), "notes.txt");
                File.WriteAllText(text, "not a database");
                view = new EventSystemViewV2 { Alias = DaldadexType.A7300 };
                // A text file yields zero rows, so Open returns at once; the status must still
                // reach #1 and Reset must stay enabled.
                grid = Open(form, view, text, 0);
                status = Field<UserShape>(view, "usBottom");
                Pump(() => status.Text.StartsWith("Refresh | #1"));
                Assert.True(Field<UserButtonTrail>(view, "ubReset").Enabled);
            }
        }

        [Fact]
        public void MeterLogFiltersBySignalAndShowsSupplement()
        {
            var db = MeterBackup("MeterFilters-127.0.0.1-20240131_12_00_00");
            using (var form = new FormViewerA7300())
            {
                var view = new EventLogMeterViewV2 { Alias = DaldadexType.A7300 };
                var grid = Open(form, view, db, 2);
                // Column 2 shows the signal, and event 2 (VAB) is on top.
                Assert.Equal(new[] { "VAB", "VA" }, grid.Rows.Cast<DataGridViewRow>().Select(f => $"{f.Cells[2].Value}"));

                // Unticking VA in the signal filter must hide only event 1, the second row.
                Field<ContextMenu<FilterCommand>>(view, "_cmFilterEventSignal").InnerControl.GetControlFrom("VA").Checked = false;
                Pump(() => !grid.Rows[1].Visible);
                Assert.Equal(new[] { true, false }, grid.Rows.Cast<DataGridViewRow>().Select(f => f.Visible));

                // Ticking Supplementary must make the supplement column visible.
                Field<CheckBox>(view, "cbSupplementary").Checked = true;
                Assert.True(Field<DataGridViewColumn>(view, "colSupple").Visible);
            }
        }

        [Fact]
        public void TrendAndWaveformPopupsDrawTheSelectedEvent()
        {
            var db = MeterBackup("Popups-127.0.0.1-20240131_12_00_00");
            using (var form = new FormViewerA7300())
            {
                var view = new EventLogMeterViewV2 { Alias = DaldadexType.A7300 };
                var grid = Open(form, view, db, 2);
                // Row 1 is event 1, the start event with FetchedIndex 7, and so the only event
                // with trend and waveform rows.
                grid.Rows[1].Selected = true;

                foreach (var popup in new[] { "Trend", "Waveform" })
                {
                    // Handler, popup field and drop button follow one naming pattern for Trend and
                    // Waveform, so one loop covers both.
                    Click(view, "Ubd" + popup + "_Click");
                    var box = Field<FormPopupBox>(view, "_d" + popup);
                    Pump(() => PopupTests.HasPhaseLines(box.Ctrl));
                    Assert.True(PopupTests.HasPhaseLines(box.Ctrl));
                    Assert.True(Field<UserButtonDrop>(view, "ubd" + popup).Checked);
                    box.Close();
                }
            }
        }

        [Fact]
        public void ExportWritesConfigurationAndData()
        {
            var db = MeterBackup("Export-127.0.0.1-20240131_12_00_00");
            var cfg = Path.Combine(Path.GetDirectoryName(db), "export.cfg");
            var dat = Path.ChangeExtension(cfg, ".dat");
            // Old output is deleted so the existence check below can pass only on files written by
            // this run.
            File.Delete(cfg);
            File.Delete(dat);
            using (var form = new FormViewerA7300())
            using (var timer = new Timer { Interval = 200 })
            {
                var view = new EventLogMeterViewV2 { Alias = DaldadexType.A7300 };
                var grid = Open(form, view, db, 2);
                grid.Rows[1].Selected = true;

                // Answers the station-data popup with OK, then the file dialog with the path.
                timer.Tick += (ss, ee) =>
                {
                    // OpenForms is copied to a list because a click can close a form while the
                    // collection is being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        var buttons = All(f).OfType<Button>().ToList();
                        // Modal tells the station-data prompt apart from other open FormPopupBox
                        // instances.
                        if (f is FormPopupBox && f.Modal)
                            buttons.First(b => b.Text == "OK").PerformClick();
                        else if (buttons.Any(b => b.Text == "Save"))
                        {
                            // The file-name box is found by its default text starting with "7300."
                            // and replaced with the full cfg path; the data file is expected
                            // beside it as export.dat.
                            All(f).OfType<ComboBox>().First(c => c.Text.StartsWith("7300.")).Text = cfg;
                            buttons.First(b => b.Text == "Save").PerformClick();
                        }
                    }
                };
                timer.Start();
                Click(view, "UbdComtrade_Click");
                // Waits until the data file exists and has content.
                Pump(() => File.Exists(dat) && new FileInfo(dat).Length > 0);

                // The sample-rate line must carry 7680 Hz with all 4608 samples, and the data file
                // must hold one line per sample.
                Assert.Contains("7680,4608", File.ReadAllLines(cfg));
                Assert.Equal(4608, File.ReadAllLines(dat).Length);
            }
        }

        /// <summary>
        /// Walks the control tree depth first, each control before its children, so buttons and
        /// boxes nested inside a dialog's panels are found too.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(f => new[] { f }.Concat(All(f)));
    }
}
