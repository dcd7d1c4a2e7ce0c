/*
 * Adds one enabled local destination, named as given and pointing to a folder of that name in the
 * user's documents. Its ID is a fresh one from BackupDestinationIDProvider over the current list.
 * The folder itself is not created here, all work is done before Run returns, and each call adds
 * another entry.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using Container.Services.BackupEngine.BackupDestinations;

namespace Container.Services.FirstRunner
{
	/// <summary>
	/// Adds the default local destination, a folder of that name in the user's documents.
	/// </summary>
	public class FirstRunner : IFirstRunner
	{
		private ObservableCollection<IBackupDestination> backupDestinations = null;
		private string defaultLocalName = null;

		public FirstRunner(ObservableCollection<IBackupDestination> backupDestinations, string defaultLocalName)
		{
			this.backupDestinations = backupDestinations;
			this.defaultLocalName = defaultLocalName;
		}

		public Task Run()
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), defaultLocalName);
			int id = new BackupDestinationIDProvider(backupDestinations).GetNewBackupDestinationID();
			backupDestinations.Add(new LocalBackupDestination(id, path, defaultLocalName, true));
			return Task.CompletedTask;
		}
	}
}
