using NorraTro.Modbus;
using NorraTro.View;
using NorraTro.View.A7300.Event;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.Main
{
    /// <summary>
    /// Main window of the A7300 viewer: opens backup files, each in its own view, side by side in
    /// a scrolling panel (the views close themselves only when their parent is a Panel).
    /// </summary>
    public class FormViewerA7300 : Form
    {
        readonly FlowLayoutPanel pHost = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, WrapContents = false };

        public FormViewerA7300()
        {
            var ext = new StarterA7300();
            this.Text = string.Format("{0} {1}", ext.Title, ext.Version);
            this.ClientSize = new Size(1500, 680);

            var menu = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            menu.Items.Add("Open system log...", null, (ss, ee) => this.OpenFile(() => new EventSystemViewV2 { Alias = DaldadexType.A7300 }));
            menu.Items.Add("Open meter event log...", null, (ss, ee) => this.OpenFile(() => new EventLogMeterViewV2 { Alias = DaldadexType.A7300 }));

            this.Controls.Add(this.pHost);
            this.Controls.Add(menu);
        }

        void OpenFile(Func<Control> create)
        {
            using (var dialog = new OpenFileDialog { Filter = "Backup (*.db;*.sqlite)|*.db;*.sqlite|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    this.Open(create(), dialog.FileName);
            }
        }

        internal void Open(Control view, string path)
        {
            var pollable = (IPollablePath)view;
            pollable.IsUserDisposable = true;
            view.Height = this.pHost.ClientSize.Height - 8;

            // Added before AssignMany: OnLoad fills the filter lists, without which every row is hidden.
            this.pHost.Controls.Add(view);
            if (pollable.AssignMany(path))
                pollable.RefreshMany();
        }
    }
}
