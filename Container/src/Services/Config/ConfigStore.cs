/*
 * Reads and writes one settings object as XML with DataContractSerializer, typed by the Type
 * passed to the constructor. Read never throws for a missing or unreadable file: it falls back to
 * a new default instance. Save overwrites the file.
 */
using System;
using System.Xml;
using System.Runtime.Serialization;
using Utils;

namespace Container.Services.Config
{
	public class ConfigStore : IConfigStore
	{
		/// <summary>
		/// Relative path, so it resolves against the process's current directory and not the
		/// executable's location.
		/// </summary>
		private string SettingsFileName = "../user.config";

		Type typeToStore = null;

		public ConfigStore(Type typeToStore)
		{
			this.typeToStore = typeToStore;
		}

		public object Read()
		{
			object retVal = null;
			if (System.IO.File.Exists(SettingsFileName))
			{
				try
				{
					// Root element name is the short type name with an empty namespace. A file
					// written by a store for a different type name fails to read and falls back to
					// a new default instance.
					DataContractSerializer serializer = new DataContractSerializer(typeToStore, typeToStore.Name, "");
					using (XmlReader reader = XmlReader.Create(SettingsFileName))
					{
						retVal = serializer.ReadObject(reader);
					}
				}
				catch (Exception ex)
				{
					Logger.Error("ConfigStore.Read: exception: {0}", ex.ToString());
	                Logger.Error("ConfigStore.Read: return empty config");
                    // Any read or parse error yields a new default instance through the
                    // parameterless constructor. The bad file stays on disk until the next Save
                    // replaces it.
                    retVal = Activator.CreateInstance(typeToStore);
				}
			}
			else
			{
                Logger.Trace("ConfigStore.Read: config doesn't exist. Return empty config");
                retVal = Activator.CreateInstance(typeToStore);
            }
            return retVal;
		}

		public void Save(object objToSave)
		{
			DataContractSerializer serializer = new DataContractSerializer(typeToStore, typeToStore.Name, "");
			XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
			// XmlWriter.Create truncates any existing file. No exception is caught here, so write
			// failures reach the caller.
			using (XmlWriter writer = XmlWriter.Create(SettingsFileName, settings))
			{
				serializer.WriteObject(writer, objToSave);
			}
		}
	}
}
