/*
 * Selects whether an update-check view reports a new version or no new version.
 */
namespace Container.HelpControl
{
	public enum UpdateCheckViewWindowMode
	{
		NewVersionAvailable,
		NoNewVersion
	}
}
