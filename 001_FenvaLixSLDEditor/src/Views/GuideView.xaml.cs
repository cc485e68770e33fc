using System.Windows.Controls;

using FenvaLix.SLDEditor.ViewModels;

namespace FenvaLix.SLDEditor.Views
{
    /// <summary>
    /// Guide toolbar: copy, paste, undo, redo, z-order and align buttons.
    /// </summary>
    public partial class GuideView : UserControl
    {
        public GuideView()
        {
            InitializeComponent();
            // The same instance MainModel resolves, so its GuideAction reaches MainViewModel.
            DataContext = App.Services.GetService( typeof( GuideViewModel ) );
        }
    }
}
