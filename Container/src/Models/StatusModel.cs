/*
 * Status model that only creates its proxies. The constructor gives every proxy property a fresh
 * instance and stores the texts. All setters are private, and nothing in the class replaces these
 * instances after construction.
 */
using Container.Models.Interfaces;
using Container.StaticData;
using System;
using System.Threading.Tasks;
using Utils;

namespace Container.Models
{
	public class StatusModel : IStatusModel
	{
		public StatusModel(ITexts texts)
		{
			this.Texts = texts;
			// Unlike the other proxies, RunNowRequired uses the Out variant, typed with Task.
			this.RunNowRequired = new PropertyProxyOut<Task>();
			this.BackupStarted = new PropertyProxy();
			this.BackupCompleteResult = new PropertyProxy<Exception>();
			this.LastBackupAt = new PropertyProxy<DateTime?>();
			this.NextBackupAt = new PropertyProxy<DateTime?>();
			this.BackedBytesOnTheLastRun = new PropertyProxy<long?>();
			this.TotalBytesCompleted = new PropertyProxy<long?>();
			// BytesFreeOnDiskChanged is not part of IStatusModel, so it can be reached only
			// through a StatusModel reference.
			this.BytesFreeOnDiskChanged = new PropertyProxy<long?>();
			this.OperationsAllowed = new PropertyProxy();
			this.OperationsDisallowed = new PropertyProxy();
		}

		public PropertyProxyOut<Task> RunNowRequired { get; private set; }

		public PropertyProxy BackupStarted { get; private set; }

		public PropertyProxy<Exception> BackupCompleteResult { get; private set; }

		public PropertyProxy<DateTime?> LastBackupAt { get; private set; }

		public PropertyProxy<DateTime?> NextBackupAt { get; private set; }

		public PropertyProxy<long?> BackedBytesOnTheLastRun { get; private set; }

		public PropertyProxy<long?> TotalBytesCompleted { get; private set; }

		public PropertyProxy<long?> BytesFreeOnDiskChanged { get; private set; }

		public PropertyProxy OperationsAllowed { get; private set; }

		public PropertyProxy OperationsDisallowed { get; private set; }

		/// <summary>
		/// This get-only auto-property can be assigned only in the constructor.
		/// </summary>
		public ITexts Texts { get; }
	}
}
