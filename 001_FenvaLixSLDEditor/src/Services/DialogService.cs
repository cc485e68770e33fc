/*
 * Maps each dialog host kind to a window type registered in advance, and builds a new window of
 * that type for every message. ShowMessage fills the window's MessageBoxViewModel, gives the
 * window the main window as owner and shows it either modally or modelessly. A close callback
 * undoes the binding when the window closes. CheckActivate lets a caller bring an already open
 * window to the front by its title, which ShowMessage sets from its title argument.
 */
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace FenvaLix.SLDEditor.Services
{
    public class DialogService : IDialogService
    {
        private Dictionary<EDialogHostType, Type> _dialogWindowHostDic;
        public bool DialogResult { get; set; } = false;

        public DialogService()
        {
            _dialogWindowHostDic = new Dictionary<EDialogHostType, Type>();
        }

        //Register
        public void Register(EDialogHostType dialogHostType, Type dialogWindowHostType)
        {
            // Dictionary.Add throws ArgumentException if the same host kind is registered twice.
            _dialogWindowHostDic.Add(dialogHostType, dialogWindowHostType);
        }

        public bool CheckActivate(string title)
        {
            Window msgDialog = Application.Current.Windows.Cast<Window>().FirstOrDefault(p => p.Title == title);
            if (msgDialog != null)
            {
                msgDialog.Activate();
                return true;
            }

            return false;
        }

        public bool ShowMessage(string messageText, string title, EDialogHostType dialogHostType, EMessagePopUpIconType iconType = EMessagePopUpIconType.None, EMessagePopUpBoxType messageType = EMessagePopUpBoxType.Confirm, Action<bool> callBack = null)
        {
            //Dialog Type
            //Window 구성
            Type viewType = _dialogWindowHostDic[dialogHostType];
            // The lookup above throws KeyNotFoundException for an unregistered kind. The
            // registered type needs a public parameterless constructor, and if it is not an
            // IDialog the call returns false without showing anything.
            IDialog popupDialog = Activator.CreateInstance(viewType) as IDialog;

            //Note::OnCloseRequest 를 Dialog Windows 에 Hooking
            if (popupDialog == null)
            {
                return false;
            }

            // Runs once: it clears itself, lets the view model clean up and detaches DataContext,
            // so the closed window no longer holds the view model.
            popupDialog.CloseCallback = () =>
            {
                popupDialog.CloseCallback = null;
                var model = popupDialog.DataContext as MessageBoxViewModel;
                if (model != null)
                {
                    model.Cleanup();
                }
                popupDialog.DataContext = null;
            };

            ////ViewModel
            MessageBoxViewModel popUpBoxModel = popupDialog.DataContext as MessageBoxViewModel;

            if (popUpBoxModel != null)
            {
                //ViewModel에 Title 을 저장 - Messagebox Type 에서 구분하여 메시지에 출력되도록 
                popupDialog.Title = title;
                popUpBoxModel.TitleText = title;
                popUpBoxModel.MessageText = messageText;
                popUpBoxModel.DialogHostType = dialogHostType;
                popUpBoxModel.IconType = iconType;
                popUpBoxModel.MessageType = messageType;
                popUpBoxModel.Callback = callBack;

                if (dialogHostType == EDialogHostType.ShowDialog)
                {
                    popupDialog.Owner = Application.Current.MainWindow;
                    popupDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    popupDialog.ShowDialog();
                }
                else
                {
                    popupDialog.Owner = Application.Current.MainWindow;
                    popupDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    popupDialog.Show();
                }

                // After ShowDialog this is the result the window was closed with. After Show the
                // call returns at once with the result still unset, which reads as false.
                return popupDialog.DialogResult.GetValueOrDefault();
            }

            return false;
        }
    }
}
