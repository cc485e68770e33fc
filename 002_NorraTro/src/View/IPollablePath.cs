/*
 * Contract for objects that accept a full path, refresh, and carry a settable user-disposable
 * flag.
 */
namespace NorraTro.View
{
	public interface IPollablePath
	{
		bool IsUserDisposable { get; set; }
		bool AssignMany(string fullPath);
		void RefreshMany();
	}
}
