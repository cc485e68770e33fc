/*
 * Message dialog window that implements IDialog; Window itself supplies most of IDialog's members.
 * It passes itself to a new MessageBoxViewModel as data context. The close button runs
 * CloseCallback before closing, and dragging the DockPanel with the left button held moves the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using FenvaLix.SLDEditor.ViewModels;
using FenvaLix.SLDEditor.Services;

namespace FenvaLix.SLDEditor.Views
{
    /// <summary>
    /// MessageboxView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MessageBoxView : Window, IDialog
    {
        public MessageBoxView()
        {
            InitializeComponent();
            this.DataContext = new MessageBoxViewModel( this );
        }

        public Action CloseCallback { get; set; }

        public void xCloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // The callback runs before Close, while the window is still open.
            CloseCallback?.Invoke();
            this.Close();
        }

        private void DockPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
