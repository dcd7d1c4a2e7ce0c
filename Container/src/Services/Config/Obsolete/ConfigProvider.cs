/*
 * Old settings provider that keeps each setting as a string key through GetProp/SetProp from its
 * base class. Every setting has an _IsSet check that is true for a non-empty string. Its getter
 * parses the string or throws if the setting is unset, and its setter stores the value's
 * ToString(). A lazily created singleton gives access to it. Initialize writes a settings file
 * holding only the root element when none exists yet. ConfigConverterBase reads from this class
 * through the _IsSet/getter pairs.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Utils;

namespace Container.Services.Config.Obsolete
{
	/// <summary>
	/// false makes any use a compiler warning, not an error.
	/// </summary>
	[Obsolete("The class is obsolete, please use ConfigBase based classes", false)]
	public class ConfigProvider:ConfigProviderBase
	{
		/// <summary>
		/// Shadows the outer namespace's ConfigProps inside this class. Every field is a raw
		/// string, and a null or empty value means no element is written.
		/// </summary>
		private class ConfigProps
		{
			public string BackupDestination { get; set; }
			public string BackupPeriod { get; set; }
			public string NextBackupAt { get; set; }
			public string BackupError { get; set; }
			public string LastVersionCheckTime { get; set; }
			public string LastBackupAt { get; set; }
			public string VersionCheckPeriod { get; set; }
			public string MinimizeNotificationShown { get; set; }
			public string CloseNotificationShown { get; set; }
			public string SystemProp { get; set; }
			public string InstallId { get; set; }
		}


		/// <summary>
		/// A key holding an empty string counts as unset, exactly like a missing key.
		/// </summary>
		public bool NextBackupAt_IsSet() => !(string.IsNullOrEmpty(GetProp("NextBackupAt")));
		public DateTime NextBackupAt
		{
			get
			{
				if (NextBackupAt_IsSet())
				{
					// The DateTime.Parse here and value.ToString() in the setter both follow the
					// current culture, so the stored text is in that culture's format.
					return DateTime.Parse(GetProp("NextBackupAt"));
				}
				else
				{
					// Callers must check NextBackupAt_IsSet first. Every getter in this class
					// follows the same throw-when-unset rule.
					throw new InvalidOperationException("NextBackupAt is not set.");
				}
			}
			set
			{
				SetProp("NextBackupAt", value.ToString());
			}
		}

		public bool LastBackupAt_IsSet() => !(string.IsNullOrEmpty(GetProp("LastBackupAt")));
		public DateTime LastBackupAt
		{
			get
			{
				if (LastBackupAt_IsSet())
				{
					return DateTime.Parse(GetProp("LastBackupAt"));
				}
				else
				{
					throw new InvalidOperationException("LastBackupAt is not set.");
				}
			}
			set
			{
				SetProp("LastBackupAt", value.ToString());
			}
		}

		public bool SystemProp_IsSet() => !(string.IsNullOrEmpty(GetProp("SystemProp")));
		public string SystemProp
		{
			get
			{
				if (SystemProp_IsSet())
				{
					return GetProp("SystemProp");
				}
				else
				{
					throw new InvalidOperationException("SystemProp is not set.");
				}
			}
			set
			{
				SetProp("SystemProp", value);
			}
		}

		public bool BackedBytesOnTheLastRun_IsSet() => !(string.IsNullOrEmpty(GetProp("BackedBytesOnTheLastRun")));
		/// <summary>
		/// Stored as decimal text. long.Parse throws if the text is not a valid number or overflows
		/// the range of long.
		/// </summary>
		public long BackedBytesOnTheLastRun
		{
			get
			{
				if (BackedBytesOnTheLastRun_IsSet())
				{
					return long.Parse(GetProp("BackedBytesOnTheLastRun"));
				}
				else
				{
					throw new InvalidOperationException("BackedBytesOnTheLastRun is not set.");
				}
			}
			set
			{
				SetProp("BackedBytesOnTheLastRun", value.ToString());
			}
		}


		public bool LastVersionCheckTime_IsSet() => !(string.IsNullOrEmpty(GetProp("LastVersionCheckTime")));
		public DateTime LastVersionCheckTime
		{
			get
			{
				if (LastVersionCheckTime_IsSet())
				{
					return DateTime.Parse(GetProp("LastVersionCheckTime"));
				}
				else
				{
					throw new InvalidOperationException("LastVersionCheckTime is not set.");
				}
			}
			set
			{
				SetProp("LastVersionCheckTime", value.ToString());
			}
		}

		public bool MinimizeNotificationShown_IsSet() => !(string.IsNullOrEmpty(GetProp("MinimizeNotificationShown")));
		/// <summary>
		/// bool.ToString writes "True" or "False", and bool.Parse accepts either in any letter
		/// case.
		/// </summary>
		public bool MinimizeNotificationShown
		{
			get
			{
				if (MinimizeNotificationShown_IsSet())
				{
					return bool.Parse(GetProp("MinimizeNotificationShown"));
				}
				else
				{
					throw new InvalidOperationException("MinimizeNotificationShown is not set.");
				}
			}
			set
			{
				SetProp("MinimizeNotificationShown", value.ToString());
			}
		}

		public bool CloseNotificationShown_IsSet() => !(string.IsNullOrEmpty(GetProp("CloseNotificationShown")));
		public bool CloseNotificationShown
		{
			get
			{
				if (CloseNotificationShown_IsSet())
				{
					return bool.Parse(GetProp("CloseNotificationShown"));
				}
				else
				{
					throw new InvalidOperationException("CloseNotificationShown is not set.");
				}
			}
			set
			{
				SetProp("CloseNotificationShown", value.ToString());
			}
		}

		public bool InstallId_IsSet() => !(string.IsNullOrEmpty(GetProp("InstallId")));
		public string InstallId
		{
			get
			{
				if (InstallId_IsSet())
				{
					return GetProp("InstallId");
				}
				else
				{
					throw new InvalidOperationException("InstallId is not set.");
				}
			}
			set
			{
				SetProp("InstallId", value);
			}
		}

		public bool VersionCheckPeriod_IsSet() => !(string.IsNullOrEmpty(GetProp("VersionCheckPeriod")));
		public TimeSpan VersionCheckPeriod
		{
			get
			{
				if (VersionCheckPeriod_IsSet())
				{
					// TimeSpan round-trips through its ToString text form, for example 1.02:00:00
					// for one day and two hours.
					return TimeSpan.Parse(GetProp("VersionCheckPeriod"));
				}
				else
				{
					throw new InvalidOperationException("VersionCheckPeriod is not set.");
				}
			}
			set
			{
				SetProp("VersionCheckPeriod", value.ToString());
			}
		}



		public bool BackupPeriod_IsSet() => !(string.IsNullOrEmpty(GetProp("BackupPeriod")));
		public TimeSpan BackupPeriod
		{
			get
			{
				if (BackupPeriod_IsSet())
				{
					return TimeSpan.Parse(GetProp("BackupPeriod"));
				}
				else
				{
					throw new InvalidOperationException("BackupPeriod is not set.");
				}
			}
			set
			{
				SetProp("BackupPeriod", value.ToString());
			}
		}

		public bool BackupDestination_IsSet() => !(String.IsNullOrEmpty(GetProp("BackupDestination")));
		public string BackupDestination
		{
			get
			{
				if (BackupDestination_IsSet())
				{
					return GetProp("BackupDestination");
				}
				else
				{
					throw new InvalidOperationException("BackupDestination is not set.");
				}
			}
			set
			{
				SetProp("BackupDestination", value);
			}
		}

		public bool CheckForNewVersion_IsSet() => !(String.IsNullOrEmpty(GetProp("CheckForNewVersion")));
		public bool CheckForNewVersion
		{
			get
			{
				if (CheckForNewVersion_IsSet())
				{
					return bool.Parse(GetProp("CheckForNewVersion"));
				}
				else
				{
					throw new InvalidOperationException("CheckForNewVersion is not set.");
				}
			}
			set
			{
				SetProp("CheckForNewVersion", value.ToString());
			}
		}


		/// <summary>
		/// Public and writable, so code outside Instance can replace or clear the singleton.
		/// </summary>
		public static ConfigProvider instance = null;
		public static ConfigProvider Instance
		{
			get
			{
				// Double-checked lock: the outer test skips locking once the instance exists, and
				// the inner test stops two threads that both passed the outer test from creating
				// two instances.
				if (instance == null)
				{
					lock (ConfigProviderBase.syncRoot)
					{
						if (instance == null)
						{
							instance = new ConfigProvider();
						}
					}
				}

				return instance;
			}
		}

		/// <summary>
		/// Errors are logged and swallowed, so a failed write leaves no file, and startup
		/// continues.
		/// </summary>
		public override void Initialize()
		{
			try
			{
				lock (ConfigProviderBase.syncRoot)
				{
					// An existing file is never touched, so this only seeds the very first run.
					if (!File.Exists(SettingsFileName))
					{
						Logger.Trace("ConfigProvider.MoveSettingsIfNecessary: no previous config. Taking default settings.");

						// A new holder has every string null, so PopulateConfig writes a document
						// with only the root element.
						ConfigProps config = new ConfigProps();
						Logger.Trace("ConfigProvider.MoveSettingsIfNecessary: configProps: {0}", ObjectDumper.WriteToString(config, 0));

						this.PopulateConfig(config);
						PrintConfigToLog();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.ToString());
			}
		}

		/// <summary>
		/// Builds a document with one child per non-empty value, in the fixed order of the checks
		/// below, and writes it to SettingsFileName.
		/// </summary>
		private void PopulateConfig(ConfigProps configProps)
		{
			XDocument xdoc = new XDocument();
			XElement element = new XElement(RootElementName);
			xdoc.Add(element);

			if (!String.IsNullOrEmpty(configProps.BackupDestination))
			{
				element.Add(new XElement("BackupDestination", configProps.BackupDestination));
			}
			if (!String.IsNullOrEmpty(configProps.BackupPeriod))
			{
				element.Add(new XElement("BackupPeriod", configProps.BackupPeriod));
			}
			if (!String.IsNullOrEmpty(configProps.NextBackupAt))
			{
				element.Add(new XElement("NextBackupAt", configProps.NextBackupAt));
			}
			if (!String.IsNullOrEmpty(configProps.BackupError))
			{
				element.Add(new XElement("BackupError", configProps.BackupError));
			}
			if (!String.IsNullOrEmpty(configProps.LastVersionCheckTime))
			{
				element.Add(new XElement("LastVersionCheckTime", configProps.LastVersionCheckTime));
			}
			if (!String.IsNullOrEmpty(configProps.LastBackupAt))
			{
				element.Add(new XElement("LastBackupAt", configProps.LastBackupAt));
			}
			if (!String.IsNullOrEmpty(configProps.VersionCheckPeriod))
			{
				element.Add(new XElement("VersionCheckPeriod", configProps.VersionCheckPeriod));
			}
			if (!String.IsNullOrEmpty(configProps.MinimizeNotificationShown))
			{
				element.Add(new XElement("MinimizeNotificationShown", configProps.MinimizeNotificationShown));
			}
			if (!String.IsNullOrEmpty(configProps.CloseNotificationShown))
			{
				element.Add(new XElement("CloseNotificationShown", configProps.CloseNotificationShown));
			}
			if (!String.IsNullOrEmpty(configProps.SystemProp))
			{
				element.Add(new XElement("SystemProp", configProps.SystemProp));
			}
			if (!String.IsNullOrEmpty(configProps.InstallId))
			{
				element.Add(new XElement("InstallId", configProps.InstallId));
			}

			XmlWriterSettings settings = new XmlWriterSettings();
			// The file gets no XML declaration, only the indented root element and its children.
			settings.OmitXmlDeclaration = true;
			settings.Indent = true;

			// Replaces any existing settings file.
			using (XmlWriter wr = XmlWriter.Create(SettingsFileName, settings))
			{
				xdoc.WriteTo(wr);
			}
		}

		/// <summary>
		/// Walks the directory tree below directory and leaves in newestFileName the path with the
		/// latest last-write time. A caller's non-empty value competes as the starting candidate.
		/// </summary>
		private void FindNewestFile(string directory, ref string newestFileName)
		{
			// Files directly inside the starting directory are never examined, only those in its
			// subdirectories at any depth.
			foreach (var d in Directory.GetDirectories(directory))
			{
				foreach (var f in Directory.GetFiles(d))
				{
					Logger.Trace("ConfigProvider.FindNewestFile: path: {0}; last write time: {1}", f, File.GetLastWriteTime(f));
					// An empty candidate takes the first file seen, and the comparison below then
					// checks that file against itself.
					if (String.IsNullOrEmpty(newestFileName))
					{
						newestFileName = f;
					}
					// Strictly later only: on equal timestamps the file found first is kept.
					if (File.GetLastWriteTime(f) > File.GetLastWriteTime(newestFileName))
					{
						newestFileName = f;
					}
				}
				// Recursion shares newestFileName through ref, so each level compares against the
				// newest file found anywhere so far.
				FindNewestFile(d, ref newestFileName);
			}
		}
	}
}
