namespace NorraTro.Main.Extended
{
	/// <summary>
	/// Launch metadata of one program part; Main runs Type when the first argument is Arguments.
	/// </summary>
	public interface IMainExtension
	{
		int Order { get; }
		string Title { get; }
		string Version { get; }
		string Arguments { get; }
		System.Type Type { get; }
	}
}
