/*
 * Applies sync commands to a folder on this machine and measures its size, running each command
 * and measurement on a pool thread through Task.Run. Name and Enabled raise PropertyChanged when
 * set. Type is fixed to Local and is not serialized.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Container.Services.BackupEngine.Sync;

namespace Container.Services.BackupEngine.BackupDestinations
{
	/// <summary>
	/// A folder on this machine; relative paths of the commands are taken under FullPath.
	/// </summary>
	[DataContract(Namespace = "")]
	public class LocalBackupDestination : IBackupDestination
	{
		private string name;
		private bool enabled;

		public LocalBackupDestination(int id, string path, string name, bool enabled)
		{
			ID = id;
			FullPath = path;
			this.name = name;
			this.enabled = enabled;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void RaisePropertyChanged(string propName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
		}

		[DataMember]
		public int ID { get; private set; }

		public BackupDestinationType Type => BackupDestinationType.Local;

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

		public string Summary => FullPath;

		public void Prepare()
		{
			// Does nothing if the folder already exists.
			Directory.CreateDirectory(FullPath);
		}

		public Task<long> GetBackupDestinationUsedSpaceBytesAsync()
		{
			// A missing folder counts as 0 bytes; otherwise the lengths of all files in every
			// subfolder are summed.
			return Task.Run(() => Directory.Exists(FullPath)
				? new DirectoryInfo(FullPath).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length)
				: 0L);
		}

		public Task PerformDataSyncCommand(DataSyncCommand command)
		{
			return Task.Run(() =>
			{
				// Joins the destination folder and the relative path: 'D:\Backup' and
				// 'notes\a.enex' give 'D:\Backup\notes\a.enex'.
				string target = Path.Combine(FullPath, command.DestinationRelativePath);

				if (command.Params.DataType == DataType.Directory)
				{
					if (command.Params.Command == Command.Delete)
					{
						// Removes the folder with all its contents; a missing folder is skipped.
						if (Directory.Exists(target)) Directory.Delete(target, true);
					}
					else
					{
						Directory.CreateDirectory(target);
					}
				}
				else if (command.Params.Command == Command.Delete)
				{
					// A missing file raises no error here, matching the Dropbox destination's
					// logged delete.
					File.Delete(target);
				}
				else
				{
					// File.Copy creates no folders, so the parent folder is made first; the copy
					// then overwrites any existing file.
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					File.Copy(command.SourcePath, target, true);
				}
			});
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", Name, FullPath);
		}
	}
}
