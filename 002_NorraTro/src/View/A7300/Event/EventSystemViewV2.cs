/*
 * Shows system log records from a SQLite file in a grid, with an event type filter menu, a
 * contents filter popup and a colored minimap beside the scrollbar. AssignMany takes the file path
 * and fills the IP address and backup date fields from it; RefreshMany then reads the records on a
 * pool thread and FillSpread turns them into grid rows. Changing either filter calls FilterSpread,
 * which re-evaluates visibility of the rows already in the grid without rereading the file.
 * IsRowVisible is the single test both paths use, so a refresh and a filter change hide the same
 * rows. If RefreshMany runs before any path is assigned, File.Exists(null) is false and the grid
 * comes out empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NorraTro.Modbus;
using NorraTro.Modbus.A7300.Event;
using NorraTro.Modbus.A7300.Event.System;
using NorraTro.View.A7300;
using NorraTro.View.Borderless;
using NorraTro.View.Common;
using NorraTro.Presentation;

namespace NorraTro.View.A7300.Event {
    [ToolboxItem(false)]
    public sealed class EventSystemViewV2 : UserControl, IPollablePath {
        /// <summary>
        /// Built in InitializeVScroll from the constructor and keyed by each row's event type;
        /// OnLoad reads legend colors from it, so it has to exist before the control loads.
        /// </summary>
        private BizVScroll<SystemLogType?> _bizVScroll;
        /// <summary>
        /// Refresh counter for the status line; it is pre-incremented, so the first refresh shows
        /// #1.
        /// </summary>
        private int                        _count;

        private bool _isUserDisposable;
        private string _fullPath;

        public DaldadexType Alias { get; set; }

        /// <summary>
        /// Locked only in UbClose_Click.
        /// </summary>
        private readonly object _syncObject = new object();

        private readonly ContextMenu<FilterCommand> _cmFilterEventType = new ContextMenu<FilterCommand>();

        /// <summary>
        /// Created on the first click of the contents filter button and recreated if it has been
        /// disposed; while it is alive, its panel's LastFilter is the active contents filter.
        /// </summary>
        private FormPopupBox _filterForm = null;

        private IContainer components = null;

        private UserSideDock usLeft;
        private UserSideDock usRight;
        private UserButtonExit ubClose;
        private UserTextBox usCurrIPAddr;
        private UserShape usIPAddrLabel;
        private UserMenuTitle usTop;
        private UserPanelTrail pBottom;
        private UserShape usBottom;
        private UserGroupLabel usTitle;
        private Panel pAuto;
        private UserLoading userLoading;
        private UserButtonTrail ubReset;
        private UserButtonDrop ubdEventType;
        private DataGridView dvEvent;
        private UserVScroll mmEvent;
        private FlowLayoutPanel flpCtrl;
        private UserButtonDrop ubdFilterContents;
        private DataGridViewTextBoxColumn colIndex;
        private DataGridViewTextBoxColumn colTypeA;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colDetail;
        private Label sepContents;
        private UserTextBox usBackupDate;
        private UserShape usBackupDateLabel;

        /// <summary>
        /// Also shows or hides the close button, so only a control marked disposable can remove
        /// itself.
        /// </summary>
        public bool IsUserDisposable {
            get { return _isUserDisposable; }
            set {
                _isUserDisposable = value;
                ubClose.Visible   = value;
            }
        }

        public EventSystemViewV2() {
            InitializeComponent();

            InitializeVScroll(this.dvEvent, this.mmEvent);

            this.dvEvent.InitializeSpread();

            // Every column is top-centered first; the detail column is then overridden to top-left
            // with a smaller font.
            foreach( DataGridViewColumn column in dvEvent.Columns )
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

            Font font = new Font( this.Font.FontFamily, 8f );

            colDetail.DefaultCellStyle.Font      = font;
            colDetail.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

            colDetail.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }

        protected override void OnLoad( EventArgs e ) {
            // Event types are ordered by GetOrder, and their display names become the menu items;
            // the parameterless FilterSpread is the callback when a check changes.
            var listType = Enum.GetValues( typeof( SystemLogType ) ).OfType<SystemLogType>().Select( f => new { Value = f, Name = f.ToDisplayString() } ).OrderBy(f => f.Value.GetOrder()).ToList();
            this._cmFilterEventType.InitializeFilter( this.ubdEventType, 120, listType.Select( f => f.Name ).ToList(), FilterSpread );

            foreach( var pair in listType ) {
                Color? color;

                // The checkbox is found by display name; a missing checkbox or a type with no
                // minimap color gets no legend swatch.
                UserDropCheckbox checkbox = this._cmFilterEventType.InnerControl.GetControlFrom( pair.Name );
                if( checkbox == null )
                    continue;

                color = _bizVScroll.GetColor( pair.Value );
                if( !color.HasValue )
                    continue;

                // color is declared inside the loop, so each lambda captures its own value rather
                // than the last one.
                checkbox.PaintCustom = (ss, ee) => ss.PaintLegend( ee, color.Value );
            }
            base.OnLoad( e );
        }

        protected override void OnHandleDestroyed( EventArgs e ) {
            // The popup is a separate form, so it is disposed together with this control's handle.
            _filterForm?.Dispose();
            base.OnHandleDestroyed( e );
        }

        /// <summary>
        /// Returns false and keeps the current rows when the path is unchanged; otherwise it clears
        /// the grid and returns true, and the caller must call RefreshMany to load the new file.
        /// </summary>
        public bool AssignMany( string fullPath ) {
            if( this._fullPath == fullPath )
                return false;

            dvEvent.Rows.Clear();

            this._fullPath = fullPath;

            string ipAddr;
            DateTime? lastUtcTime;
            string bakPath;

            _ContantsEvent.TryParse( this._fullPath, out ipAddr, out lastUtcTime, out bakPath );
            // A path without an IP address leaves the field empty rather than null.
            this.usCurrIPAddr.Text = ipAddr ?? string.Empty;

            if( lastUtcTime.HasValue ) {
                string time;
                _SharedV2.MakeEventTimeInfo( lastUtcTime.Value, out time, out bakPath );
                usBackupDate.Text = time;
            }
            else
                usBackupDate.Text = string.Empty;

            return true;
        }

        /// <summary>
        /// async void: the button stays disabled and the spinner visible until the fill finishes,
        /// and the data list is touched only by the pool thread until the await returns.
        /// </summary>
        public async void RefreshMany() {
            ubReset.Enabled = false;
            userLoading.Visible = true;

            TimeSpan ts = TimeSpan.Zero;
            List<StuffSystemLog> data = new List<StuffSystemLog>();
            await Task.Factory.StartNew( () => {
                Stopwatch sw = Stopwatch.StartNew();

                // A missing file leaves data empty and ts zero; FillSpread then just clears the
                // grid.
                if( !File.Exists( _fullPath ) )
                    return;

                string connectionString = "Data Source=" + _fullPath + ";Version=3;";
                // A file that is locked or not a database keeps the rows read so far.
                try {
                    using( var connection = new SQLiteConnection( connectionString ) ) {
                        connection.Open();
                        using( var command = new SQLiteCommand( StuffSystemLogEx.GetQuery(), connection ) ) {
                            using( var reader = command.ExecuteReader() ) {
                                while( reader.Read() ) {
                                    // A record that fails to convert is skipped and reading
                                    // continues with the next one.
                                    try {
                                        data.Add( reader.MakeStuff( this._fullPath ) );
                                    } catch {
                                    }
                                }
                            }
                        }
                    }
                } catch {
                }

                // Runs after the outer catch, so the elapsed time is still reported when opening
                // or reading fails partway.
                ts = sw.Elapsed;
            } );

            // Example: a third refresh at 14:05:09 taking 42.6 ms shows "Refresh | #3 | 14:05:09 |
            // 43 ms", since f0 rounds to whole milliseconds.
            usBottom.Text = $"Refresh | #{++_count} | {DateTime.Now:HH:mm:ss} | {ts.TotalMilliseconds:f0} ms";

            try {
                // Lets the status text paint before the grid fill blocks the UI thread.
                Application.DoEvents();
            } catch {}
            try {
                // Errors from the fill are swallowed so the button and spinner are always restored
                // below.
                FillSpread( data );
            } catch {}

            ubReset.Enabled = true;
            userLoading.Visible = false;
        }

        private void FillSpread( List<StuffSystemLog> data ) {
            // Checked type names are read on the UI thread before the parallel query, whose
            // lambdas only read this list.
            List<string> filterType = this._cmFilterEventType.InnerControl.SelectedItems.ToList();

            Func<string, bool> methodFilter = null;
            PanelViewFilter panelFilter;
            // The contents filter applies only while the popup form exists and is not disposed;
            // otherwise rows are filtered by type alone.
            if( _filterForm != null && !_filterForm.IsDisposed && (panelFilter = _filterForm.Ctrl as PanelViewFilter) != null )
                methodFilter = panelFilter.LastFilter;

            dvEvent.Rows.Clear();

            // Rows are built in parallel, so they come back in any order. The query is ordered, so
            // the captured index is each record's place in data, and sorting by it puts them back
            // in the order they were read. Null records are dropped before indexing, so the index
            // counts only the records kept.
            DataGridViewRow[] rows = data.AsParallel().AsOrdered().WithDegreeOfParallelism( 16 ).Where( f => f != null ).Select( ( item, index ) => {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells( this.dvEvent );


                string time;
                string timeHint;
                // The second out value becomes the tooltip of the time cell.
                _SharedV2.MakeEventTimeInfo( item.EventUtc, out time, out timeHint );

                object[] values = new object[] {
                    item.EventNumber,
                    item.EventType.ToDisplayString(),
                    time,
                    item.EventData,
                };

                row.Tag = item;
                row.SetValues( values );
                row.Cells[colDate.Index].ToolTipText = timeHint;

                row.Resizable = DataGridViewTriState.False;
                // Filtered rows are added hidden rather than left out, so FilterSpread can show
                // them later without rereading the file.
                row.Visible = IsRowVisible( item, filterType, methodFilter );

                return new {
                    Row = row,
                    Index = index,
                };
            } ).OrderBy( f => f.Index ).Select( f => f.Row ).ToArray();

            // With no rows the grid stays just cleared, and AddRange and layout are skipped.
            if( rows.Length != 0 ) {
                this.dvEvent.Rows.AddRange( rows );
                this.dvEvent.ClearSelection();
                this.dvEvent.PerformLayout();
            }
        }

        /// <summary>
        /// Callback for the type menu; it picks up the current contents filter the same way
        /// FillSpread does.
        /// </summary>
        private void FilterSpread() {
            Func<string, bool> methodFilter = null;
            PanelViewFilter panelFilter;
            if( _filterForm != null && !_filterForm.IsDisposed && (panelFilter = _filterForm.Ctrl as PanelViewFilter) != null )
                methodFilter = panelFilter.LastFilter;

            FilterSpread( methodFilter );
        }

        /// <summary>
        /// Also set as the popup panel's FilterMethod, which passes its filter in directly;
        /// visibility is computed on a pool thread and applied on the UI thread through the
        /// captured synchronization context.
        /// </summary>
        private async void FilterSpread( Func<string, bool> methodFilter ) {
            try {
                List<string> filterType = this._cmFilterEventType.InnerControl.SelectedItems.ToList();

                this.dvEvent.Enabled = false;

                await Task.Factory
                          .StartNew(
                              () =>
                                      this.dvEvent.Rows.OfType<DataGridViewRow>()
                                          .Select( f => new {
                                               Row     = f,
                                               Visible = IsRowVisible( f.Tag as StuffSystemLog, filterType, methodFilter ),
                                           } )
                                          .ToList() )
                          .ContinueWith( tt => tt.Result.ForEach( pair => {
                               pair.Row.Visible =  pair.Visible;
                               // A row being hidden loses its selection, while a visible row keeps
                               // whatever selection it had.
                               pair.Row.Selected &= pair.Visible;
                           } ), TaskScheduler.FromCurrentSynchronizationContext() );
            } finally {
                // The grid stays disabled for 200 ms after the pass, including when it throws, and
                // is then re-enabled.
                await Task.Delay( 200 );
                this.dvEvent.Enabled = true;
            }
        }

        /// <summary>
        /// A row without a StuffSystemLog tag is hidden; a null type list means no type filtering,
        /// but an empty list, with no type checked, hides every row.
        /// </summary>
        private static bool IsRowVisible( StuffSystemLog item, List<string> listType, Func<string, bool> methodFilter ) {
            if( item == null )
                return false;

            // Compared by display string because the menu items were created from the same
            // ToDisplayString names in OnLoad.
            bool type = listType == null || listType.Contains( item.EventType.ToDisplayString() );
            bool data = methodFilter == null || methodFilter( item.EventData );

            return type && data;
        }

        private void InitializeVScroll( DataGridView dv, UserVScroll mm ) {
            List<SystemLogType?> listAll = Enum.GetValues( typeof( SystemLogType ) ).OfType<SystemLogType?>().ToList();

            this._bizVScroll = new BizVScroll<SystemLogType?>( listAll ) {
                MakeKey = row => ( row.Tag as StuffSystemLog )?.EventType
            };

            var vScroll = dv.Controls.OfType<VScrollBar>().FirstOrDefault();
            if( vScroll != null )
                vScroll.VisibleChanged += ( ss, ee ) => mm.Visible = vScroll.Visible;

            // Each grid repaint pushes the scroll state to the minimap, and selecting a minimap
            // position scrolls the grid to it.
            dv.Paint += ( ss, ee ) => this._bizVScroll.UpdateFrom( mm, dv );
            mm.SelectionChanged += ( ss, ee ) => this._bizVScroll.UpdateTo( mm, dv, ee.Index );

            // Moves focus to the grid so that wheel scrolling over the minimap scrolls the grid.
            mm.MouseWheel += ( ss, ee ) => dv.Focus();
        }

        private void UbReset_Click( object sender, EventArgs e ) {
            this.RefreshMany();
        }

        private void UbClose_Click( object sender, EventArgs e ) {
            lock( this._syncObject ) {
                Panel parent = this.Parent as Panel;
                // Only a control hosted directly in a Panel can close itself; under any other
                // parent the click does nothing.
                if( parent == null )
                    return;
                parent.Controls.Remove( this );
                Dispose();
            }
        }

        private void UbdEventType_Click( object sender, EventArgs e ) {
            UserButtonDrop control = this.ubdEventType;
            // Right-aligns the menu with the button and places it 1 px below it.
            this._cmFilterEventType.Show( control, control.Width - this._cmFilterEventType.InnerControl.Width, control.Height + 1 );
        }

        private void UbdFilterContents_Click( object sender, EventArgs e ) {
            // Only one popup exists at a time; a second click brings the open one to the front
            // instead.
            if( this._filterForm == null || this._filterForm.IsDisposed ) {
                this._filterForm = new FormPopupBox {
                    Ctrl = new PanelViewFilter {
                        FilterMethod = this.FilterSpread,
                        Title        = "Contents Filter"
                    },
                };

                // The button's checked state follows the popup, on while it is shown and off once
                // it starts closing.
                this._filterForm.Shown += ( ss, ee ) => { this.ubdFilterContents.Checked = true; };
                this._filterForm.FormClosing += ( ss, ee ) => { this.ubdFilterContents.Checked = false; };

                // Right-aligns the popup with the button, 1 px below it, the same way as the type
                // menu.
                int x = this.ubdFilterContents.Width - this._filterForm.Width;
                int y = this.ubdFilterContents.Height + 1;

                this._filterForm.StartPosition = FormStartPosition.Manual;
                this._filterForm.Location = this.ubdFilterContents.PointToScreen( new Point( x, y ) );
                this._filterForm.Show( this );
            } else {
                this._filterForm.Focus();
            }
        }

        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.ubdEventType = new UserButtonDrop();
            this.usTitle = new UserGroupLabel();
            this.usCurrIPAddr = new UserTextBox();
            this.usIPAddrLabel = new UserShape();
            this.ubClose = new UserButtonExit();
            this.usRight = new UserSideDock();
            this.usLeft = new UserSideDock();
            this.usTop = new UserMenuTitle();
            this.pBottom = new UserPanelTrail();
            this.pAuto = new Panel();
            this.userLoading = new UserLoading();
            this.ubReset = new UserButtonTrail();
            this.usBottom = new UserShape();
            this.dvEvent = new DataGridView();
            this.colIndex = new DataGridViewTextBoxColumn();
            this.colTypeA = new DataGridViewTextBoxColumn();
            this.colDate = new DataGridViewTextBoxColumn();
            this.colDetail = new DataGridViewTextBoxColumn();
            this.mmEvent = new UserVScroll();
            this.flpCtrl = new FlowLayoutPanel();
            this.ubdFilterContents = new UserButtonDrop();
            this.sepContents = new Label();
            this.usBackupDate = new UserTextBox();
            this.usBackupDateLabel = new UserShape();
            this.pBottom.SuspendLayout();
            this.pAuto.SuspendLayout();
            ( (ISupportInitialize)this.dvEvent ).BeginInit();
            this.flpCtrl.SuspendLayout();
            this.SuspendLayout();
            //
            // ubdEventType
            //
            this.ubdEventType.Alignment = StringAlignment.Center;
            this.ubdEventType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ubdEventType.BackColor = Color.FromArgb( 214, 223, 236 );
            this.ubdEventType.Font = new Font( "Segoe UI", 9f, FontStyle.Bold );
            this.ubdEventType.Location = new Point( 63, 3 );
            this.ubdEventType.Margin = new Padding( 3, 3, 0, 3 );
            this.ubdEventType.Name = "ubdEventType";
            this.ubdEventType.Padding = new Padding( 0, 0, 2, 0 );
            this.ubdEventType.Size = new Size( 85, 18 );
            this.ubdEventType.TabIndex = 0;
            this.ubdEventType.Text = "Event Type";
            this.ubdEventType.ThemeBorderColor = Color.FromArgb( 235, 240, 247 );
            this.ubdEventType.Click += new EventHandler( this.UbdEventType_Click );
            //
            // usTitle
            //
            this.usTitle.Alignment = StringAlignment.Near;
            this.usTitle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.usTitle.Font = new Font( "Segoe UI", 9f, FontStyle.Bold );
            this.usTitle.LineAlignment = StringAlignment.Near;
            this.usTitle.Location = new Point( 12, 59 );
            this.usTitle.Margin = new Padding( 2, 3, 2, 6 );
            this.usTitle.Name = "usTitle";
            this.usTitle.Padding = new Padding( 9, 7, 5, 0 );
            this.usTitle.Size = new Size( 576, 484 );
            this.usTitle.TabIndex = 8;
            this.usTitle.Text = "System Log";
            //
            // usCurrIPAddr
            //
            this.usCurrIPAddr.BackColor = SystemColors.Window;
            this.usCurrIPAddr.DefaultText = "";
            this.usCurrIPAddr.EditingTextBoxOffset = new Point( 0, 1 );
            this.usCurrIPAddr.ForeColor = Color.FromArgb( 98, 107, 122 );
            this.usCurrIPAddr.Location = new Point( 94, 30 );
            this.usCurrIPAddr.Name = "usCurrIPAddr";
            this.usCurrIPAddr.ReadOnly = true;
            this.usCurrIPAddr.Shape = UserTextBox.ShapeType.Default;
            this.usCurrIPAddr.Size = new Size( 110, 23 );
            this.usCurrIPAddr.TabIndex = 4;
            //
            // usIPAddrLabel
            //
            this.usIPAddrLabel.Alignment = StringAlignment.Near;
            this.usIPAddrLabel.AllowNarrowSetWidth = true;
            this.usIPAddrLabel.CustomObject = null;
            this.usIPAddrLabel.Font = new Font( "Segoe UI", 9f );
            this.usIPAddrLabel.Location = new Point( 13, 30 );
            this.usIPAddrLabel.Name = "usIPAddrLabel";
            this.usIPAddrLabel.Offset = new Point( 1, 0 );
            this.usIPAddrLabel.Shape = UserShape.ShapeType.Caption;
            this.usIPAddrLabel.Size = new Size( 75, 23 );
            this.usIPAddrLabel.TabIndex = 3;
            this.usIPAddrLabel.Text = "IP Address";
            //
            // ubClose
            //
            this.ubClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ubClose.Font = new Font( "Segoe UI", 8f, FontStyle.Bold );
            this.ubClose.IsContents = true;
            this.ubClose.Location = new Point( 581, 4 );
            this.ubClose.Margin = new Padding( 3, 5, 3, 5 );
            this.ubClose.Name = "ubClose";
            this.ubClose.Size = new Size( 16, 16 );
            this.ubClose.TabIndex = 1;
            this.ubClose.Click += new EventHandler( this.UbClose_Click );
            //
            // usRight
            //
            this.usRight.Dock = DockStyle.Right;
            this.usRight.Font = new Font( "Segoe UI", 15f, FontStyle.Bold );
            this.usRight.ForeColor = Color.FromArgb( 42, 52, 61 );
            this.usRight.Location = new Point( 590, 24 );
            this.usRight.Margin = new Padding( 0 );
            this.usRight.Name = "usRight";
            this.usRight.Size = new Size( 10, 528 );
            this.usRight.TabIndex = 7;
            //
            // usLeft
            //
            this.usLeft.Dock = DockStyle.Left;
            this.usLeft.Font = new Font( "Segoe UI", 15f, FontStyle.Bold );
            this.usLeft.ForeColor = Color.FromArgb( 42, 52, 61 );
            this.usLeft.Location = new Point( 0, 24 );
            this.usLeft.Margin = new Padding( 0 );
            this.usLeft.Name = "usLeft";
            this.usLeft.Size = new Size( 10, 528 );
            this.usLeft.TabIndex = 2;
            //
            // usTop
            //
            this.usTop.Alignment = StringAlignment.Near;
            this.usTop.BackColor = Color.White;
            this.usTop.Dock = DockStyle.Top;
            this.usTop.Font = new Font( "Segoe UI", 11f, FontStyle.Bold );
            this.usTop.Location = new Point( 0, 0 );
            this.usTop.Margin = new Padding( 0, 0, 0, 3 );
            this.usTop.MaximumRatio = 0.95f;
            this.usTop.Name = "usTop";
            this.usTop.Offset = new Point( 12, 0 );
            this.usTop.Size = new Size( 600, 24 );
            this.usTop.TabIndex = 0;
            this.usTop.Text = "Relay > Event > System Log";
            //
            // pBottom
            //
            this.pBottom.Controls.Add( this.pAuto );
            this.pBottom.Controls.Add( this.usBottom );
            this.pBottom.Dock = DockStyle.Bottom;
            this.pBottom.Location = new Point( 0, 552 );
            this.pBottom.Name = "pBottom";
            this.pBottom.Padding = new Padding( 12, 1, 12, 1 );
            this.pBottom.Size = new Size( 600, 48 );
            this.pBottom.TabIndex = 12;
            //
            // pAuto
            //
            this.pAuto.Controls.Add( this.userLoading );
            this.pAuto.Controls.Add( this.ubReset );
            this.pAuto.Dock = DockStyle.Right;
            this.pAuto.Location = new Point( 488, 1 );
            this.pAuto.Name = "pAuto";
            this.pAuto.Size = new Size( 100, 31 );
            this.pAuto.TabIndex = 0;
            //
            // userLoading
            //
            this.userLoading.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.userLoading.ForeColor = Color.White;
            this.userLoading.IsActive = true;
            this.userLoading.Location = new Point( 7, 6 );
            this.userLoading.Margin = new Padding( 3, 3, 0, 3 );
            this.userLoading.Name = "userLoading";
            this.userLoading.RadiusInner = 6;
            this.userLoading.RadiusOuter = 8;
            this.userLoading.Size = new Size( 25, 22 );
            this.userLoading.SpokeCount = 11;
            this.userLoading.SpokeThickness = 3;
            this.userLoading.TabIndex = 0;
            this.userLoading.Text = "loadingCircle1";
            this.userLoading.Visible = false;
            //
            // ubReset
            //
            this.ubReset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ubReset.Font = new Font( "Segoe UI", 9f, FontStyle.Bold );
            this.ubReset.ForeColor = Color.FromArgb( 255, 255, 255 );
            this.ubReset.Image = null;
            this.ubReset.ImagePadding = new Padding( 0 );
            this.ubReset.Location = new Point( 35, 6 );
            this.ubReset.Name = "ubReset";
            this.ubReset.Size = new Size( 65, 22 );
            this.ubReset.TabIndex = 1;
            this.ubReset.Text = "Refresh";
            this.ubReset.Click += new EventHandler( this.UbReset_Click );
            //
            // usBottom
            //
            this.usBottom.Alignment = StringAlignment.Far;
            this.usBottom.AllowNarrowSetWidth = true;
            this.usBottom.BorderCorner = 0;
            this.usBottom.CustomObject = null;
            this.usBottom.DefaultText = "";
            this.usBottom.Dock = DockStyle.Bottom;
            this.usBottom.Font = new Font( "Segoe UI", 8f );
            this.usBottom.ForeColor = Color.White;
            this.usBottom.Location = new Point( 12, 32 );
            this.usBottom.Margin = new Padding( 0 );
            this.usBottom.Name = "usBottom";
            this.usBottom.Offset = new Point( -1, 1 );
            this.usBottom.Shape = UserShape.ShapeType.Rectangle;
            this.usBottom.Size = new Size( 576, 15 );
            this.usBottom.TabIndex = 1;
            //
            // dvEvent
            //
            this.dvEvent.AllowUserToAddRows = false;
            this.dvEvent.AllowUserToDeleteRows = false;
            this.dvEvent.AllowUserToResizeColumns = false;
            this.dvEvent.AllowUserToResizeRows = false;
            this.dvEvent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dvEvent.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dvEvent.BackgroundColor = Color.FromArgb( 235, 240, 247 );
            this.dvEvent.BorderStyle = BorderStyle.None;
            this.dvEvent.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb( 214, 223, 236 );
            dataGridViewCellStyle1.Font = new Font( "Segoe UI", 9f );
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb( 214, 223, 236 );
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dvEvent.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dvEvent.ColumnHeadersHeight = 35;
            this.dvEvent.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dvEvent.Columns.AddRange( new DataGridViewColumn[] {
                this.colIndex,
                this.colTypeA,
                this.colDate,
                this.colDetail
            } );
            this.dvEvent.EnableHeadersVisualStyles = false;
            this.dvEvent.GridColor = Color.FromArgb( 235, 240, 247 );
            this.dvEvent.Location = new Point( 21, 92 );
            this.dvEvent.Margin = new Padding( 11, 36, 11, 15 );
            this.dvEvent.Name = "dvEvent";
            this.dvEvent.ReadOnly = true;
            this.dvEvent.RowHeadersVisible = false;
            this.dvEvent.RowHeadersWidth = 35;
            this.dvEvent.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dvEvent.RowTemplate.Height = 25;
            this.dvEvent.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dvEvent.ScrollBars = ScrollBars.Vertical;
            this.dvEvent.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dvEvent.Size = new Size( 558, 442 );
            this.dvEvent.TabIndex = 10;
            this.dvEvent.TabStop = false;
            //
            // colIndex
            //
            this.colIndex.HeaderText = "Index";
            this.colIndex.Name = "colIndex";
            this.colIndex.ReadOnly = true;
            this.colIndex.Resizable = DataGridViewTriState.False;
            this.colIndex.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colIndex.Width = 45;
            //
            // colTypeA
            //
            this.colTypeA.HeaderText = "Type";
            this.colTypeA.Name = "colTypeA";
            this.colTypeA.ReadOnly = true;
            this.colTypeA.Resizable = DataGridViewTriState.False;
            this.colTypeA.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // colDate
            //
            this.colDate.HeaderText = "Time";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.Resizable = DataGridViewTriState.False;
            this.colDate.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colDate.Width = 80;
            //
            // colDetail
            //
            this.colDetail.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDetail.FillWeight = 90f;
            this.colDetail.HeaderText = "Contents";
            this.colDetail.Name = "colDetail";
            this.colDetail.ReadOnly = true;
            this.colDetail.Resizable = DataGridViewTriState.False;
            this.colDetail.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // mmEvent
            //
            this.mmEvent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.mmEvent.BackColor = Color.FromArgb( 214, 223, 236 );
            this.mmEvent.BottomMargin = 0;
            this.mmEvent.Location = new Point( 562, 92 );
            this.mmEvent.Name = "mmEvent";
            this.mmEvent.Size = new Size( 17, 442 );
            this.mmEvent.TabIndex = 11;
            this.mmEvent.Text = "userMinimap1";
            this.mmEvent.Visible = false;
            //
            // flpCtrl
            //
            this.flpCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.flpCtrl.BackColor = Color.FromArgb( 197, 210, 229 );
            this.flpCtrl.Controls.Add( this.ubdFilterContents );
            this.flpCtrl.Controls.Add( this.sepContents );
            this.flpCtrl.Controls.Add( this.ubdEventType );
            this.flpCtrl.FlowDirection = FlowDirection.RightToLeft;
            this.flpCtrl.Location = new Point( 318, 59 );
            this.flpCtrl.Name = "flpCtrl";
            this.flpCtrl.Padding = new Padding( 0, 0, 3, 0 );
            this.flpCtrl.Size = new Size( 270, 24 );
            this.flpCtrl.TabIndex = 9;
            //
            // ubdFilterContents
            //
            this.ubdFilterContents.Alignment = StringAlignment.Center;
            this.ubdFilterContents.BackColor = Color.FromArgb( 214, 223, 236 );
            this.ubdFilterContents.Font = new Font( "Segoe UI", 9f, FontStyle.Bold );
            this.ubdFilterContents.Location = new Point( 157, 3 );
            this.ubdFilterContents.Margin = new Padding( 3, 3, 0, 3 );
            this.ubdFilterContents.Name = "ubdFilterContents";
            this.ubdFilterContents.Padding = new Padding( 0, 0, 2, 0 );
            this.ubdFilterContents.Size = new Size( 110, 18 );
            this.ubdFilterContents.TabIndex = 2;
            this.ubdFilterContents.Text = "Contents Filter";
            this.ubdFilterContents.ThemeBorderColor = Color.FromArgb( 235, 240, 247 );
            this.ubdFilterContents.Click += new EventHandler( this.UbdFilterContents_Click );
            //
            // sepContents
            //
            this.sepContents.BackColor = Color.FromArgb( 162, 183, 213 );
            this.sepContents.Location = new Point( 152, 4 );
            this.sepContents.Margin = new Padding( 4, 4, 1, 4 );
            this.sepContents.Name = "sepContents";
            this.sepContents.Size = new Size( 1, 16 );
            this.sepContents.TabIndex = 1;
            //
            // usBackupDate
            //
            this.usBackupDate.BackColor = SystemColors.Window;
            this.usBackupDate.DefaultText = "";
            this.usBackupDate.EditingTextBoxOffset = new Point( 0, 1 );
            this.usBackupDate.ForeColor = Color.FromArgb( 98, 107, 122 );
            this.usBackupDate.Location = new Point( 314, 30 );
            this.usBackupDate.Name = "usBackupDate";
            this.usBackupDate.ReadOnly = true;
            this.usBackupDate.Shape = UserTextBox.ShapeType.Default;
            this.usBackupDate.Size = new Size( 150, 23 );
            this.usBackupDate.TabIndex = 6;
            //
            // usBackupDateLabel
            //
            this.usBackupDateLabel.Alignment = StringAlignment.Near;
            this.usBackupDateLabel.AllowNarrowSetWidth = true;
            this.usBackupDateLabel.CustomObject = null;
            this.usBackupDateLabel.Font = new Font( "Segoe UI", 9f );
            this.usBackupDateLabel.Location = new Point( 233, 30 );
            this.usBackupDateLabel.Margin = new Padding( 26, 3, 3, 3 );
            this.usBackupDateLabel.Name = "usBackupDateLabel";
            this.usBackupDateLabel.Offset = new Point( 1, 0 );
            this.usBackupDateLabel.Shape = UserShape.ShapeType.Caption;
            this.usBackupDateLabel.Size = new Size( 75, 23 );
            this.usBackupDateLabel.TabIndex = 5;
            this.usBackupDateLabel.Text = "Backup Date";
            //
            // EventSystemViewV2
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Window;
            this.Controls.Add( this.usBackupDate );
            this.Controls.Add( this.usBackupDateLabel );
            this.Controls.Add( this.mmEvent );
            this.Controls.Add( this.flpCtrl );
            this.Controls.Add( this.dvEvent );
            this.Controls.Add( this.usCurrIPAddr );
            this.Controls.Add( this.usTitle );
            this.Controls.Add( this.usIPAddrLabel );
            this.Controls.Add( this.ubClose );
            this.Controls.Add( this.usRight );
            this.Controls.Add( this.usLeft );
            this.Controls.Add( this.usTop );
            this.Controls.Add( this.pBottom );
            this.Font = new Font( "Segoe UI", 9f );
            this.MaximumSize = new Size( 1600, 9999 );
            this.MinimumSize = new Size( 600, 0 );
            this.Name = "EventSystemViewV2";
            this.Size = new Size( 600, 600 );
            this.pBottom.ResumeLayout( false );
            this.pAuto.ResumeLayout( false );
            ( (ISupportInitialize)this.dvEvent ).EndInit();
            this.flpCtrl.ResumeLayout( false );
            this.ResumeLayout( false );
        }
    }
}
