namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// The settings file SLDEditor.xml: the address of the meter to edit, "ip" or "ip:port".
    /// </summary>
    public class SLDEditorEntry
    {
        public string IpAddress { get; set; }
    }
}
