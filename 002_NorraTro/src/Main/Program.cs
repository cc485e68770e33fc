using System;
using System.Linq;
using System.Windows.Forms;

namespace NorraTro.Main
{
    internal static class Program
    {
        [STAThread]
        private static void Main(params string[] args)
        {
            // Only the first argument is checked, case-insensitively and ignoring surrounding
            // spaces, as the editor's Starter does; any other first argument exits.
            string option = (args.FirstOrDefault() ?? string.Empty).ToLower().Trim();
            Extended.IMainExtension ext = new Extended.IMainExtension[] { new StarterA7300() }
                .FirstOrDefault(e => e.Arguments == option);
            if (ext == null) return;

            Application.EnableVisualStyles();
            Application.Run((Form)Activator.CreateInstance(ext.Type));
        }
    }
}
