/*
 * User control whose data context is the ComponentViewModel from the App service provider. The
 * provider must exist before this view is created.
 */
using System.Windows;
using System.Windows.Controls;

using FenvaLix.SLDEditor.ViewModels;

namespace FenvaLix.SLDEditor.Views
{
    /// <summary>
    /// ComponentsView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ComponentView : UserControl
    {
        public ComponentView()
        {
            InitializeComponent();
            DataContext = App.Services.GetService( typeof( ComponentViewModel ) );
        }
    }
}
