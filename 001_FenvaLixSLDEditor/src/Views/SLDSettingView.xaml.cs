/*
 * Settings view whose data context is the SLDSettingViewModel from the App service provider, so
 * the provider must exist first.
 */
using System.Windows;

using FenvaLix.SLDEditor.ViewModels;

namespace FenvaLix.SLDEditor.Views
{
    /// <summary>
    /// SLDSettingControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SLDSettingView
    {
        public SLDSettingView()
        {
            InitializeComponent();
            DataContext = App.Services.GetService( typeof( SLDSettingViewModel ) );
        }
    }
}
