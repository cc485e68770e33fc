using FenvaLix.SLDEditor.Biz;
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Services;
using FenvaLix.SLDEditor.Templates;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace FenvaLix.SLDEditor.ViewModels
{
    /// <summary>
    /// Model behind the properties panel; it reloads the setting rows whenever the shared selection
    /// collection changes.
    /// </summary>
    public class SettingModel : ObservableObject
    {
        #region Properties

        private SLDContentControl _sld;
        private ISettingElement _selectedMenuItem;
        private MessageExtention _msgEx = new MessageExtention();
        public bool IsRedoUndoActive;

        public ObservableCollection<ISettingElement> SettingItems { get; set; } = new ObservableCollection<ISettingElement>();
        public ObservableCollection<SLDContentControl> SelectedItems { get; set; }
        public SLDContentControl SLD
        {
            get
            {
                return this._sld;
            }
            set
            {
                SetProperty(ref _sld, value);
            }
        }
        public ISettingElement SelectedMenuItem
        {
            get
            {
                return this._selectedMenuItem;
            }
            set
            {
                SetProperty(ref _selectedMenuItem, value);
            }
        }

        #endregion

        #region Commands

        public IRelayCommand IvSetting_MouseDown { get; set; }
        public IRelayCommand Main_KeyDown { get; set; }

        #endregion

        #region Init

        public void InitSeletedItem(ObservableCollection<SLDContentControl> selectedItems)
        {
            SelectedItems = selectedItems;
            // Subscribes on every call, so calling this twice with the same collection runs the
            // handler twice for each change.
            SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;

        }

        private void SelectedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            BindSettingItems();
        }

        /// <summary>
        /// Binds the shown rows to the whole selection; also run when the rows are replaced.
        /// </summary>
        public void BindSettingItems()
        {
            // An empty selection leaves the rows showing their previous values rather than
            // clearing them.
            if (SelectedItems == null || SelectedItems.Count == 0)
                return;

            foreach (var item in SettingItems)
            {
                //combo box를 설정할 때 selectionChanged 이벤트가 발생하며 로그가 로딩된다. 이를 막기 위해 해당 이벤트를 삭제

                if (item.Content is ComboBox cb)
                    cb.SelectionChanged -= Cb_SelectionChanged;
                // Passes a snapshot copy, so the rows do not see later changes to the selection
                // until this handler runs again.
                item.SetBindingSelectedItem(SelectedItems.ToList());
                if (item.Content is ComboBox cb2)
                    cb2.SelectionChanged += Cb_SelectionChanged;
            }
            // Moves focus out of any text box after the rows are rebound, for the reason given in
            // OutFocus.
            OutFocus();


        }

        public void OutFocus()
        {
            //setting 항목에 textBox에 focus가 주어진 상태에서 다른 컨트롤의 속성을 sld로 따오면 바인딩에러가 나서 sld로 변경 처리가 되지 않았음.
            //이를 따오기 전에 포커스 이동하기 위해 textBox를 찾고 focus를 없앰.
            var tb = Keyboard.FocusedElement as TextBox;
            if (tb != null)
            {
                // Focus moves to the next element in tab order; the text box may still keep focus
                // if nothing can take it.
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private void Cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //바인드 중이 아니라면 아이템 터치에 대한 메시지 보냄
            // Rows no longer shown keep their bindings, so only a shown row reports.
            if (!IsRedoUndoActive && SettingItems.Any(f => f.Content == sender))
                _msgEx.SendActionCompleteMessage();
        }

        /// <summary>
        /// Returns an empty string for anything that is not a SymbolKey, including null.
        /// </summary>
        internal static string ToSymbolDisplayString(object value)
        {
            if (value is SymbolKey key)
                return EnumGroups.ToDisplayString(key);
            return string.Empty;
        }

        #endregion
    }
}
