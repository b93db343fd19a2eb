// Stand-in for the Play Games plugin's cloud-save listener.
namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
		void OnStateSaved(bool success, int slot);
		void OnStateLoaded(bool success, int slot, byte[] data);
		byte[] OnStateConflict(int slot, byte[] local, byte[] server);
	}
}
