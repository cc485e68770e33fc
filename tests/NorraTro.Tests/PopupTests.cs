/*
 * Checks the event popup panels by rendering them to bitmaps. A trend or waveform with no usable
 * data must draw no coloured phase line, while a single cycle of current must draw one. The second
 * test goes through the meter log view: it loads a backup, hides one grid row and selects another,
 * then opens the PQ curve popup through a private method. It checks the records, selection and
 * curve type the panel receives, and the drop button state.
 */
using NorraTro.Modbus.A7300.Event.Meter;
using NorraTro.Presentation;
using NorraTro.Util;
using NorraTro.View.A7300.Event;
using NorraTro.View.Borderless;
using NorraTro.View.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NorraTro.Tests
{
    public class PopupTests
    {
        /// <summary>
        /// Panels take a list of wrapped records; a one-element list stands for a single selected
        /// event.
        /// </summary>
        static List<Wrapper<T>> Wrap<T>(T data) => new List<Wrapper<T>> { new Wrapper<T> { Data = data } };

        // Only the phase lines are drawn in colour; frame, grid and text are grey.
        internal static bool HasPhaseLines(Control c)
        {
            using (var b = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(b, new Rectangle(Point.Empty, c.Size));
                for (int x = 0; x < b.Width; x++)
                    for (int y = 0; y < b.Height; y++)
                    {
                        var p = b.GetPixel(x, y);
                        // A pixel counts as coloured when its channels differ by more than 60:
                        // grey, with equal R, G and B, differs by 0, while pure red (255, 0, 0)
                        // differs by 255.
                        if (Math.Max(p.R, Math.Max(p.G, p.B)) - Math.Min(p.R, Math.Min(p.G, p.B)) > 60)
                            return true;
                    }
                return false;
            }
        }

        [Fact]
        public void EventWithoutDataShowsEmptyPlots()
        {
            var trend = new PanelEventTrend();
            trend.OnStarting();
            trend.OnComplete(TimeSpan.Zero, Wrap(new StuffEventTrend { EventAlias = "#1", VoltageRms = null, CurrentRms = null }));
            Assert.False(HasPhaseLines(trend));

            // A record of missing values only (NaN) is no data either.
            var nan = new[] { new[] { float.NaN, float.NaN }, new float[0], new float[0] };
            trend.OnComplete(TimeSpan.Zero, Wrap(new StuffEventTrend { EventAlias = "#1", VoltageRms = nan, CurrentRms = null }));
            Assert.False(HasPhaseLines(trend));

            var wave = new PanelEventWaveform();
            wave.OnComplete(TimeSpan.Zero, Wrap(new StuffEventWaveform { EventAlias = "#2", VList = null, IList = null }));
            Assert.False(HasPhaseLines(wave));

            // Phase A swings between +100 and -100 counts at scale 0.5, while B and C stay at
            // zero; this single phase must be enough to draw.
            var cycle = new StuffWaveformCycle { PhaseA = new short[] { 0, 100, -100, 0 }, PhaseB = new short[4], PhaseC = new short[4], ScaleFactorA = 0.5f };
            wave.OnComplete(TimeSpan.Zero, Wrap(new StuffEventWaveform { EventAlias = "#2", VList = null, IList = new List<StuffWaveformCycle> { cycle } }));
            // Current data alone, with VList null, must still be drawn.
            Assert.True(HasPhaseLines(wave));
        }

        // Through the view: the popup gets every End event of the file, hidden rows too, and
        // marks the selected one; the drop button stays pressed while it is open.
        [Fact]
        public void PQCurveTakesEveryEndEventOfTheFile()
        {
            var db = Backup.Create("Pq1-127.0.0.1-20240131_12_00_00");
            // Event 1 is a start, events 2 and 3 are end events (a dip and an interruption), and
            // event 4 is a plain transient; only 2 and 3 are expected in the curve popup.
            Backup.Exec(db, "INSERT INTO PQEvent (EventNumber, EventUtc, Kind, PowerQuality, Signal, Function, FetchedIndex, "
                + "VPrimary, VSecondary, CycleIndex, Magnitude, DurationMs) VALUES (1, 0, 1, 1, 0, 0, 1, 1900, 1900, 5, NULL, NULL),"
                + "(2, 0, 2, 1, 0, 0, 1, 1900, 1900, 5, 60, 150), (3, 0, 2, 2, 0, 0, 2, 1900, 1900, 5, 125, 300), (4, 0, 0, 4, 0, 0, 3, NULL, NULL, NULL, NULL, NULL)");
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            using (var form = new Form())
            {
                var view = new EventLogMeterViewV2();
                form.Controls.Add(view);
                form.Show();
                view.AssignMany(db);
                view.RefreshMany();
                var grid = (DataGridView)typeof(EventLogMeterViewV2).GetField("dvEvent", flags).GetValue(view);
                // Waits up to 500 rounds of 10 ms for all four rows to arrive.
                for (int i = 0; i < 500 && grid.Rows.Count < 4; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                var rows = grid.Rows.Cast<DataGridViewRow>().ToList();
                // Hiding event 3 and selecting only event 2 shows that the popup ignores grid
                // filtering but follows the selection.
                rows.Single(f => ((StuffEvent64PQCurve)f.Tag).EventNumber == 3).Visible = false;
                grid.ClearSelection();
                rows.Single(f => ((StuffEvent64PQCurve)f.Tag).EventNumber == 2).Selected = true;

                typeof(EventLogMeterViewV2).GetMethod("ShowPQCurve", flags).Invoke(view, new object[] { true });
                var popup = (FormPopupBox)typeof(EventLogMeterViewV2).GetField("_dPQCurve", flags).GetValue(view);
                var panel = (PanelEventPQCurve)popup.Ctrl;
                var button = (UserButtonDrop)typeof(EventLogMeterViewV2).GetField("ubdPQCurve", flags).GetValue(view);

                // Both end events appear, newest first, including the hidden event 3.
                Assert.Equal(new long[] { 3, 2 }, panel.ListItem.Select(f => f.EventNumber));
                Assert.Equal(2, panel.SelectedItem.EventNumber);
                // The curve follows the selected event's type: event 2 is a dip, which Convert
                // maps to SEMI_F47.
                Assert.Equal(InnerCurveType.SEMI_F47, panel.CurveType);
                Assert.True(button.Checked);
                popup.Close();
                // DoEvents lets the close be processed before the button state is checked.
                Application.DoEvents();
                Assert.False(button.Checked);
            }
        }
    }
}
