using CommunityToolkit.Mvvm.Messaging.Messages;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// Message to the main view model: a MenuType (palette state) or "Complete", "Edit" or
    /// "NotChanged" (an edit of the components).
    /// </summary>
    public class StuffMessage : ValueChangedMessage<object>
    {
        public StuffMessage(object value) : base(value)
        {
        }
    }
}
