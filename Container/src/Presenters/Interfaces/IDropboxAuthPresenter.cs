/*
 * Runnable presenter that also hands out a Dropbox access token string.
 */
using Container.StaticData;

namespace Container.Presenters.Interfaces
{
	public interface IDropboxAuthPresenter : IRunnable
	{
		string GetAccessToken();
	}
}
