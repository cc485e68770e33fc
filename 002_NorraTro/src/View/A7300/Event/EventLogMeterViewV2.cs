/*
 * Shows the power-quality events stored in one SQLite file as a filterable grid, and from a
 * selected event opens trend, waveform and PQ-curve popups or exports a COMTRADE file pair.
 * AssignMany records the file path, clears the grid and fills the IP and date header fields. It
 * loads nothing; RefreshMany then reads the rows on a worker thread and hands them to FillSpread.
 * The three filter menus hold the type, signal and function names a row must match, and
 * FilterSpread and FillSpread both test rows against them through IsRowVisible. Each row's Tag
 * carries its event object, and the popup, export, selection and scroll-minimap code all read it
 * from there.
 */
using NorraTro.Modbus;
using NorraTro.Modbus.A7300.Event;
using NorraTro.Modbus.A7300.Event.Meter;
using NorraTro.Presentation;
using NorraTro.Util;
using NorraTro.View.Borderless;
using NorraTro.View.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace NorraTro.View.A7300.Event
{
    [ToolboxItem(false)]
    public sealed class EventLogMeterViewV2 : UserControl, IPollablePath
    {
        /// <summary>
        /// Each filter menu lists the names of one enum. Its checked names are compared as strings
        /// against the row's event in IsRowVisible.
        /// </summary>
        readonly ContextMenu<FilterCommand> _cmFilterEventType = new ContextMenu<FilterCommand>();
        readonly ContextMenu<FilterCommand> _cmFilterEventSignal = new ContextMenu<FilterCommand>();
        readonly ContextMenu<FilterCommand> _cmFilterEventFunction = new ContextMenu<FilterCommand>();

        /// <summary>
        /// Created in the constructor by InitializeVScroll. OnLoad relies on it already existing
        /// when it looks up legend colors for the type filter.
        /// </summary>
        BizVScroll<EventPowerQuality?> _bizVScroll;
        /// <summary>
        /// Refresh counter shown in the status bar. It is pre-incremented, so the first refresh
        /// reads #1.
        /// </summary>
        int _count = 0;
        bool _isUserDisposable;

        /// <summary>
        /// Stays null until AssignMany runs. Refresh, trend and waveform lookups, and the export's
        /// station and IP parsing all read it.
        /// </summary>
        string _fullPath = null;
        /// <summary>
        /// At most one popup of each kind is kept. Each is created lazily by its Show method, and
        /// OnHandleDestroyed disposes all three.
        /// </summary>
        FormPopupBox _dTrend = null;
        FormPopupBox _dWaveform = null;
        FormPopupBox _dPQCurve = null;
        /// <summary>
        /// Taken when the PQ-curve panel is updated and when the control removes and disposes
        /// itself.
        /// </summary>
        readonly object _syncObject = new object();

        private System.ComponentModel.IContainer components = null;
        private UserSideDock usLeft;
        private UserSideDock usRight;
        private UserButtonExit ubClose;
        private UserTextBox usCurrIPAddr;
        private UserShape usIPAddrLabel;
        private UserMenuTitle usTop;
        private UserPanelTrail pBottom;
        private UserShape usBottom;
        private System.Windows.Forms.DataGridView dvEvent;
        private UserGroupLabel usTitle;
        private System.Windows.Forms.Panel pAuto;
        private UserLoading userLoading;
        private UserButtonTrail ubReset;
        private UserVScroll mmEvent;
        private UserButtonDrop ubdEventType;
        private System.Windows.Forms.FlowLayoutPanel flpCtrl;
        private UserButtonDrop ubdTrend;
        private UserButtonDrop ubdWaveform;
        private UserButtonDrop ubdPQCurve;
        private System.Windows.Forms.CheckBox cbSupplementary;
        private UserButtonDrop ubdEventFunction;
        private UserButtonDrop ubdEventSignal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTypeA;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSignal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFunction;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDetail;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSupple;
        private UserButtonDrop ubdComtrade;
        private System.Windows.Forms.Label sepExport;
        private System.Windows.Forms.Label sepPopups;
        private UserTextBox usBackupDate;
        private UserShape usBackupDateLabel;

        public DaldadexType Alias { get; set; }

        public bool IsUserDisposable
        {
            get { return _isUserDisposable; }
            // The close button is visible only while the control is marked user-disposable.
            set { _isUserDisposable = value; this.ubClose.Visible = value; }
        }

        public EventLogMeterViewV2()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it wires dvEvent and mmEvent events and
            // needs both controls to exist.
            this.InitializeVScroll(dvEvent, mmEvent);
            this.dvEvent.InitializeSpread();

            foreach (DataGridViewColumn it in this.dvEvent.Columns)
                it.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

            // The smaller font is shared by the Description and Supplementary columns, whose
            // multi-line text sets the row height under AllCells auto-sizing.
            var font = new Font(this.Font.FontFamily, 8f);
            var suppleColor = Color.FromArgb(55, 82, 110);

            this.colDetail.DefaultCellStyle.Font = font;
            this.colDetail.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            this.colDetail.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;

            this.colSupple.DefaultCellStyle.Font = font;
            this.colSupple.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            this.colSupple.DefaultCellStyle.ForeColor = suppleColor;
            this.colSupple.DefaultCellStyle.SelectionForeColor = suppleColor;
            this.colSupple.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colSupple.HeaderCell.Style.ForeColor = suppleColor;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Quality names use ToDisplayString while signal and function use ToString. These must
            // match the strings IsRowVisible builds, or no row would pass its filter.
            var listQuality = Enum.GetValues(typeof(EventPowerQuality)).OfType<EventPowerQuality>().Select(f => new { Value = f, Name = f.ToDisplayString() }).ToList();
            var listSignal = Enum.GetValues(typeof(EventSignal)).OfType<EventSignal>().Select(f => new { Value = f, Name = f.ToString() }).ToList();
            var listFunction = Enum.GetValues(typeof(EventFunction)).OfType<EventFunction>().Select(f => new { Value = f, Name = f.ToString() }).ToList();

            this._cmFilterEventType.InitializeFilter(this.ubdEventType, 140, listQuality.Select(f => f.Name).ToList(), this.FilterSpread);
            this._cmFilterEventSignal.InitializeFilter(this.ubdEventSignal, 90, listSignal.Select(f => f.Name).ToList(), this.FilterSpread);
            this._cmFilterEventFunction.InitializeFilter(this.ubdEventFunction, 90, listFunction.Select(f => f.Name).ToList(), this.FilterSpread);

            // Draws a color legend on each type-filter entry. An entry is skipped when no checkbox
            // exists for the name or the minimap has no color for that quality.
            foreach (var pair in listQuality)
            {
                var checkbox = this._cmFilterEventType.InnerControl.GetControlFrom(pair.Name);
                if (checkbox == null)
                    continue;

                var color = this._bizVScroll.GetColor(pair.Value);
                if (color == null)
                    continue;

                checkbox.PaintCustom = (ss, ee) => ss.PaintLegend(ee, color.Value);
            }

            // Aligns the Supplementary column with the checkbox's starting state, because
            // CheckedChanged only fires on later changes.
            this.colSupple.Visible = this.cbSupplementary.Checked;

            base.OnLoad(e);
        }

        /// <summary>
        /// Closes the popups along with this control, since they were shown with this control as
        /// owner and are not children of it.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            this._dPQCurve?.Dispose();
            this._dWaveform?.Dispose();
            this._dTrend?.Dispose();

            base.OnHandleDestroyed(e);
        }

        public bool AssignMany(string fullPath)
        {
            //Assign은 path 새로 준다고 끝나는게 아니라서 이렇게 안정장치를 걸어줄 수 밖에 없다.
            if (this._fullPath == fullPath)
                return false;

            //파일에 대한 스트림을 잡고있지 않으므로 한방에 날려야 한다.
            this.dvEvent.Rows.Clear();

            // Stored before parsing so that later refreshes and exports read the same file.
            this._fullPath = fullPath;

            // Parses the path for an IP and a date. A missing IP leaves the field empty, and a
            // missing date clears the backup-date field.
            _ContantsEvent.TryParse(this._fullPath, out var ip, out var date, out var _);

            this.usCurrIPAddr.Text = ip ?? String.Empty;

            if (date != null)
            {
                _SharedV2.MakeEventTimeInfo(date.Value, out var header, out var _);
                this.usBackupDate.Text = header;
            }
            else
            {
                this.usBackupDate.Text = String.Empty;
            }

            return true;
        }

        /// <summary>
        /// The Refresh button is disabled and the spinner shown until the rows are placed. The file
        /// read runs on the thread pool, and the code after the await returns to the UI thread. If
        /// the file does not exist, the list stays empty, the elapsed time stays zero, and
        /// FillSpread simply clears the grid.
        /// </summary>
        public async void RefreshMany()
        {
            this.ubReset.Enabled = false;
            this.userLoading.Visible = true;

            TimeSpan ts = TimeSpan.Zero;

            var data = new List<StuffEvent64PQCurve>();

            await Task.Factory.StartNew(() =>
            {
                var stopwatch = Stopwatch.StartNew();
                if (File.Exists(this._fullPath) == false)
                    return;

                // Builds an SQLite version 3 connection string from the stored path. The file is
                // opened anew on every refresh and closed before the grid is filled.
                var connectionString = "Data Source=" + this._fullPath + ";Version=3;";
                try
                {
                    using (var conn = new SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(StuffEvent64PQCurveEx.GetQuery(), conn))
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A record that MakeStuff cannot convert is skipped, so one bad
                                // row does not abort the load. A failure to open the file or run
                                // the query keeps whatever rows were read before it.
                                try
                                {
                                    data.Add(StuffEvent64PQCurveEx.MakeStuff(reader));
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                // Elapsed time covers only opening and reading the file, not building the grid.
                ts = stopwatch.Elapsed;
            });

            // Shows the refresh count, the wall-clock time and the read time rounded to whole
            // milliseconds.
            this.usBottom.Text = $"Refresh | #{++this._count} | {DateTime.Now:HH:mm:ss} | {ts.TotalMilliseconds:f0} ms";

            try
            {
                // Lets the status text and spinner repaint before FillSpread occupies the UI
                // thread.
                Application.DoEvents();
            }
            catch
            {
            }

            try
            {
                // Any failure while filling is swallowed so the button and spinner below are
                // always restored.
                this.FillSpread(data);
            }
            catch
            {
            }

            this.ubReset.Enabled = true;
            this.userLoading.Visible = false;
        }

        /// <summary>
        /// Both lookups receive the database path and are called from background tasks in
        /// ShowTrend, ShowWaveform and ExportComtrade.
        /// </summary>
        StuffEventTrend GetTrend(StuffEvent64PQCurve ev) => ev.GetTrend(this._fullPath);
        StuffEventWaveform GetWaveform(StuffEvent64PQCurve ev) => ev.GetWaveform(this._fullPath);

        /// <summary>
        /// Passed to dip 3-phase events so that the dates inside their descriptions use the same
        /// header format as the Time column.
        /// </summary>
        static string FormatDate(DateTime f)
        {
            _SharedV2.MakeEventTimeInfo(f, out var header, out var _);
            return header;
        }

        /// <summary>
        /// Rebuilds the whole grid from a list of events. Each row's visibility is set from the
        /// current filters, so a refresh does not undo filtering.
        /// </summary>
        void FillSpread(List<StuffEvent64PQCurve> data)
        {
            // A null list is treated as empty, which leaves the grid cleared.
            data = data ?? new List<StuffEvent64PQCurve>();

            // The filter selections are read once so every row is judged against the same choice.
            var filterType = this._cmFilterEventType.InnerControl.SelectedItems.ToList<String>();
            var filterSignal = this._cmFilterEventSignal.InnerControl.SelectedItems.ToList<String>();
            var filterFunction = this._cmFilterEventFunction.InnerControl.SelectedItems.ToList<String>();

            this.dvEvent.Rows.Clear();

            // The query is ordered, so each row's index is its place in data and sorting by it
            // keeps rows in the order the query returned them.
            var rows = data.AsParallel().AsOrdered().WithDegreeOfParallelism(16).Where(f => f != null).Select((item, index) =>
            {
                // Rows are built on worker threads before they are added to the grid; CreateCells
                // only copies the grid's column layout.
                var row = new DataGridViewRow();
                row.CreateCells(this.dvEvent);

                // The header goes into the Time cell and the fuller text into that cell's tooltip.
                _SharedV2.MakeEventTimeInfo(item.EventUtc, out var header, out var tooltip);

                var supple = string.Join(Environment.NewLine, item.GetSupple());

                string value;
                // Dip 3-phase events take the date formatter for their description; all other
                // events use the plain GetDesc.
                if (item is StuffEvent64Dip3Phase ev)
                    value = string.Join(Environment.NewLine, ev.GetDesc(FormatDate));
                else
                    value = string.Join(Environment.NewLine, item.GetDesc());

                // The Tag is the link back to the event for filtering, minimap coloring, popups,
                // export and button enabling.
                row.Tag = item;
                // The value order must match the column order set in InitializeComponent: Index,
                // Type, Signal, Function, Time, Description, Supplementary.
                row.SetValues(new Object[] { item.EventNumber, item.PowerQuality.ToDisplayString(), item.Signal, item.Function, header, value, supple });
                row.Cells[this.colDate.Index].ToolTipText = tooltip;

                row.Resizable = DataGridViewTriState.False;
                row.Visible = IsRowVisible(item, filterType, filterSignal, filterFunction);
                return new { Row = row, Index = index };
            }).OrderBy(f => f.Index).Select(f => f.Row).ToArray();

            // AddRange adds all rows in one call. It is skipped when nothing was built.
            if (0 < rows.Length)
            {
                this.dvEvent.Rows.AddRange(rows);
                // Clearing the selection means the popup buttons start disabled until the user
                // picks a row.
                this.dvEvent.ClearSelection();
                this.dvEvent.PerformLayout();
            }
        }

        /// <summary>
        /// Called by the filter menus when their selection changes. Visibility for every row is
        /// computed on a worker thread and applied on the UI thread in the continuation. The grid
        /// stays disabled meanwhile and is re-enabled 200 ms after the work ends, even if it fails.
        /// </summary>
        async void FilterSpread()
        {
            try
            {
                //여기에서 미리 받아놔야 한다. UI가 다른 테스크에서 리얼타임으로 움직인다.
                var filterType = this._cmFilterEventType.InnerControl.SelectedItems.ToList<String>();
                var filterSignal = this._cmFilterEventSignal.InnerControl.SelectedItems.ToList<String>();
                var filterFunction = this._cmFilterEventFunction.InnerControl.SelectedItems.ToList<String>();

                this.dvEvent.Enabled = false;
                await Task.Factory.StartNew(() =>
                {
                    // Produces one row-and-visibility pair per row, tested against the filter
                    // lists captured above.
                    return this.dvEvent.Rows.OfType<DataGridViewRow>().Select(f => new { Row = f, Visible = IsRowVisible(f.Tag as StuffEvent64PQCurve, filterType, filterSignal, filterFunction) }).ToList();
                }).ContinueWith(tt => tt.Result.ForEach(pair =>
                {
                    pair.Row.Visible = pair.Visible;
                    // A row that becomes hidden also loses its selection, so the popup buttons
                    // never act on an invisible row. A visible row keeps whatever selection it
                    // had.
                    pair.Row.Selected &= pair.Visible;
                }), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
            finally
            {
                // The pause runs before the grid is re-enabled, even when an exception is leaving
                // the method.
                await Task.Delay(200);
                this.dvEvent.Enabled = true;
            }
        }

        /// <summary>
        /// A row is shown only if its event passes all three filters. A null list lets every value
        /// through for that criterion, while an empty list rejects all values. A row without an
        /// event Tag is always hidden.
        /// </summary>
        static Boolean IsRowVisible(StuffEvent64PQCurve item, List<String> listType, List<String> listSignal, List<String> listfunction)
        {
            if (item == null)
                return false;

            var b0 = listType?.Contains(item.PowerQuality.ToDisplayString()) ?? true;
            var b1 = listSignal?.Contains(item.Signal.ToString()) ?? true;
            var b2 = listfunction?.Contains(item.Function.ToString()) ?? true;

            return b0 & b1 & b2;
        }

        void InitializeVScroll(DataGridView dv, UserVScroll mm)
        {
            // The minimap keys are every quality value as a nullable, matching the null key
            // MakeKey returns for rows without an event.
            var listAlrm = Enum.GetValues(typeof(EventPowerQuality)).OfType<EventPowerQuality?>().ToList();

            // MakeKey maps a grid row to the quality of its event, which the minimap uses to mark
            // that row's position.
            this._bizVScroll = new BizVScroll<EventPowerQuality?>(listAlrm)
            {
                MakeKey = row =>
                {
                    var item = row.Tag as StuffEvent64PQCurve;
                    return item?.PowerQuality;
                },
            };

            // The minimap shows only while the grid's own vertical scroll bar does. If no scroll
            // bar control is found, its visibility is not linked.
            var vScroll = dv.Controls.OfType<VScrollBar>().FirstOrDefault();
            if (vScroll != null)
                vScroll.VisibleChanged += (ss, ee) => mm.Visible = vScroll.Visible;

            // Each grid repaint pushes the grid's state into the minimap. Picking a spot on the
            // minimap scrolls the grid there, and wheel input on it moves focus to the grid.
            dv.Paint += (ss, ee) => this._bizVScroll.UpdateFrom(mm, dv);

            mm.SelectionChanged += (ss, ee) => this._bizVScroll.UpdateTo(mm, dv, ee.Index);
            mm.MouseWheel += (ss, ee) => dv.Focus();
        }

        /// <summary>
        /// With createNew false, as on a double-click, it only refreshes a PQ-curve popup that is
        /// already open. Otherwise it creates the popup when none exists, when it was disposed, or
        /// when it holds another panel type. The button's checked state is cleared when the popup's
        /// handle is destroyed.
        /// </summary>
        void ShowPQCurve(Boolean createNew = true)
        {
            DataGridViewRow row = this.dvEvent.SelectedRows.OfType<DataGridViewRow>().FirstOrDefault();
            if (row == null)
                return;

            var item = row.Tag as StuffEvent64PQCurve;

            //FormClosed -> ctrl이 null이다으로 판단해도 되는 애임.
            if (this._dPQCurve == null || this._dPQCurve.IsDisposed || !(this._dPQCurve.Ctrl is PanelEventPQCurve))
            {
                if (createNew == false)
                    return;

                this._dPQCurve?.Close();
                this._dPQCurve?.Dispose();

                this.ubdPQCurve.Checked = true;

                var ctrl = new PanelEventPQCurve();
                this._dPQCurve = new FormPopupBox
                {
                    Ctrl = ctrl,
                    StartPosition = FormStartPosition.CenterScreen
                };
                this._dPQCurve.HandleDestroyed += (ss, ee) => this.ubdPQCurve.Checked = false;
                this._dPQCurve.Show(this);
            }
            else
            {
                this._dPQCurve.Focus();
            }

            // The curve is drawn from every end-event row, hidden ones included, with the selected
            // row highlighted when it is an end event.
            var endPoints = this.dvEvent.Rows.OfType<DataGridViewRow>().Select(f => f.Tag).OfType<StuffEvent64PQCurveEnd>().ToList();

            lock (this._syncObject)
            {
                var dv = this._dPQCurve.Ctrl as PanelEventPQCurve;
                if (dv != null)
                {
                    dv.SelectedItem = item as StuffEvent64PQCurveEnd;
                    dv.ListItem = endPoints;
                    // Without a selected event the curve type falls back to the enum default.
                    dv.CurveType = item != null ? item.PowerQuality.Convert() : default(InnerCurveType);
                    dv.UpdatePQCurve();

                }
            }
        }

        /// <summary>
        /// Opens or reuses the trend popup, then fetches the trend for the selected event on a
        /// worker thread. OnStarting runs before the fetch and OnComplete after it, with a single
        /// wrapped item and a zero elapsed time.
        /// </summary>
        async void ShowTrend(Boolean createNew = true)
        {
            DataGridViewRow row = this.dvEvent.SelectedRows.OfType<DataGridViewRow>().FirstOrDefault();
            if (row == null)
                return;

            StuffEvent64PQCurve ev = row.Tag as StuffEvent64PQCurve;
            if (ev == null)
                return;

            //FormClosed -> ctrl이 null이다으로 판단해도 되는 애임.
            if (this._dTrend == null || this._dTrend.IsDisposed || !(this._dTrend.Ctrl is PanelEventTrend))
            {
                if (createNew == false)
                    return;

                this._dTrend?.Close();
                this._dTrend?.Dispose();

                this.ubdTrend.Checked = true;

                var pp = new PanelEventTrend();
                this._dTrend = new FormPopupBox
                {
                    Ctrl = pp,
                    StartPosition = FormStartPosition.CenterScreen
                };
                this._dTrend.HandleDestroyed += (ss, ee) => this.ubdTrend.Checked = false;
                this._dTrend.Show(this);
            }
            else
            {
                this._dTrend.Focus();
            }

            var ctrl = this._dTrend.Ctrl as PanelEventTrend;
            if (ctrl != null)
            {
                ctrl.OnStarting();

                // When no trend is found, the panel is still completed with a placeholder that
                // carries only the event's identity and time and has no RMS data.
                var src = await Task.Factory.StartNew(() => this.GetTrend(ev)) ?? new StuffEventTrend
                {
                    EventAlias = ev.GetAlias(),
                    EventUtc = ev.EventUtc,
                    FetchedIndex = (uint)ev.FetchedIndex,
                    VoltageRms = null,
                    CurrentRms = null
                };

                var data = new List<Wrapper<StuffEventTrend>>
                {
                    new Wrapper<StuffEventTrend>
                    {
                        Data = src
                    }
                };

                ctrl.OnComplete(TimeSpan.Zero, data);
            }
        }

        /// <summary>
        /// Follows the same popup pattern as ShowTrend. A missing waveform is replaced by a
        /// placeholder whose current and voltage lists are null.
        /// </summary>
        async void ShowWaveform(Boolean createNew = true)
        {
            DataGridViewRow row = this.dvEvent.SelectedRows.OfType<DataGridViewRow>().FirstOrDefault();
            if (row == null)
                return;

            StuffEvent64PQCurve ev = row.Tag as StuffEvent64PQCurve;
            if (ev == null)
                return;

            //FormClosed -> ctrl이 null이다으로 판단해도 되는 애임.
            if (this._dWaveform == null || this._dWaveform.IsDisposed || !(this._dWaveform.Ctrl is PanelEventWaveform))
            {
                if (createNew == false)
                    return;

                this._dWaveform?.Close();
                this._dWaveform?.Dispose();

                this.ubdWaveform.Checked = true;

                var pp = new PanelEventWaveform();
                this._dWaveform = new FormPopupBox
                {
                    Ctrl = pp,
                    StartPosition = FormStartPosition.CenterScreen
                };
                this._dWaveform.HandleDestroyed += (ss, ee) => this.ubdWaveform.Checked = false;
                this._dWaveform.Show(this);
            }
            else
            {
                this._dWaveform.Focus();
            }

            var ctrl = this._dWaveform.Ctrl as PanelEventWaveform;
            if (ctrl != null)
            {
                ctrl.OnStarting();

                var src = await Task.Factory.StartNew(() => this.GetWaveform(ev)) ?? new StuffEventWaveform
                {
                    EventAlias = ev.GetAlias(),
                    EventUtc = ev.EventUtc,
                    FetchedIndex = (uint)ev.FetchedIndex,
                    IList = null,
                    VList = null,
                };

                var data = new List<Wrapper<StuffEventWaveform>>
                {
                    new Wrapper<StuffEventWaveform>
                    {
                        Data = src
                    }
                };

                ctrl.OnComplete(TimeSpan.Zero, data);
            }
        }

        /// <summary>
        /// The export button stays checked while the waveform is fetched and exported, and is
        /// unchecked in every case. Without voltage and current data it shows a message and writes
        /// nothing.
        /// </summary>
        async void ExportComtrade()
        {
            DataGridViewRow row = this.dvEvent.SelectedRows.OfType<DataGridViewRow>().FirstOrDefault();
            if (row == null)
                return;

            StuffEvent64PQCurve ev = row.Tag as StuffEvent64PQCurve;
            if (ev == null)
                return;

            try
            {
                this.ubdComtrade.Checked = true;
                var src = await Task.Factory.StartNew(() => this.GetWaveform(ev));
                if (src == null || src.VList == null || src.IList == null)
                {
                    MessageBox2.Show(_ContantsEvent.MESSAGE_NO_DATA_COMTRADE, _ContantsEvent.CAPTION_NO_DATA_COMTRADE, MessageBoxButtons.OK);
                    return;
                }

                this.ExportComtradeInner(ev, src);
            }
            finally
            {
                this.ubdComtrade.Checked = false;
            }
        }

        /// <summary>
        /// Builds a COMTRADE 1999 configuration and data file pair from one event's waveform. The
        /// voltage ratings and cycle index come from a start or end event, or from the defaults
        /// below for any other event. The user can edit these, together with station and device, in
        /// a dialog before choosing the file name.
        /// </summary>
        void ExportComtradeInner(StuffEvent64PQCurve ev, StuffEventWaveform waveform)
        {
            if (waveform == null)
                return;

            if (ev == null)
                return;

            uint volt_primary = 1900;
            ushort volt_secondary = 1900;
            float cycle_index = 5;

            var start = ev as StuffEvent64PQCurveStart;
            if (start != null)
            {
                volt_primary = start.VPrimary;
                volt_secondary = start.VSecondary;
                cycle_index = start.CycleIndex;
            }
            else
            {
                var end = ev as StuffEvent64PQCurveEnd;
                if (end != null)
                {
                    volt_primary = end.VPrimary;
                    volt_secondary = end.VSecondary;
                    cycle_index = end.CycleIndex;
                }
            }

            _ContantsEvent.TryParse(this._fullPath, out var ip, out var date, out var station);

            // Ratings are held in tenths, so a stored 1900 appears in the dialog as 190.
            var pp = new PanelComtradeInfo
            {
                Result = new ComtradeInfo
                {
                    StationName = station,
                    DeviceID = ip,
                    VoltagePrimary = volt_primary * 0.1f,
                    VoltageSecondary = volt_secondary * 0.1f,
                    CycleIndex = cycle_index,
                }
            };
            // Cancelling the info dialog ends the export before any file dialog opens. The edited
            // result is copied once the dialog has closed.
            using (var dv = new FormPopupBox
            {
                Ctrl = pp,
                StartPosition = FormStartPosition.CenterParent
            })
            {
                if (dv.ShowDialog() != DialogResult.OK)
                    return;
            }

            var res = new ComtradeInfo(pp.Result);

            String path;
            using (var dlg = new SaveFileDialog())
            {
                dlg.Filter = Primitives.Comtrade.Comtrade1999.FILE_FILTER_CONFIGURATION;
                // The suggested name combines the fetched index with the event time down to the
                // second.
                dlg.FileName = $"7300.{ev.FetchedIndex}.{ev.EventUtc:yyyyMMdd_HH_mm_ss}";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                path = dlg.FileName;
            }

            // Removing the configuration extension gives a base path, and both files are written
            // at that base path with their own extensions.
            var fullpath = path.Replace(Primitives.Comtrade.Comtrade1999.EXTENSION_CONFIGURATION, "");

            // 36 × 128 gives 4608 samples per channel. At the sampling rate set below, 128 × 60 =
            // 7680 per second, that is 0.6 s, which matches the seconds used for timestamps.
            var ratio = 128;
            var fixedSampleCount = 36;
            var eventSamplingDataCount = fixedSampleCount * ratio;

            // Each channel's factor is (peak + 10) × 2 / 65535, where the peak is the largest
            // absolute scaled value. For a peak of 100 this gives 220/65535 ≈ 0.003357, and 100
            // divided by it is about 29789. The +10 keeps each peak quotient below 32767.5, so it
            // fits a short, and keeps the factor above zero when a channel is flat.
            var newScaleFactor = new float[6];
            var vn = new float[]
            {
                    waveform.VList.Select(f=>GetMaxAbs(f.PhaseA, f.ScaleFactorA)).Max(),
                    waveform.VList.Select(f=>GetMaxAbs(f.PhaseB, f.ScaleFactorB)).Max(),
                    waveform.VList.Select(f=>GetMaxAbs(f.PhaseC, f.ScaleFactorC)).Max(),
                    waveform.IList.Select(f=>GetMaxAbs(f.PhaseA, f.ScaleFactorA)).Max(),
                    waveform.IList.Select(f=>GetMaxAbs(f.PhaseB, f.ScaleFactorB)).Max(),
                    waveform.IList.Select(f=>GetMaxAbs(f.PhaseC, f.ScaleFactorC)).Max(),
            };
            for (int i = 0; i < 6; i++)
            {
                var v = vn[i];
                newScaleFactor[i] = (v + 10) * 2f / (short.MaxValue * 2 + 1);
            }

            var comtrade = new Primitives.Comtrade.Comtrade1999();

            var c = comtrade.Configuration;
            c.StationName = res.StationName;
            c.DeviceID = res.DeviceID;
            c.RevisionYear = Primitives.Comtrade.RevisionYear._1999;

            //Analog Channel
            var volt_prim = res.VoltagePrimary;
            var volt_second = res.VoltageSecondary;
            c.AnalogChannelInfoList.Add(new Primitives.Comtrade.AnalogChannelInfo(1, "VA", "V", newScaleFactor[0], 0, volt_prim, volt_second, Primitives.Comtrade.DataScalingIndentifier.PRIMARY));
            c.AnalogChannelInfoList.Add(new Primitives.Comtrade.AnalogChannelInfo(2, "VB", "V", newScaleFactor[1], 0, volt_prim, volt_second, Primitives.Comtrade.DataScalingIndentifier.PRIMARY));
            c.AnalogChannelInfoList.Add(new Primitives.Comtrade.AnalogChannelInfo(3, "VC", "V", newScaleFactor[2], 0, volt_prim, volt_second, Primitives.Comtrade.DataScalingIndentifier.PRIMARY));
            c.AnalogChannelInfoList.Add(new Primitives.Comtrade.AnalogChannelInfo(4, "IA", "A", newScaleFactor[3], 0, volt_prim, volt_second, Primitives.Comtrade.DataScalingIndentifier.PRIMARY));
            c.AnalogChannelInfoList.Add(new Primitives.Comtrade.AnalogChannelInfo(5, "IB", "A", newScaleFactor[4], 0, volt_prim, volt_second, Primitives.Comtrade.DataScalingIndentifier.PRIMARY));
            c.AnalogChannelInfoList.Add(new Primitives.Comtrade.AnalogChannelInfo(6, "IC", "A", newScaleFactor[5], 0, volt_prim, volt_second, Primitives.Comtrade.DataScalingIndentifier.PRIMARY));

            // The counts are recomputed from the channel lists. No status channels are added, so
            // the total equals the six analog channels.
            c.ChannelTotal = (UInt32)(c.AnalogChannelInfoList.Count + c.StatusChannelInfoList.Count);
            c.AnalogChannelCount = (UInt32)c.AnalogChannelInfoList.Count;
            c.StatusChannelCount = (UInt32)c.StatusChannelInfoList.Count;
            c.LineFrequency = 60;

            c.SampleRateCount = 1;

            // Resolves to 60 because the line frequency was set to 60 just above.
            var count = (UInt32)(c.LineFrequency >= 60 ? 60 : 50);
            var sr = new Primitives.Comtrade.SamplingRate(ratio * count, (UInt32)eventSamplingDataCount);
            c.SamplingRateList.Add(sr);

            // Sets how far before the trigger the record starts. With a cycle index of 5: (5.5 /
            // 12) × 0.2 + 0.2 ≈ 0.2917 s, so the start is rounded up to 292 ms before the event
            // time.
            var cycleRatio = (res.CycleIndex + 0.5f) / 12 * (0.2f) + 0.2f;
            var playTime_ms = cycleRatio * 1000;

            var add = -1 * Math.Ceiling(playTime_ms);

            c.DataRecordTriggerTime = waveform.EventUtc;
            c.DataRecordStartTime = waveform.EventUtc.AddMilliseconds(add);
            c.SaveFileType = res.FileType;
            c.TimeMultiplier = 1;

            double seconds = 0.6;
            // Sample i lies at 0.6 × i / 4608 s. Its timestamp below is truncated to microseconds,
            // so sample 1 at 130.2 µs is written as 130.
            var times = Enumerable.Range(0, eventSamplingDataCount).Select(f => seconds * f / eventSamplingDataCount).ToArray();
            // Each channel flattens all of its cycle records in list order into one stream of
            // scaled values.
            var floats1 = waveform.VList.SelectMany(f => GetScaled(f.PhaseA, f.ScaleFactorA));
            var floats2 = waveform.VList.SelectMany(f => GetScaled(f.PhaseB, f.ScaleFactorB));
            var floats3 = waveform.VList.SelectMany(f => GetScaled(f.PhaseC, f.ScaleFactorC));
            var floats4 = waveform.IList.SelectMany(f => GetScaled(f.PhaseA, f.ScaleFactorA));
            var floats5 = waveform.IList.SelectMany(f => GetScaled(f.PhaseB, f.ScaleFactorB));
            var floats6 = waveform.IList.SelectMany(f => GetScaled(f.PhaseC, f.ScaleFactorC));

            // Each value is divided by its channel factor, rounded, and stored as a short, which
            // is what the data file records together with the factor.
            var p1s = floats1.Select(f => Math.Round(f / newScaleFactor[0])).Select(f => (short)f).ToArray();
            var p2s = floats2.Select(f => Math.Round(f / newScaleFactor[1])).Select(f => (short)f).ToArray();
            var p3s = floats3.Select(f => Math.Round(f / newScaleFactor[2])).Select(f => (short)f).ToArray();
            var p4s = floats4.Select(f => Math.Round(f / newScaleFactor[3])).Select(f => (short)f).ToArray();
            var p5s = floats5.Select(f => Math.Round(f / newScaleFactor[4])).Select(f => (short)f).ToArray();
            var p6s = floats6.Select(f => Math.Round(f / newScaleFactor[5])).Select(f => (short)f).ToArray();

            // Each channel stream must hold at least 4608 values, because every sample reads index
            // i from all six arrays. Only the first 4608 values are written.
            for (int i = 0; i < eventSamplingDataCount; i++)
            {
                var data = new Primitives.Comtrade.SampleDataUnit();
                var index = i + 1;
                data.Index = (UInt32)index;
                data.TimeStamp = (UInt32)Math.Truncate(times[i] * 1000000);

                //Analog 3p Power Data
                data.AnalogValues.Add(p1s[i]);
                data.AnalogValues.Add(p2s[i]);
                data.AnalogValues.Add(p3s[i]);
                data.AnalogValues.Add(p4s[i]);
                data.AnalogValues.Add(p5s[i]);
                data.AnalogValues.Add(p6s[i]);

                comtrade.Data.SampleDataList.Add(data);
            }

            // The configuration file is written before the data file. A failure in either shows
            // its message, and a configuration file already written stays on disk.
            try
            {
                var pathcfg = fullpath + Primitives.Comtrade.Comtrade1999.EXTENSION_CONFIGURATION;
                using (var file = new FileStream(pathcfg, FileMode.Create, FileAccess.ReadWrite))
                {
                    comtrade.WriteConfiguration(file);
                }

                var pathdat = fullpath + Primitives.Comtrade.Comtrade1999.EXTENSION_DATA;
                using (var file = new FileStream(pathdat, FileMode.Create, FileAccess.ReadWrite))
                {
                    comtrade.WriteData(file);
                }
            }
            catch (Exception x)
            {
                MessageBox.Show("File save failed. " + x.Message);
            }
        }

        void CbSupplementary_CheckedChanged(object sender, EventArgs e)
        {
            // Relayout lets the two fill columns share the width again when the Supplementary
            // column appears or disappears.
            this.colSupple.Visible = this.cbSupplementary.Checked;
            this.dvEvent.PerformLayout();
        }

        void UbReset_Click(object sender, EventArgs e)
        {
            this.RefreshMany();
        }

        /// <summary>
        /// The control removes itself only when its parent is a Panel, and disposes itself under
        /// the same lock used by the PQ-curve update. With any other parent nothing happens.
        /// </summary>
        void UbClose_Click(object sender, EventArgs e)
        {
            lock (_syncObject)
            {
                var pp = this.Parent as Panel;
                if (pp == null)
                    return;

                pp.Controls.Remove(this);
                this.Dispose();
            }
        }

        void UbdEventType_Click(object sender, EventArgs e)
        {
            var button = this.ubdEventType;
            // Places the menu just below the button, with its right edge aligned to the button's
            // right edge.
            this._cmFilterEventType.Show(button, button.Width - this._cmFilterEventType.InnerControl.Width, button.Height + 1);
        }

        void UbdEventSignal_Click(object sender, EventArgs e)
        {
            var button = this.ubdEventSignal;
            this._cmFilterEventSignal.Show(button, button.Width - this._cmFilterEventSignal.InnerControl.Width, button.Height + 1);
        }

        void UbdEventFunction_Click(object sender, EventArgs e)
        {
            var button = this.ubdEventFunction;
            this._cmFilterEventFunction.Show(button, button.Width - this._cmFilterEventFunction.InnerControl.Width, button.Height + 1);
        }

        void UbdTrend_Click(object sender, EventArgs e) => this.ShowTrend(true);
        void UbdWaveform_Click(object sender, EventArgs e) => this.ShowWaveform(true);
        void UbdPQCurve_Click(object sender, EventArgs e) => this.ShowPQCurve(true);
        void UbdComtrade_Click(object sender, EventArgs e) => this.ExportComtrade();

        /// <summary>
        /// Trend and waveform need exactly one selected row. The PQ curve also needs that row to be
        /// an end event whose quality maps to a curve type other than None. Export needs the row to
        /// be a start or an end event.
        /// </summary>
        void DvEvent_SelectionChanged(object sender, EventArgs e)
        {
            this.ubdTrend.Enabled = this.dvEvent.SelectedRows.Count == 1;
            this.ubdWaveform.Enabled = this.dvEvent.SelectedRows.Count == 1;

            this.ubdPQCurve.Enabled = this.dvEvent.SelectedRows.Count == 1 && this.dvEvent.SelectedRows[0].Tag is StuffEvent64PQCurveEnd end && end.PowerQuality.Convert() != InnerCurveType.None;
            this.ubdComtrade.Enabled = this.dvEvent.SelectedRows.Count == 1 && (this.dvEvent.SelectedRows[0].Tag is StuffEvent64PQCurveStart || this.dvEvent.SelectedRows[0].Tag is StuffEvent64PQCurveEnd);
        }

        /// <summary>
        /// Refreshes only the popups that are already open, so a double-click never opens a new
        /// one.
        /// </summary>
        void DvEvent_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.ShowPQCurve(false);
            this.ShowTrend(false);
            this.ShowWaveform(false);
        }

        /// <summary>
        /// Each value is negated as an int, so -32768 counts as 32768. A null or empty array, which
        /// makes Max throw, yields 0.
        /// </summary>
        internal static float GetMaxAbs(Int16[] phase, float factor)
        {
            try
            {
                return phase.Max(v => (v < 0) ? -v : v) * factor;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Multiplies every raw sample by the factor. A null array yields null instead of throwing.
        /// </summary>
        internal static float[] GetScaled(Int16[] phase, float factor)
        {
            try
            {
                return phase.Select(v => v * factor).ToArray();
            }
            catch
            {
                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container before the base control disposes its child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls and wires their event handlers. The column order
        /// added to dvEvent here is the order FillSpread's SetValues relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dvEvent = new System.Windows.Forms.DataGridView();
            this.colIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTypeA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSignal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFunction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDetail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupple = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flpCtrl = new System.Windows.Forms.FlowLayoutPanel();
            this.ubdComtrade = new NorraTro.Presentation.UserButtonDrop();
            this.sepExport = new System.Windows.Forms.Label();
            this.ubdTrend = new NorraTro.Presentation.UserButtonDrop();
            this.ubdWaveform = new NorraTro.Presentation.UserButtonDrop();
            this.ubdPQCurve = new NorraTro.Presentation.UserButtonDrop();
            this.sepPopups = new System.Windows.Forms.Label();
            this.ubdEventFunction = new NorraTro.Presentation.UserButtonDrop();
            this.ubdEventSignal = new NorraTro.Presentation.UserButtonDrop();
            this.ubdEventType = new NorraTro.Presentation.UserButtonDrop();
            this.cbSupplementary = new System.Windows.Forms.CheckBox();
            this.mmEvent = new NorraTro.Presentation.UserVScroll();
            this.usCurrIPAddr = new NorraTro.Presentation.UserTextBox();
            this.usTitle = new NorraTro.Presentation.UserGroupLabel();
            this.usIPAddrLabel = new NorraTro.Presentation.UserShape();
            this.ubClose = new NorraTro.Presentation.UserButtonExit();
            this.usRight = new NorraTro.Presentation.UserSideDock();
            this.usLeft = new NorraTro.Presentation.UserSideDock();
            this.usTop = new NorraTro.Presentation.UserMenuTitle();
            this.pBottom = new NorraTro.Presentation.UserPanelTrail();
            this.pAuto = new System.Windows.Forms.Panel();
            this.userLoading = new NorraTro.Presentation.UserLoading();
            this.ubReset = new NorraTro.Presentation.UserButtonTrail();
            this.usBottom = new NorraTro.Presentation.UserShape();
            this.usBackupDate = new NorraTro.Presentation.UserTextBox();
            this.usBackupDateLabel = new NorraTro.Presentation.UserShape();
            ((System.ComponentModel.ISupportInitialize)(this.dvEvent)).BeginInit();
            this.flpCtrl.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.pAuto.SuspendLayout();
            this.SuspendLayout();
            // 
            // dvEvent
            // 
            this.dvEvent.AllowUserToAddRows = false;
            this.dvEvent.AllowUserToDeleteRows = false;
            this.dvEvent.AllowUserToResizeColumns = false;
            this.dvEvent.AllowUserToResizeRows = false;
            this.dvEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dvEvent.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dvEvent.BackgroundColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.dvEvent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dvEvent.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dvEvent.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dvEvent.ColumnHeadersHeight = 35;
            this.dvEvent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dvEvent.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIndex,
            this.colTypeA,
            this.colSignal,
            this.colFunction,
            this.colDate,
            this.colDetail,
            this.colSupple});
            this.dvEvent.EnableHeadersVisualStyles = false;
            this.dvEvent.GridColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.dvEvent.Location = new System.Drawing.Point(21, 92);
            this.dvEvent.Margin = new System.Windows.Forms.Padding(11, 36, 11, 15);
            this.dvEvent.Name = "dvEvent";
            this.dvEvent.ReadOnly = true;
            this.dvEvent.RowHeadersVisible = false;
            this.dvEvent.RowHeadersWidth = 35;
            this.dvEvent.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dvEvent.RowTemplate.Height = 25;
            this.dvEvent.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dvEvent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dvEvent.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dvEvent.Size = new System.Drawing.Size(808, 442);
            this.dvEvent.TabIndex = 11;
            this.dvEvent.TabStop = false;
            this.dvEvent.SelectionChanged += new System.EventHandler(this.DvEvent_SelectionChanged);
            this.dvEvent.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DvEvent_MouseDoubleClick);
            // 
            // colIndex
            // 
            this.colIndex.HeaderText = "Index";
            this.colIndex.Name = "colIndex";
            this.colIndex.ReadOnly = true;
            this.colIndex.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colIndex.Width = 45;
            // 
            // colTypeA
            // 
            this.colTypeA.HeaderText = "Type";
            this.colTypeA.Name = "colTypeA";
            this.colTypeA.ReadOnly = true;
            this.colTypeA.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colTypeA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSignal
            // 
            this.colSignal.HeaderText = "Signal";
            this.colSignal.Name = "colSignal";
            this.colSignal.ReadOnly = true;
            this.colSignal.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSignal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSignal.Width = 60;
            // 
            // colFunction
            // 
            this.colFunction.HeaderText = "Function";
            this.colFunction.Name = "colFunction";
            this.colFunction.ReadOnly = true;
            this.colFunction.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colFunction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colFunction.Width = 60;
            // 
            // colDate
            // 
            this.colDate.HeaderText = "Time";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colDate.Width = 80;
            // 
            // colDetail
            // 
            this.colDetail.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDetail.FillWeight = 90F;
            this.colDetail.HeaderText = "Description";
            this.colDetail.Name = "colDetail";
            this.colDetail.ReadOnly = true;
            this.colDetail.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colDetail.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSupple
            // 
            this.colSupple.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSupple.FillWeight = 90F;
            this.colSupple.HeaderText = "(Supplementary)";
            this.colSupple.Name = "colSupple";
            this.colSupple.ReadOnly = true;
            this.colSupple.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupple.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // flpCtrl
            // 
            this.flpCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flpCtrl.BackColor = System.Drawing.Color.FromArgb(197, 210, 229);
            this.flpCtrl.Controls.Add(this.ubdComtrade);
            this.flpCtrl.Controls.Add(this.sepExport);
            this.flpCtrl.Controls.Add(this.ubdTrend);
            this.flpCtrl.Controls.Add(this.ubdWaveform);
            this.flpCtrl.Controls.Add(this.ubdPQCurve);
            this.flpCtrl.Controls.Add(this.sepPopups);
            this.flpCtrl.Controls.Add(this.ubdEventFunction);
            this.flpCtrl.Controls.Add(this.ubdEventSignal);
            this.flpCtrl.Controls.Add(this.ubdEventType);
            this.flpCtrl.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpCtrl.Location = new System.Drawing.Point(288, 59);
            this.flpCtrl.Name = "flpCtrl";
            this.flpCtrl.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.flpCtrl.Size = new System.Drawing.Size(550, 24);
            this.flpCtrl.TabIndex = 10;
            // 
            // ubdComtrade
            // 
            this.ubdComtrade.Alignment = System.Drawing.StringAlignment.Center;
            this.ubdComtrade.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            this.ubdComtrade.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ubdComtrade.Location = new System.Drawing.Point(485, 3);
            this.ubdComtrade.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ubdComtrade.Name = "ubdComtrade";
            this.ubdComtrade.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.ubdComtrade.Size = new System.Drawing.Size(62, 18);
            this.ubdComtrade.TabIndex = 8;
            this.ubdComtrade.Text = "Export";
            this.ubdComtrade.ThemeBorderColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.ubdComtrade.Click += new System.EventHandler(this.UbdComtrade_Click);
            // 
            // sepExport
            // 
            this.sepExport.BackColor = System.Drawing.Color.FromArgb(162, 183, 213);
            this.sepExport.Location = new System.Drawing.Point(480, 4);
            this.sepExport.Margin = new System.Windows.Forms.Padding(4, 4, 1, 4);
            this.sepExport.Name = "sepExport";
            this.sepExport.Size = new System.Drawing.Size(1, 16);
            this.sepExport.TabIndex = 7;
            this.sepExport.Text = "userShape1";
            // 
            // ubdTrend
            // 
            this.ubdTrend.Alignment = System.Drawing.StringAlignment.Center;
            this.ubdTrend.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            this.ubdTrend.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ubdTrend.Location = new System.Drawing.Point(419, 3);
            this.ubdTrend.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ubdTrend.Name = "ubdTrend";
            this.ubdTrend.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.ubdTrend.Size = new System.Drawing.Size(57, 18);
            this.ubdTrend.TabIndex = 6;
            this.ubdTrend.Text = "Trend";
            this.ubdTrend.ThemeBorderColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.ubdTrend.Click += new System.EventHandler(this.UbdTrend_Click);
            // 
            // ubdWaveform
            // 
            this.ubdWaveform.Alignment = System.Drawing.StringAlignment.Center;
            this.ubdWaveform.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            this.ubdWaveform.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ubdWaveform.Location = new System.Drawing.Point(334, 3);
            this.ubdWaveform.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ubdWaveform.Name = "ubdWaveform";
            this.ubdWaveform.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.ubdWaveform.Size = new System.Drawing.Size(82, 18);
            this.ubdWaveform.TabIndex = 5;
            this.ubdWaveform.Text = "Waveform";
            this.ubdWaveform.ThemeBorderColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.ubdWaveform.Click += new System.EventHandler(this.UbdWaveform_Click);
            // 
            // ubdPQCurve
            // 
            this.ubdPQCurve.Alignment = System.Drawing.StringAlignment.Center;
            this.ubdPQCurve.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            this.ubdPQCurve.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ubdPQCurve.Location = new System.Drawing.Point(254, 3);
            this.ubdPQCurve.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ubdPQCurve.Name = "ubdPQCurve";
            this.ubdPQCurve.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.ubdPQCurve.Size = new System.Drawing.Size(77, 18);
            this.ubdPQCurve.TabIndex = 4;
            this.ubdPQCurve.Text = "PQ Curve";
            this.ubdPQCurve.ThemeBorderColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.ubdPQCurve.Click += new System.EventHandler(this.UbdPQCurve_Click);
            // 
            // sepPopups
            // 
            this.sepPopups.BackColor = System.Drawing.Color.FromArgb(162, 183, 213);
            this.sepPopups.Location = new System.Drawing.Point(249, 4);
            this.sepPopups.Margin = new System.Windows.Forms.Padding(4, 4, 1, 4);
            this.sepPopups.Name = "sepPopups";
            this.sepPopups.Size = new System.Drawing.Size(1, 16);
            this.sepPopups.TabIndex = 3;
            this.sepPopups.Text = "userShape2";
            // 
            // ubdEventFunction
            // 
            this.ubdEventFunction.Alignment = System.Drawing.StringAlignment.Center;
            this.ubdEventFunction.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            this.ubdEventFunction.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ubdEventFunction.Location = new System.Drawing.Point(172, 3);
            this.ubdEventFunction.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ubdEventFunction.Name = "ubdEventFunction";
            this.ubdEventFunction.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.ubdEventFunction.Size = new System.Drawing.Size(73, 18);
            this.ubdEventFunction.TabIndex = 2;
            this.ubdEventFunction.Text = "Function";
            this.ubdEventFunction.ThemeBorderColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.ubdEventFunction.Click += new System.EventHandler(this.UbdEventFunction_Click);
            // 
            // ubdEventSignal
            // 
            this.ubdEventSignal.Alignment = System.Drawing.StringAlignment.Center;
            this.ubdEventSignal.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            this.ubdEventSignal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ubdEventSignal.Location = new System.Drawing.Point(111, 3);
            this.ubdEventSignal.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ubdEventSignal.Name = "ubdEventSignal";
            this.ubdEventSignal.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.ubdEventSignal.Size = new System.Drawing.Size(58, 18);
            this.ubdEventSignal.TabIndex = 1;
            this.ubdEventSignal.Text = "Signal";
            this.ubdEventSignal.ThemeBorderColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.ubdEventSignal.Click += new System.EventHandler(this.UbdEventSignal_Click);
            // 
            // ubdEventType
            // 
            this.ubdEventType.Alignment = System.Drawing.StringAlignment.Center;
            this.ubdEventType.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            this.ubdEventType.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ubdEventType.Location = new System.Drawing.Point(57, 3);
            this.ubdEventType.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ubdEventType.Name = "ubdEventType";
            this.ubdEventType.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.ubdEventType.Size = new System.Drawing.Size(51, 18);
            this.ubdEventType.TabIndex = 0;
            this.ubdEventType.Text = "Type";
            this.ubdEventType.ThemeBorderColor = System.Drawing.Color.FromArgb(235, 240, 247);
            this.ubdEventType.Click += new System.EventHandler(this.UbdEventType_Click);
            // 
            // cbSupplementary
            // 
            this.cbSupplementary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSupplementary.AutoSize = true;
            this.cbSupplementary.BackColor = System.Drawing.SystemColors.Window;
            this.cbSupplementary.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.cbSupplementary.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbSupplementary.Location = new System.Drawing.Point(641, 30);
            this.cbSupplementary.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.cbSupplementary.MinimumSize = new System.Drawing.Size(0, 23);
            this.cbSupplementary.Name = "cbSupplementary";
            this.cbSupplementary.Size = new System.Drawing.Size(197, 23);
            this.cbSupplementary.TabIndex = 7;
            this.cbSupplementary.Text = "Show Supplementary Description";
            this.cbSupplementary.UseVisualStyleBackColor = false;
            this.cbSupplementary.CheckedChanged += new System.EventHandler(this.CbSupplementary_CheckedChanged);
            // 
            // mmEvent
            // 
            this.mmEvent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mmEvent.BackColor = System.Drawing.Color.FromArgb(214, 223, 236);
            this.mmEvent.BottomMargin = 0;
            this.mmEvent.Location = new System.Drawing.Point(812, 92);
            this.mmEvent.Name = "mmEvent";
            this.mmEvent.Size = new System.Drawing.Size(17, 442);
            this.mmEvent.TabIndex = 12;
            this.mmEvent.Text = "userMinimap1";
            // 
            // usCurrIPAddr
            // 
            this.usCurrIPAddr.BackColor = System.Drawing.SystemColors.Window;
            this.usCurrIPAddr.DefaultText = "";
            this.usCurrIPAddr.EditingTextBoxOffset = new System.Drawing.Point(0, 1);
            this.usCurrIPAddr.ForeColor = System.Drawing.Color.FromArgb(98, 107, 122);
            this.usCurrIPAddr.Location = new System.Drawing.Point(94, 30);
            this.usCurrIPAddr.Name = "usCurrIPAddr";
            this.usCurrIPAddr.ReadOnly = true;
            this.usCurrIPAddr.Shape = NorraTro.Presentation.UserTextBox.ShapeType.Default;
            this.usCurrIPAddr.Size = new System.Drawing.Size(110, 23);
            this.usCurrIPAddr.TabIndex = 4;
            // 
            // usTitle
            // 
            this.usTitle.Alignment = System.Drawing.StringAlignment.Near;
            this.usTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.usTitle.LineAlignment = System.Drawing.StringAlignment.Near;
            this.usTitle.Location = new System.Drawing.Point(12, 59);
            this.usTitle.Margin = new System.Windows.Forms.Padding(2, 3, 2, 8);
            this.usTitle.Name = "usTitle";
            this.usTitle.Padding = new System.Windows.Forms.Padding(9, 7, 5, 0);
            this.usTitle.Size = new System.Drawing.Size(826, 484);
            this.usTitle.TabIndex = 9;
            this.usTitle.Text = "Power Quality";
            // 
            // usIPAddrLabel
            // 
            this.usIPAddrLabel.Alignment = System.Drawing.StringAlignment.Near;
            this.usIPAddrLabel.AllowNarrowSetWidth = true;
            this.usIPAddrLabel.CustomObject = null;
            this.usIPAddrLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.usIPAddrLabel.Location = new System.Drawing.Point(13, 30);
            this.usIPAddrLabel.Name = "usIPAddrLabel";
            this.usIPAddrLabel.Offset = new System.Drawing.Point(1, 0);
            this.usIPAddrLabel.Shape = NorraTro.Presentation.UserShape.ShapeType.Label;
            this.usIPAddrLabel.Size = new System.Drawing.Size(75, 23);
            this.usIPAddrLabel.TabIndex = 3;
            this.usIPAddrLabel.Text = "IP Address";
            // 
            // ubClose
            // 
            this.ubClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubClose.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.ubClose.IsContents = true;
            this.ubClose.Location = new System.Drawing.Point(831, 4);
            this.ubClose.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.ubClose.Name = "ubClose";
            this.ubClose.Size = new System.Drawing.Size(16, 16);
            this.ubClose.TabIndex = 1;
            this.ubClose.Click += new System.EventHandler(this.UbClose_Click);
            // 
            // usRight
            // 
            this.usRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.usRight.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.usRight.ForeColor = System.Drawing.Color.FromArgb(42, 52, 61);
            this.usRight.Location = new System.Drawing.Point(840, 24);
            this.usRight.Margin = new System.Windows.Forms.Padding(0);
            this.usRight.Name = "usRight";
            this.usRight.Size = new System.Drawing.Size(10, 528);
            this.usRight.TabIndex = 8;
            // 
            // usLeft
            // 
            this.usLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.usLeft.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.usLeft.ForeColor = System.Drawing.Color.FromArgb(42, 52, 61);
            this.usLeft.Location = new System.Drawing.Point(0, 24);
            this.usLeft.Margin = new System.Windows.Forms.Padding(0);
            this.usLeft.Name = "usLeft";
            this.usLeft.Size = new System.Drawing.Size(10, 528);
            this.usLeft.TabIndex = 2;
            // 
            // usTop
            // 
            this.usTop.Alignment = System.Drawing.StringAlignment.Near;
            this.usTop.BackColor = System.Drawing.Color.White;
            this.usTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.usTop.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.usTop.Location = new System.Drawing.Point(0, 0);
            this.usTop.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.usTop.MaximumRatio = 0.95F;
            this.usTop.Name = "usTop";
            this.usTop.Offset = new System.Drawing.Point(12, 0);
            this.usTop.Size = new System.Drawing.Size(850, 24);
            this.usTop.TabIndex = 0;
            this.usTop.Text = "Meter > Event > Power Quality";
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.pAuto);
            this.pBottom.Controls.Add(this.usBottom);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 552);
            this.pBottom.Name = "pBottom";
            this.pBottom.Padding = new System.Windows.Forms.Padding(12, 1, 12, 1);
            this.pBottom.Size = new System.Drawing.Size(850, 48);
            this.pBottom.TabIndex = 13;
            // 
            // pAuto
            // 
            this.pAuto.Controls.Add(this.userLoading);
            this.pAuto.Controls.Add(this.ubReset);
            this.pAuto.Dock = System.Windows.Forms.DockStyle.Right;
            this.pAuto.Location = new System.Drawing.Point(738, 1);
            this.pAuto.Name = "pAuto";
            this.pAuto.Size = new System.Drawing.Size(100, 31);
            this.pAuto.TabIndex = 0;
            // 
            // userLoading
            // 
            this.userLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.userLoading.ForeColor = System.Drawing.Color.White;
            this.userLoading.IsActive = true;
            this.userLoading.Location = new System.Drawing.Point(7, 6);
            this.userLoading.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.userLoading.Name = "userLoading";
            this.userLoading.RadiusInner = 6;
            this.userLoading.RadiusOuter = 8;
            this.userLoading.Size = new System.Drawing.Size(25, 22);
            this.userLoading.SpokeCount = 11;
            this.userLoading.SpokeThickness = 3;
            this.userLoading.TabIndex = 0;
            this.userLoading.Text = "loadingCircle1";
            this.userLoading.Visible = false;
            // 
            // ubReset
            // 
            this.ubReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubReset.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ubReset.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ubReset.Image = null;
            this.ubReset.ImagePadding = new System.Windows.Forms.Padding(0);
            this.ubReset.Location = new System.Drawing.Point(35, 6);
            this.ubReset.Name = "ubReset";
            this.ubReset.Size = new System.Drawing.Size(65, 22);
            this.ubReset.TabIndex = 1;
            this.ubReset.Text = "Refresh";
            this.ubReset.Click += new System.EventHandler(this.UbReset_Click);
            // 
            // usBottom
            // 
            this.usBottom.Alignment = System.Drawing.StringAlignment.Far;
            this.usBottom.AllowNarrowSetWidth = true;
            this.usBottom.BorderCorner = 0;
            this.usBottom.CustomObject = null;
            this.usBottom.DefaultText = "";
            this.usBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.usBottom.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.usBottom.ForeColor = System.Drawing.Color.White;
            this.usBottom.Location = new System.Drawing.Point(12, 32);
            this.usBottom.Margin = new System.Windows.Forms.Padding(0);
            this.usBottom.Name = "usBottom";
            this.usBottom.Offset = new System.Drawing.Point(-1, 1);
            this.usBottom.Shape = NorraTro.Presentation.UserShape.ShapeType.Bar;
            this.usBottom.Size = new System.Drawing.Size(826, 15);
            this.usBottom.TabIndex = 1;
            // 
            // usBackupDate
            // 
            this.usBackupDate.BackColor = System.Drawing.SystemColors.Window;
            this.usBackupDate.DefaultText = "";
            this.usBackupDate.EditingTextBoxOffset = new System.Drawing.Point(0, 1);
            this.usBackupDate.ForeColor = System.Drawing.Color.FromArgb(98, 107, 122);
            this.usBackupDate.Location = new System.Drawing.Point(314, 30);
            this.usBackupDate.Name = "usBackupDate";
            this.usBackupDate.ReadOnly = true;
            this.usBackupDate.Shape = NorraTro.Presentation.UserTextBox.ShapeType.Default;
            this.usBackupDate.Size = new System.Drawing.Size(150, 23);
            this.usBackupDate.TabIndex = 6;
            // 
            // usBackupDateLabel
            // 
            this.usBackupDateLabel.Alignment = System.Drawing.StringAlignment.Near;
            this.usBackupDateLabel.AllowNarrowSetWidth = true;
            this.usBackupDateLabel.CustomObject = null;
            this.usBackupDateLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.usBackupDateLabel.Location = new System.Drawing.Point(233, 30);
            this.usBackupDateLabel.Margin = new System.Windows.Forms.Padding(26, 3, 3, 3);
            this.usBackupDateLabel.Name = "usBackupDateLabel";
            this.usBackupDateLabel.Offset = new System.Drawing.Point(1, 0);
            this.usBackupDateLabel.Shape = NorraTro.Presentation.UserShape.ShapeType.Label;
            this.usBackupDateLabel.Size = new System.Drawing.Size(75, 23);
            this.usBackupDateLabel.TabIndex = 5;
            this.usBackupDateLabel.Text = "Backup Date";
            // 
            // EventLogMeterViewV2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.usBackupDate);
            this.Controls.Add(this.usBackupDateLabel);
            this.Controls.Add(this.mmEvent);
            this.Controls.Add(this.dvEvent);
            this.Controls.Add(this.flpCtrl);
            this.Controls.Add(this.cbSupplementary);
            this.Controls.Add(this.usCurrIPAddr);
            this.Controls.Add(this.usTitle);
            this.Controls.Add(this.usIPAddrLabel);
            this.Controls.Add(this.ubClose);
            this.Controls.Add(this.usRight);
            this.Controls.Add(this.usLeft);
            this.Controls.Add(this.usTop);
            this.Controls.Add(this.pBottom);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.MaximumSize = new System.Drawing.Size(1850, 9999);
            this.MinimumSize = new System.Drawing.Size(850, 0);
            this.Name = "EventLogMeterViewV2";
            this.Size = new System.Drawing.Size(850, 600);
            ((System.ComponentModel.ISupportInitialize)(this.dvEvent)).EndInit();
            this.flpCtrl.ResumeLayout(false);
            this.pBottom.ResumeLayout(false);
            this.pAuto.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
