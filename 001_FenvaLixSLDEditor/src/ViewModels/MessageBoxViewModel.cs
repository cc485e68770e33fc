/*
 * Backs a message dialog: it carries the text, title, host type, icon and box type that the view
 * binds to, plus the commands that close it. Each command runs Callback with the answer before
 * writing View.DialogResult. Okay and Confirm report true, and No reports false.
 */
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Services;
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Windows;

namespace FenvaLix.SLDEditor.ViewModels
{
    public class MessageBoxViewModel : DialogViewModelBase<IDialog>
    {
        #region Constructors
        public MessageBoxViewModel(IDialog view) : base(view)
        {

        }
        #endregion
        #region Properties

        public string MessageText
        {
            get => _messageText;
            set => SetProperty(ref _messageText, value, nameof(MessageText));
        }

        public string TitleText
        {
            get => _titleText;
            set => SetProperty(ref _titleText, value, nameof(TitleText));
        }

        public EDialogHostType DialogHostType
        {
            get => _dialogHostType;
            set => SetProperty(ref _dialogHostType, value, nameof(DialogHostType));
        }

        public EMessagePopUpIconType IconType
        {
            get => _iconType;
            set => SetProperty(ref _iconType, value, nameof(IconType));
        }

        public EMessagePopUpBoxType MessageType
        {
            get => _messageType;
            set => SetProperty(ref _messageType, value, nameof(MessageType));
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Receives the user's answer. It may be null, because every command calls it with ?. and
        /// then still sets the result.
        /// </summary>
        public Action<bool> Callback { get; set; }

        #endregion

        #region Commands
        public RelayCommand OkayCommand
        {
            // Created on first read and cached in its backing field, so bindings get the same
            // command object each time.
            get { return _okayCommand ?? (_okayCommand = new RelayCommand(() => { Callback?.Invoke(true); View.DialogResult = true; })); }
        }

        public RelayCommand NoCommand
        {
            // Uses the same lazy pattern, and is the only command that passes false to Callback.
            get { return _noCommand ?? (_noCommand = new RelayCommand(() => { Callback?.Invoke(false); View.DialogResult = false; })); ; }
        }

        public RelayCommand ConfirmCommand
        {
            // Behaves exactly like OkayCommand; both report true.
            get { return _confirmCommand ?? (_confirmCommand = new RelayCommand(() => { Callback?.Invoke(true); View.DialogResult = true; })); }
        }
        #endregion

        #region command fileds

        private string _messageText;
        private string _titleText;

        private EDialogHostType _dialogHostType;
        private EMessagePopUpIconType _iconType;
        private EMessagePopUpBoxType _messageType;

        private RelayCommand _okayCommand;
        private RelayCommand _noCommand;
        private RelayCommand _confirmCommand;

        #endregion


        /// <summary>
        /// Sets a false result without calling Callback, so a caller waiting on Callback gets no
        /// answer from this path.
        /// </summary>
        public virtual void Cleanup()
        {
            View.DialogResult = false;
        }
    }
}
