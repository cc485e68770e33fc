using NorraTro.Primitives.Comtrade;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorraTro.View.Common
{
    /// <summary>
    /// Edits a ComtradeInfo inside a modal FormPopupBox. OK writes the edits into Result and
    /// closes with DialogResult.OK; Cancel closes with DialogResult.Cancel.
    /// </summary>
    public class PanelComtradeInfo : UserControl
    {
        readonly TextBox _station = new TextBox();
        readonly TextBox _device = new TextBox();
        readonly NumericUpDown _primary = new NumericUpDown { Maximum = 1000000, DecimalPlaces = 1 };
        readonly NumericUpDown _secondary = new NumericUpDown { Maximum = 1000000, DecimalPlaces = 1 };
        // The pre-trigger length is (CycleIndex + 0.5) / 12 * 0.2 s + 0.2 s, so the index is 0..11.
        readonly NumericUpDown _cycle = new NumericUpDown { Maximum = 11 };
        readonly ComboBox _type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        ComtradeInfo _result = new ComtradeInfo();

        public PanelComtradeInfo()
        {
            this.Size = new Size(340, 250);
            this.BackColor = Color.White;
            this._type.Items.AddRange(new object[] { ComtradeFileType.ASCII, ComtradeFileType.BINARY });

            var names = new[] { "Station name", "Device ID", "Primary voltage [V]", "Secondary voltage [V]", "Cycle index", "File type" };
            var inputs = new Control[] { this._station, this._device, this._primary, this._secondary, this._cycle, this._type };
            for (int i = 0; i < inputs.Length; i++)
            {
                this.Controls.Add(new Label { Text = names[i], Location = new Point(12, 17 + i * 32), AutoSize = true });
                inputs[i].Location = new Point(160, 14 + i * 32);
                inputs[i].Width = 165;
                this.Controls.Add(inputs[i]);
            }

            var ok = new Button { Text = "OK", Location = new Point(164, 212), Size = new Size(78, 26) };
            var cancel = new Button { Text = "Cancel", Location = new Point(248, 212), Size = new Size(78, 26) };
            ok.Click += (s, e) => this.Finish(true);
            cancel.Click += (s, e) => this.Finish(false);
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
            this.Result = this._result;
        }

        public ComtradeInfo Result
        {
            get { return this._result; }
            set
            {
                this._result = value;
                this._station.Text = value.StationName;
                this._device.Text = value.DeviceID;
                SetValue(this._primary, value.VoltagePrimary);
                SetValue(this._secondary, value.VoltageSecondary);
                SetValue(this._cycle, value.CycleIndex);
                this._type.SelectedItem = value.FileType;
            }
        }

        void Finish(bool ok)
        {
            if (ok)
            {
                var r = this._result;
                r.StationName = this._station.Text;
                r.DeviceID = this._device.Text;
                r.VoltagePrimary = (float)this._primary.Value;
                r.VoltageSecondary = (float)this._secondary.Value;
                r.CycleIndex = (float)this._cycle.Value;
                r.FileType = (ComtradeFileType)this._type.SelectedItem;
            }

            this.ParentForm.DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
        }

        static void SetValue(NumericUpDown box, float value)
        {
            box.Value = Math.Min(box.Maximum, Math.Max(box.Minimum, (decimal)value));
        }
    }
}
