using FenvaLix.SLDEditor.Models;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Windows;
using System.Windows.Controls;

namespace FenvaLix.SLDEditor.ViewModels
{
    /// <summary>
    /// ISGuide ViewModel
    /// </summary>
    public class GuideViewModel : ObservableRecipient
    {
        /// <summary>
        /// Guide Data
        /// </summary>
        private GuideModel _model;

        /// <summary>
        /// ISGuide Model  get;set;
        /// </summary>
        public GuideModel ModelItem
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }

        /// <summary>
        /// Guide UI actions
        /// </summary>
        public event EventHandler<GuideType> GuideAction;

        /// <summary>
        /// ViewModel Initialize
        /// </summary>
        public GuideViewModel()
        {
            // The model is created before the command is attached, since the command is stored on
            // it.
            ModelItem = new GuideModel();
            ModelItem.BtnGuide_Click = new RelayCommand<object>(BtnGuide_Click); // Click Event Register
        }

        /// <summary>
        /// Guide Menu Button Events
        /// </summary>
        /// <param name="obj"></param>
        private void BtnGuide_Click(object obj)
        {
            // The command parameter must be the routed event args of the click; any other
            // parameter is ignored without raising an action.
            if (!(obj is System.Windows.RoutedEventArgs args)) return;
            if (!(args.Source is System.Windows.Controls.Button btn)) return;
            // The button Tag is read as text and must match a GuideType name; a missing or unknown
            // Tag raises nothing.
            if (!Enum.TryParse($"{btn.Tag}", out GuideType guide)) return;
            // The sender is always null, so handlers must rely only on the GuideType argument.
            GuideAction?.Invoke(null, guide);
        }
    }
}
