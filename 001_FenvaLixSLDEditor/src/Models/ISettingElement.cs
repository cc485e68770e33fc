using System.Collections.Generic;
using FenvaLix.SLDEditor.Templates;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// One row of the properties panel. Content is the row's editor (SettingModel looks for a
    /// ComboBox there); SetBindingSelectedItem binds the editor to all selected components at once.
    /// </summary>
    public interface ISettingElement
    {
        object Content { get; }
        void SetBindingSelectedItem(List<SLDContentControl> selected);
    }
}
