/*
 * Drives the settings panel for the selected SLD components through a SettingModel.
 * SetSLDComponent loads one control's setting items, SetSeletedItem passes a multiple selection
 * on, and the Start and Stop methods switch the model's redo/undo flag.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;

namespace FenvaLix.SLDEditor.ViewModels
{
    public class SLDSettingViewModel : ObservableObject
    {
        public SLDSettingViewModel()
        {
            ModelItems = new SettingModel();
            ModelItems.IvSetting_MouseDown = new RelayCommand<object>(IvSetting_MouseDown);
            ModelItems.Main_KeyDown = new RelayCommand<object>(Main_KeyDown);
        }

        private SettingModel _ModelItems;
        public SettingModel ModelItems
        {
            get { return _ModelItems; }
            set { SetProperty(ref _ModelItems, value); }
        }

        public void SetSeletedItem(ObservableCollection<SLDContentControl> selectedItems)
        {
            ModelItems.InitSeletedItem(selectedItems);
        }

        private void Main_KeyDown(object args)
        {
        }

        public void IvSetting_MouseDown(object args)
        {
            MouseEventArgs e = args as MouseEventArgs;
            if (e == null) return;

            ListView setting = e.Source as ListView;
            if (setting == null) return;

            // Moves keyboard focus out of the list: focus is cleared, then given to the main
            // window's content, and the selected SLD control becomes the focused element of the
            // list's focus scope.
            Keyboard.ClearFocus();
            (Application.Current.MainWindow.Content as FrameworkElement).Focus();
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(setting), ModelItems.SLD);
        }

        public void SetSLDComponent(SLDContentControl item)
        {
            ModelItems.SLD = item;
            // The model's collection is cleared and refilled in place rather than replaced, and
            // BindSettingItems runs only after all items are in.
            ModelItems.SettingItems.Clear();
            item.SettingItems.ToList().ForEach(f => ModelItems.SettingItems.Add(f));
            ModelItems.BindSettingItems();
        }

        public void StartRedoUndo() => ModelItems.IsRedoUndoActive = true;
        public void StopRedoUndo() => ModelItems.IsRedoUndoActive = false;
    }
}
