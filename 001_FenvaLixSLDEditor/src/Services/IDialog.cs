/*
 * Window members a dialog service works through: data context, title, owner, start location, show
 * modes, dialog result and a close callback.
 */
using System.Windows;

namespace FenvaLix.SLDEditor.Services
{
    public interface IDialog
    {
        object DataContext { get; set; }

        string Title { get; set; }

        System.Action CloseCallback { get; set; }

        bool Activate();

        void Show();

        bool? ShowDialog();

        void Close();

        bool? DialogResult { get; set; }

        WindowStartupLocation WindowStartupLocation { get; set; }

        Window Owner { get; set; }
    }
}
