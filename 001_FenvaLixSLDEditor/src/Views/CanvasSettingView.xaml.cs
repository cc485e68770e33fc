/*
 * User control whose data context is the CanvasSettingViewModel from the App service provider.
 * App.Services must be built before this view is created.
 */
using System.Windows;
using System.Windows.Controls;

using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.ViewModels;

namespace FenvaLix.SLDEditor.Views
{
    /// <summary>
    /// SLDCanvasSettingControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CanvasSettingView : UserControl
    {
        public CanvasSettingView()
        {
            InitializeComponent();
            DataContext = App.Services.GetService( typeof( CanvasSettingViewModel ) );
        }
    }
}
