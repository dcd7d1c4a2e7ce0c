/*
 * Asynchronously reports whether a destination passed the accessibility test.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System.Threading.Tasks;

namespace Container.Presenters.Interfaces
{
	public interface IAccessibilityTesterPresenter
	{
		Task<bool> Run(IBackupDestination backupDestination, bool hideOnSuccess);
	}
}
