using CommunityToolkit.Mvvm.Messaging;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// Tells the main view model, on the default messenger, how an edit of the components went.
    /// </summary>
    public class MessageExtention
    {
        /// <summary>
        /// The edit is done: the main view model records an undo state.
        /// </summary>
        public void SendActionCompleteMessage() => Send("Complete");

        /// <summary>
        /// A setting field is being edited: the canvas keys leave it alone.
        /// </summary>
        public void SendEditMessage() => Send("Edit");

        /// <summary>
        /// The setting field was left without a change.
        /// </summary>
        public void SendNotChangedMessage() => Send("NotChanged");

        private static void Send(string value) => WeakReferenceMessenger.Default.Send(new StuffMessage(value));
    }
}
