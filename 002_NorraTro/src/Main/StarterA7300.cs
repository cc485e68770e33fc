/*
 * Describes one main extension with fixed values: order 1, a title, a version, an argument switch
 * and the viewer form's type.
 */
namespace NorraTro.Main
{
	public class StarterA7300 : NorraTro.Main.Extended.IMainExtension
	{
		public int Order { get { return 1; } }
		public string Title { get { return "Daldadex 7300 Viewer"; } }
		public string Version { get { return "1.0.100"; } }
		public string Arguments { get { return "-viewer7300"; } }
		public System.Type Type { get { return typeof(FormViewerA7300); } }
	}
}
