/*
 * Holds the serializable application settings and turns every property change into notifications.
 * Each setter stores its value and then calls RaiseEvents. RaiseEvents always forwards the name to
 * the subclass's RaisePropertyChanged. For eight of the names it also fires a matching
 * parameterless Action event. BackupDestinations also reports changes made inside its collection:
 * adding or removing items, and property changes on the items it hooks, are reported under the
 * same "BackupDestinations" name.
 */
using System;
using System.Runtime.Serialization;
using Container.Services.BackupEngine.BackupDestinations;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Container.Services.Config
{
	/// <summary>
	/// BackupDestinations is typed by interface, so the serializer can read and write only the two
	/// destination classes listed here as elements of it.
	/// </summary>
	[DataContract(Namespace="")]
	[KnownType(typeof(LocalBackupDestination))]
	[KnownType(typeof(DropboxBackupDestination))]
	public abstract class ConfigProps : IConfigProps, INotifyPropertyChanged
	{
		public abstract event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Subclasses decide how PropertyChanged is raised. RaiseEvents calls this before any of
		/// the typed Action events, so PropertyChanged subscribers are notified first.
		/// </summary>
		public abstract void RaisePropertyChanged(string propName);

        /// <summary>
        /// Example: setting LastBackupAt calls RaisePropertyChanged("LastBackupAt") and then
        /// LastBackupAtChanged. Setting InstallId reaches the default branch, so only
        /// RaisePropertyChanged runs.
        /// </summary>
        private void RaiseEvents(string propName)
        {
            this.RaisePropertyChanged(propName);

            // Names are matched as exact, case-sensitive strings. A typed event fires only if the
            // string passed by the setter matches a case label.
            switch (propName)
            {
                case "BackedBytesOnTheLastRun":
                    BackedBytesOnTheLastRunChanged?.Invoke();
                    break;
                case "LastBackupAt":
                    LastBackupAtChanged?.Invoke();
                    break;
                case "NextBackupAt":
                    NextBackupAtChanged?.Invoke();
                    break;
                case "TotalBytesCompleted":
                    TotalBytesCompletedChanged?.Invoke();
                    break;
                case "BackupDestinations":
                    BackupDestinationsChanged?.Invoke();
                    break;
                case "BackupPeriod":
                    BackupPeriodChanged?.Invoke();
                    break;
                case "LastVersionCheckTime":
                    LastVersionCheckTimeChanged?.Invoke();
                    break;
                case "VersionCheckPeriod":
                    VersionCheckPeriodChanged?.Invoke();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Parameterless events for listeners that need to know which value changed but not its
        /// content. The ?.Invoke calls skip events that have no subscribers.
        /// </summary>
        public event System.Action BackedBytesOnTheLastRunChanged;
        public event System.Action LastBackupAtChanged;
        public event System.Action NextBackupAtChanged;
        public event System.Action TotalBytesCompletedChanged;
        public event System.Action BackupDestinationsChanged;
        public event System.Action BackupPeriodChanged;
        public event System.Action LastVersionCheckTimeChanged;
        public event System.Action VersionCheckPeriodChanged;


		private int? configVersion = null;

		/// <summary>
		/// ConfigConverterBase treats a null here as not yet converted, and stamps it with 2 after
		/// converting.
		/// </summary>
		[DataMember]
		public int? ConfigVersion
		{
			get { return configVersion; }
			set
			{
				configVersion = value;
				this.RaiseEvents("ConfigVersion"); }
		}

		private long? backedBytesOnTheLastRun = null;

		[DataMember]
		public long? BackedBytesOnTheLastRun
		{
			get { return backedBytesOnTheLastRun; }
			set
			{
				backedBytesOnTheLastRun = value;
				this.RaiseEvents("BackedBytesOnTheLastRun"); }
		}

		private ObservableCollection<IBackupDestination> backupDestinations = null;

		[DataMember]
		public ObservableCollection<IBackupDestination> BackupDestinations
		{
			get { return backupDestinations; }
			// Every setter, including this one, raises events even when the new value equals the
			// old one.
			set
			{
				// A nil list in the file, or null, gives an empty list.
				backupDestinations = value ?? new ObservableCollection<IBackupDestination>();
				// Assigning a new collection adds handlers to it but never removes those on the
				// previous one, so an old collection that stays alive keeps raising events.
				backupDestinations.CollectionChanged += (object sender, NotifyCollectionChangedEventArgs e) => {
                    this.RaiseEvents("BackupDestinations");

                    // NewItems is null for removals and for a Reset such as Clear, so those
                    // changes only raise the collection-level event.
                    if (e.NewItems != null)
                    {
                        foreach (IBackupDestination destination in e.NewItems)
                        {
                            //Added items
                            destination.PropertyChanged += (object o, PropertyChangedEventArgs args) => { this.RaiseEvents("BackupDestinations"); };
                        }
                    }
                };
                // Items already in the collection when it is assigned never pass through
                // CollectionChanged, so they are hooked here. After this, any property change on a
                // destination is reported as a change of BackupDestinations.
                foreach(IBackupDestination destination in backupDestinations)
                {
                    destination.PropertyChanged += (object o, PropertyChangedEventArgs e) => { this.RaiseEvents("BackupDestinations"); };
                }
                // One notification for the assignment itself, raised after all handlers are
                // attached.
                this.RaiseEvents("BackupDestinations");
                    }
		}

		private TimeSpan? backupPeriod = null;

		[DataMember]
		public TimeSpan? BackupPeriod
		{
			get { return backupPeriod; }
			set
			{
				backupPeriod = value;
				this.RaiseEvents("BackupPeriod"); }
		}

		private bool? checkForNewVersion = null;

		[DataMember]
		public bool? CheckForNewVersion
		{
			get { return checkForNewVersion; }
			set
			{
				checkForNewVersion = value;
				this.RaiseEvents("CheckForNewVersion"); }
		}

		private bool? closeNotificationShown = null;

		[DataMember]
		public bool? CloseNotificationShown
		{
			get { return closeNotificationShown; }
			set
			{
				closeNotificationShown = value;
				this.RaiseEvents("CloseNotificationShown"); }
		}

		private string installId = null;

		[DataMember]
		public string InstallId
		{
			get { return installId; }
			set
			{
				installId = value;
				this.RaiseEvents("InstallId"); }
		}

		private DateTime? lastBackupAt = null;

		[DataMember]
		public DateTime? LastBackupAt
		{
			get { return lastBackupAt; }
			set
			{
				lastBackupAt = value;
				this.RaiseEvents("LastBackupAt"); }
		}

		private DateTime? lastVersionCheckTime = null;

		[DataMember]
		public DateTime? LastVersionCheckTime
		{
			get { return lastVersionCheckTime; }
			set
			{
				lastVersionCheckTime = value;
				this.RaiseEvents("LastVersionCheckTime"); }
		}

		private bool? minimizeNotificationShown = null;

		[DataMember]
		public bool? MinimizeNotificationShown
		{
			get { return minimizeNotificationShown; }
			set
			{
				minimizeNotificationShown = value;
				this.RaiseEvents("MinimizeNotificationShown"); }
		}

		private DateTime? nextBackupAt = null;

		[DataMember]
		public DateTime? NextBackupAt
		{
			get { return nextBackupAt; }
			set
			{
				nextBackupAt = value;
				this.RaiseEvents("NextBackupAt"); }
		}

		private string systemProp = null;

		[DataMember]
		public string SystemProp
		{
			get { return systemProp; }
			set
			{
				systemProp = value;
				this.RaiseEvents("SystemProp"); }
		}

		private long? totalBytesCompleted = null;

		/// <summary>
		/// Has a typed change event, but ConfigConverterBase does not copy it from the old config,
		/// so a converted config keeps whatever value it had before.
		/// </summary>
		[DataMember]
		public long? TotalBytesCompleted
		{
			get { return totalBytesCompleted; }
			set
			{
				totalBytesCompleted = value;
				this.RaiseEvents("TotalBytesCompleted"); }
		}

		private TimeSpan? versionCheckPeriod;

		[DataMember]
		public TimeSpan? VersionCheckPeriod
		{
			get { return versionCheckPeriod; }
			set
			{
				versionCheckPeriod = value;
				this.RaiseEvents("VersionCheckPeriod"); }
		}

		private bool? firstRunInitPerformed = null;

		[DataMember]
		public bool? FirstRunInitPerformed
		{
			get { return firstRunInitPerformed; }
			set
			{
				firstRunInitPerformed = value;
				this.RaiseEvents("FirstRunInitPerformed"); }
		}

		private bool? updateToBetaVersion = null;

		[DataMember]
		public bool? UpdateToBetaVersion
		{
			get { return updateToBetaVersion; }
			set
			{
				updateToBetaVersion = value;
				this.RaiseEvents("UpdateToBetaVersion"); }
		}

	}
}
