/*
 * View model for the menu. It holds the header and symbol menu settings, the line-button state,
 * the current menu mode and the selected symbol item. It listens to its own property
 * notifications. When MenuState changes, it first brings BtnLineChecked and the selected symbol's
 * radio button into line with the new mode, then sends the mode through the recipient's messenger
 * as a StuffMessage. The three commands are not set here and stay null until assigned from
 * outside.
 */
using FenvaLix.SLDEditor.Command;
using FenvaLix.SLDEditor.Menu;
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using A7300SLDResources.Util;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace FenvaLix.SLDEditor.ViewModels
{
    public class ComponentModel
          : ObservableRecipient
    {
        #region Property
        private MenuConfigHeader _menuItem;
        public MenuConfigHeader MenuItem
        {
            get 
            { 
                return _menuItem;
            }
            set
            {
                SetProperty(ref _menuItem, value);
            }
        }

        private MenuConfigSymbols _symbolItems;
        public MenuConfigSymbols SymbolItems
        {
            get
            {
                return _symbolItems;
            }
            set
            {
                SetProperty(ref _symbolItems, value);
            }
        }
        private bool _btnLineChecked;
        public bool BtnLineChecked
        {
            get
            {
                return _btnLineChecked;
            }
            set
            {
                SetProperty(ref _btnLineChecked, value);
            }
        }

        private MenuType _menuState;
        public MenuType MenuState
        {
            get 
            { 
                return _menuState; 
            }
            set 
            { 
                SetProperty(ref _menuState, value);
            }
        }

        private ComponentMenuItem _selectedSymbol;
        public ComponentMenuItem SelectedSymbol
        {
            get
            {
                return _selectedSymbol;
            }
            set
            {
                SetProperty(ref _selectedSymbol, value);  
            }
        }

        public IRelayCommand BtnLine_PreveiwMouseDown { get; set; }
        public IRelayCommand Main_MouseDown { get; set; }
        public IRelayCommand Main_Drop { get; set; }
        #endregion

        public ComponentModel()
        {
            MenuItem = new MenuConfigHeader();
            SymbolItems = new MenuConfigSymbols();
            // This subscription ties the line button and the message to MenuState; SetProperty
            // raises nothing when the value is unchanged, so setting the same mode again sends no
            // message.
            this.PropertyChanged += ComponentMenuModel_PropertyChanged;
        }

        #region Methods

        private void ComponentMenuModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "MenuState":
                    {
                        ChangeBtnLineChecked();
                        SendMenuStateChangedMessage();
                    }
                    break;
                default:
                    break;

            }
        }

        private void ChangeBtnLineChecked()
        {
            // Line mode checks the line button, Normal unchecks it along with the selected
            // symbol's radio button, and any other mode leaves both as they are.
            if (MenuState == MenuType.Line && !BtnLineChecked) //라인 설정
                BtnLineChecked = true;
            if (MenuState == MenuType.Normal)
            {
                if (BtnLineChecked) //라인 설정 해제
                    BtnLineChecked = false;
                // Only acts when the selected symbol's content is a RadioButton; a null
                // SelectedSymbol is skipped.
                if (SelectedSymbol?.Content is RadioButton tmpRadio)
                {
                    tmpRadio.IsChecked = false;
                }
            }
        }

        public void SendMenuStateChangedMessage()
        {
            // Public so that the current mode can be sent again without changing it.
            Messenger.Send(new StuffMessage(MenuState));
        }
        #endregion
    }
}
