/*
 * Main editor window. It applies the borderless decoration, takes MainViewModel from the App
 * service provider as its data context, and uses MainCanvas as Tag when no Tag is set. On closing
 * it disposes the view model and queues ResetClosingState on the dispatcher.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

using A7300SLDResources.Templates;

using FenvaLix.SLDEditor.ViewModels;

namespace FenvaLix.SLDEditor
{
    public partial class MainWindow02 : Window
    {
        private bool? private_dialog_result;

        public event EventHandler Onclose;

        public MainWindow02()
        {
            InitializeComponent();
            BorderlessDecoratorExtention.InitializeBorderless(this);
            DataContext = App.Services.GetService(typeof(MainViewModel));
            if (Tag == null) Tag = MainCanvas;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Dispose runs each time closing starts, before the base closing handlers.
            if (DataContext is MainViewModel viewModel) viewModel.Dispose();
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => ResetClosingState()));
            base.OnClosing(e);
        }

        /// <summary>
        /// Hides the settings panel; the next selection shows it again (ShowSettingView).
        /// </summary>
        private void btnSettingClose_Click(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)DataContext).ModelItem.SettingViewVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// Runs on the dispatcher after OnClosing returns. It hides the window, then uses
        /// reflection to clear Window's private _isClosing flag and copy private_dialog_result into
        /// _dialogResult. Finally it resets the field to its default.
        /// </summary>
        private void ResetClosingState()
        {
            Hide();
            typeof(Window).GetField("_isClosing", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, false);
            typeof(Window).GetField("_dialogResult", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, private_dialog_result);
            private_dialog_result = default;
        }
    }
}
