/*
 * Sets up the component toolbar state. The constructor creates a ComponentModel and points its
 * three commands at handlers that switch MenuState. It then uses reflection to find every
 * ComponentMenuItem property on MenuItem and SymbolItems, and hooks the radio button inside each
 * one. Checking a button records its item as SelectedSymbol and enters Symbol state. Unchecking
 * returns to Normal only while still in Symbol state. GetSelectedInfo hands back the Ctrl of the
 * last checked item.
 */
using FenvaLix.SLDEditor.Menu;
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace FenvaLix.SLDEditor.ViewModels
{
    /// <summary>
    /// ISToolBar ViewModel
    /// </summary>
    public class ComponentViewModel : ObservableRecipient
    {
        /// <summary>
        /// ToolBar
        /// </summary>
        private ComponentModel _model;

        /// <summary>
        /// ISToolBar Model
        /// </summary>
        public ComponentModel ModelItem
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }

        /// <summary>
        /// ISToolBar ViewModel Initialize
        /// </summary>
        public ComponentViewModel()
        {
            ModelItem = new ComponentModel();
            ModelItem.BtnLine_PreveiwMouseDown = new RelayCommand<object>(tbtnLineMouseDown); // Create Line
            ModelItem.Main_MouseDown = new RelayCommand<object>(Main_MouseDown); // Mouse Down
            ModelItem.Main_Drop = new RelayCommand<object>(Main_Drop); // Component Drop

            // This must run after the model is created and the commands are assigned, because it
            // reads ModelItem.MenuItem and ModelItem.SymbolItems.
            SetRadioButtonEvent();
        }

        /// <summary>
        /// Component drop
        /// </summary>
        /// <param name="obj"></param>
        private void Main_Drop(object obj)
        {
            ModelItem.MenuState = MenuType.Normal;
        }

        /// <summary>
        /// Mouse Down
        /// </summary>
        /// <param name="obj"></param>
        private void Main_MouseDown(object obj)
        {
            ModelItem.MenuState = MenuType.Normal;
        }

        /// <summary>
        /// Create Line
        /// </summary>
        /// <param name="obj"></param>
        private void tbtnLineMouseDown(object obj)
        {
            ModelItem.MenuState = MenuType.Line;
        }

        /// <summary>
        /// Setup the RadioButton component Tag values
        /// </summary>
        private void SetRadioButtonEvent()
        {
            SetEvent(GetMenuControl(ModelItem.MenuItem));
            SetEvent(GetMenuControl(ModelItem.SymbolItems));
        }

        /// <summary>
        /// RadioButton event registration
        /// </summary>
        /// <param name="collections"></param>
        private void SetEvent(List<ComponentMenuItem> collections)
        {
            // Handlers are added with +=, so running this again for the same items would register
            // each handler a second time.
            foreach (var ctrl in collections)
            {
                (ctrl.Content as RadioButton).Checked += (ss, ee) =>
                {
                    // The selected item is found through the sender's Parent, not through the loop
                    // variable ctrl.
                    ModelItem.SelectedSymbol = ((ss as RadioButton).Parent as Templates.ComponentMenuItem);
                    ModelItem.MenuState = MenuType.Symbol;
                };

                (ctrl.Content as RadioButton).Unchecked += (ss, ee) =>
                {
                    // Only Symbol falls back to Normal. If a line button press has already set
                    // Line before the old radio unchecks, Line is kept.
                    ModelItem.MenuState = ModelItem.MenuState == MenuType.Symbol ? MenuType.Normal : ModelItem.MenuState;
                };
            }
        }

        /// <summary>
        /// Get Components in Class
        /// </summary>
        /// <typeparam name="T">Collection</typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        private List<ComponentMenuItem> GetMenuControl<T>(T value)
        {
            List<ComponentMenuItem> items = new List<ComponentMenuItem>();
            // typeof(T) is the static type argument, so only public properties declared on that
            // type whose type is exactly ComponentMenuItem are picked.
            var properties = typeof(T).GetProperties().Where(f => f.PropertyType == typeof(ComponentMenuItem)).ToList();

            foreach (var item in properties)
            {
                var menu = item.GetValue(value) as ComponentMenuItem;
                // Properties holding null are skipped; if nothing matches, an empty list is
                // returned and no handlers are hooked.
                if (menu == null) continue;

                items.Add(menu);
            }
            return items;
        }

        /// <summary>
        /// Selected Symbol
        /// </summary>
        /// <returns></returns>
        public AStuffComponent GetSelectedInfo()
        {
            // Returns null while no symbol has been checked yet.
            return ModelItem.SelectedSymbol?.Ctrl;
        }
    }
}
