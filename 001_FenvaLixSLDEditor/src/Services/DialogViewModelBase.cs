/*
 * Base for dialog view models that holds the dialog view given at construction; View stays
 * settable afterwards.
 */
using FenvaLix.SLDEditor.Models;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using System.Windows;

namespace FenvaLix.SLDEditor.Services
{
    public abstract class DialogViewModelBase<TViewDialog> : ObservableObject
        where TViewDialog : IDialog
    {
        public TViewDialog View { get; set; }

        public DialogViewModelBase(TViewDialog view)
        {
            View = view;
        }
    }
}
