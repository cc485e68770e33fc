/*
 * View model that exposes one guide-button command, which is assigned from outside this class.
 */
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using System.Windows;

namespace FenvaLix.SLDEditor.ViewModels
{
    public class GuideModel
        : ObservableRecipient
    {
        #region Property
        public IRelayCommand BtnGuide_Click { get; set; }

        #endregion
    }
}
