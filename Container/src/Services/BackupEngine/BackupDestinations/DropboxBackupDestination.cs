/*
 * Carries out sync commands against a Dropbox folder and measures that folder's size. Each call
 * opens its own DropboxClient with the stored token and disposes it when the call ends. Name and
 * Enabled raise PropertyChanged on every set. The other values are fixed at construction and, like
 * those two, are marked for data-contract serialization.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Container.Services.BackupEngine.Sync;
using Dropbox.Api;
using Dropbox.Api.Files;
using Utils;

namespace Container.Services.BackupEngine.BackupDestinations
{
	/// <summary>
	/// A folder in the user's Dropbox, reached with the access token of the sign-in; FullPath starts
	/// with '/' and relative paths of the commands are taken under it.
	/// </summary>
	[DataContract(Namespace = "")]
	public class DropboxBackupDestination : IBackupDestination
	{
		private string name;
		private bool enabled;

		public DropboxBackupDestination(string fullPath, int id, BackupDestinationType type, string name, string accessToken, bool enabled)
		{
			FullPath = fullPath;
			ID = id;
			Type = type;
			this.name = name;
			AccessToken = accessToken;
			this.enabled = enabled;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void RaisePropertyChanged(string propName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
		}

		[DataMember]
		public int ID { get; private set; }

		[DataMember]
		public BackupDestinationType Type { get; private set; }

		[DataMember]
		public string Name
		{
			get { return name; }
			set { name = value; RaisePropertyChanged("Name"); }
		}

		[DataMember]
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; RaisePropertyChanged("Enabled"); }
		}

		[DataMember]
		public string FullPath { get; private set; }

		[DataMember]
		public string AccessToken { get; private set; }

		public string Summary => "Dropbox: " + FullPath;

		public async Task<long> GetBackupDestinationUsedSpaceBytesAsync()
		{
			long total = 0;

			using (var client = new DropboxClient(AccessToken))
			{
				try
				{
					// Lists the folder recursively. Results arrive in pages: the files of each
					// page are summed, and while HasMore is set the cursor fetches the next page.
					// Folders add nothing, so three files of 10, 20 and 5 bytes give 35.
					ListFolderResult result = await client.Files.ListFolderAsync(FullPath, true);
					total += result.Entries.Where(e => e.IsFile).Sum(e => (long)e.AsFile.Size);

					while (result.HasMore)
					{
						result = await client.Files.ListFolderContinueAsync(result.Cursor);
						total += result.Entries.Where(e => e.IsFile).Sum(e => (long)e.AsFile.Size);
					}
				}
				catch (ApiException<ListFolderError> ex)
				{
					// Nothing has been backed up here yet.
					Logger.Trace("DropboxBackupDestination.GetBackupDestinationUsedSpaceBytesAsync: {0}", ex.Message);
				}
			}

			return total;
		}

		public async Task PerformDataSyncCommand(DataSyncCommand command)
		{
			// Trailing slashes are trimmed so the join has exactly one: '/Backups/' and
			// 'notes/a.enex' give '/Backups/notes/a.enex'.
			string target = FullPath.TrimEnd('/') + "/" + command.DestinationRelativePath;

			using (var client = new DropboxClient(AccessToken))
			{
				// Delete is checked before the data type, so this single call removes files and
				// folders alike.
				if (command.Params.Command == Command.Delete)
				{
					try
					{
						await client.Files.DeleteV2Async(target);
					}
					catch (ApiException<DeleteError> ex)
					{
						// Already gone, as a local destination's delete of a missing file.
						Logger.Warn("DropboxBackupDestination.PerformDataSyncCommand: {0}", ex.Message);
					}
				}
				else if (command.Params.DataType == DataType.Directory)
				{
					try
					{
						await client.Files.CreateFolderV2Async(target);
					}
					catch (ApiException<CreateFolderError> ex)
					{
						// An error here, such as the folder already existing, is only logged and
						// the sync goes on.
						Logger.Trace("DropboxBackupDestination.PerformDataSyncCommand: {0}", ex.Message);
					}
				}
				else
				{
					// Dropbox creates the missing folders of an upload.
					using (FileStream stream = File.OpenRead(command.SourcePath))
					{
						// Overwrite replaces a file at the same path instead of failing. The
						// stream is closed after the upload, and upload errors are not caught, so
						// they reach the caller.
						await client.Files.UploadAsync(target, WriteMode.Overwrite.Instance, body: stream);
					}
				}
			}
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", Name, FullPath);
		}
	}
}
