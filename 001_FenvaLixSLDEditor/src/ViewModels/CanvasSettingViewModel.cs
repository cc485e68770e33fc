/*
 * Creates a CanvasSettingModel and binds its close and key-down commands to handlers here.
 * Key-down does nothing, and close raises CallFormClose for the subscriber to close the form.
 */
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Windows;
using System.Windows.Controls;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.ViewModels
{
    public class CanvasSettingViewModel : ObservableObject
    {
        private CanvasSettingModel _ModelItems;
        public CanvasSettingModel ModelItems
        {
            get { return _ModelItems; }
            set { SetProperty(ref _ModelItems, value); }
        }

        public event EventHandler CallFormClose;

        public CanvasSettingViewModel()
        {
            ModelItems = new CanvasSettingModel();
            ModelItems.BtnClose_MouseDown = new RelayCommand<object>(BtnClose_MouseDown);
            ModelItems.Main_KeyDown = new RelayCommand<object>(Main_KeyDown);
        }

        private void Main_KeyDown(object obj)
        {
        }

        public void BtnClose_MouseDown(object args)
        {
            // Sender and arguments are both null, so a handler cannot tell which view model asked.
            CallFormClose?.Invoke(null, null);
        }
    }
}
