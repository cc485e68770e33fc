namespace FenvaLix.SLDEditor.Models.Stuffs
{
    /// <summary>
    /// AStuffComponent imports this namespace, but nothing it uses lives here: the Stuff* types
    /// sit in Models, where their other users see them. This marker only keeps the import valid.
    /// </summary>
    internal static class StuffsNamespace { }
}
