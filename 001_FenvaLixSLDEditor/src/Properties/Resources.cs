using System.Resources;

namespace FenvaLix.SLDEditor.Properties
{
    /// <summary>
    /// The assembly's resource table (Properties/Resources.resx), as the standard project
    /// template provides it.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("FenvaLix.SLDEditor.Properties.Resources", typeof(Resources).Assembly);
    }
}
