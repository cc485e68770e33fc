using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.View.Common
{
    /// <summary>
    /// A title and a text box. Shortly after typing stops, or on Enter, it builds a filter that
    /// passes texts containing the box's text (any case; none when empty), keeps it in LastFilter
    /// and hands it to FilterMethod.
    /// </summary>
    public class PanelViewFilter : UserControl
    {
        readonly Label _title = new Label { Dock = DockStyle.Top, Height = 20, Font = new Font("Segoe UI", 9f, FontStyle.Bold) };
        readonly TextBox _text = new TextBox { Dock = DockStyle.Top, TabIndex = 0 };
        readonly Timer _timer = new Timer { Interval = 300 };

        public PanelViewFilter()
        {
            this.BackColor = Color.FromArgb(235, 240, 247);
            this.Padding = new Padding(8, 4, 8, 8);
            this.Size = new Size(220, 56);
            this.Controls.Add(this._text);
            this.Controls.Add(this._title);
            this._text.TextChanged += (ss, ee) => { this._timer.Stop(); this._timer.Start(); };
            this._text.KeyDown += (ss, ee) => { if (ee.KeyCode == Keys.Enter) this.Apply(); };
            this._timer.Tick += (ss, ee) => this.Apply();
        }

        public string Title
        {
            get { return this._title.Text; }
            set { this._title.Text = value; }
        }

        public Action<Func<string, bool>> FilterMethod { get; set; }

        public Func<string, bool> LastFilter { get; private set; }

        void Apply()
        {
            this._timer.Stop();
            string text = this._text.Text;
            this.LastFilter = text.Length == 0 ? null : (Func<string, bool>)(s => s != null && s.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
            this.FilterMethod?.Invoke(this.LastFilter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this._timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
