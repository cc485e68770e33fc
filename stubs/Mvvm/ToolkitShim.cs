// Stand-in for Microsoft.Toolkit.Mvvm 7 (not served here). Its namespaces are handed on to the
// served CommunityToolkit.Mvvm 8, which keeps the same API (ObservableObject, ObservableRecipient,
// RelayCommand, IMessenger...), so the editor's `using Microsoft.Toolkit.Mvvm.*` lines stay as they are.
global using CommunityToolkit.Mvvm.ComponentModel;
global using CommunityToolkit.Mvvm.Input;
global using CommunityToolkit.Mvvm.Messaging;

// One marker type per old namespace, only so that the old using lines resolve.
namespace Microsoft.Toolkit.Mvvm.ComponentModel { internal static class ToolkitShim { } }
namespace Microsoft.Toolkit.Mvvm.Input { internal static class ToolkitShim { } }
namespace Microsoft.Toolkit.Mvvm.Messaging { internal static class ToolkitShim { } }
