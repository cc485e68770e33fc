using System;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Services
{
    /// <summary>
    /// Shows message dialogs through the window type registered for each host type.
    /// </summary>
    public interface IDialogService
    {
        void Register(EDialogHostType dialogHostType, Type dialogWindowHostType);

        bool ShowMessage(string messageText, string title, EDialogHostType dialogHostType, EMessagePopUpIconType iconType = EMessagePopUpIconType.None, EMessagePopUpBoxType messageType = EMessagePopUpBoxType.Confirm, Action<bool> callBack = null);
    }
}
