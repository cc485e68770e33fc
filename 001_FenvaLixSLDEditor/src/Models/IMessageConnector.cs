/*
 * An ObservableObject subclass with no members of its own.
 */
using Microsoft.Toolkit.Mvvm.ComponentModel;

namespace FenvaLix.SLDEditor.Models
{
    public class IMessageConnector : ObservableObject
    {
        
    }
}
