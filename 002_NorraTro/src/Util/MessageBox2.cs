using System.Windows.Forms;

namespace NorraTro.Util
{
    public static class MessageBox2
    {
        /// <summary>
        /// A message box owned by the active window, so it stays in front of it.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(Form.ActiveForm, text, caption, buttons);
    }
}
