/*
 * Model for adding a local destination that has no logic of its own. It keeps the default name and
 * the existing destinations passed to its constructor, and turns requests into events. Adding a
 * destination raises AddLocalBackupDestination with the destination unchanged.
 */
using Container.Models.Interfaces;
using Container.Services.BackupEngine.BackupDestinations;
using System;
using System.Collections.Generic;

namespace Container.Models
{
	public class AddLocalBackupDestinationModel : IAddLocalBackupDestinationModel, IAddLocalBackupDestinationModelOut, IAddLocalBackupDestinationModelIn
	{
		public event Action<LocalBackupDestination> AddLocalBackupDestination;

		public event Action<AccessTestArgs> TestAccessibilityRequired;

		string defaultName = null;

		ICollection<IBackupDestination> dests = null;

		public AddLocalBackupDestinationModel(string defaultName, ICollection<IBackupDestination> dests)
		{
			this.defaultName = defaultName;
			this.dests = dests;
		}

		public void AddNewLocalBackupDestination(LocalBackupDestination lbd)
		{
			AddLocalBackupDestination?.Invoke(lbd);
		}

		public ICollection<IBackupDestination> GetBackupDestinations()
		{
			return this.dests;
		}

		public string GetDefaultName()
		{
			return this.defaultName;
		}

		/// <summary>
		/// Wraps the destination in AccessTestArgs, raises the event and reads Result right away,
		/// so handlers must set Result synchronously. With no handler attached the method returns
		/// false, the bool default. With several handlers, the last assignment wins.
		/// </summary>
		public bool TestAccessibility(IBackupDestination backupDestination)
		{
			var test = new AccessTestArgs(backupDestination);

			TestAccessibilityRequired?.Invoke(test);

			return test.Result;
		}
	}
}
