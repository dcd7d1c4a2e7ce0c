/*
 * Supplies the add-Dropbox-destination dialog with its defaults and records the finished
 * destination. The fixed and changeable paths come from the texts object, while the default name
 * and the new ID are computed from the destinations list in the config properties. Adding a
 * destination appends straight to that shared list, so later calls to GetDefaultName and
 * GetNewBackupDestinationID take it into account.
 */
using Container.Models.Interfaces;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.Config;
using Container.StaticData;
using System.Collections.Generic;
using Utils;

namespace Container.Models
{
    public class AddDropboxBackupDestinationModel : IAddDropboxBackupDestinationModel, IAddDropboxBackupDestinationModelOut, IAddDropboxBackupDestinationModelIn
    {
        private IConfigProps configProps = null;
        private ITexts texts = null;

        public AddDropboxBackupDestinationModel(IConfigProps configProps, ITexts texts)
        {
            this.configProps = configProps;
            this.texts = texts;
        }

        public void AddNewDropboxBackupDestination(DropboxBackupDestination dbd)
        {
            Logger.Trace("AddDropboxBackupDestinationModel.AddNewDropboxBackupDestination: {0}", dbd.ToString());
            configProps.BackupDestinations.Add(dbd);
        }

        /// <summary>
        /// Gathers the name of every existing destination and passes them, with the Dropbox default
        /// name, to UniqueNameCreator to get the suggested name.
        /// </summary>
        public string GetDefaultName()
        {
            var names = new List<string>();

            foreach (var backup in configProps.BackupDestinations)
            {
                names.Add(backup.Name);
            }

            return UniqueNameCreator.GetUniqueName(names, texts.DropboxDefaultName);
        }

        public string GetDropboxChangeablePath()
        {
            return texts.DropboxDefaultChangeablePath;
        }

        public string GetDropboxFixedPath()
        {
            return texts.DropboxFixedPath;
        }

        /// <summary>
        /// The ID is recomputed from the current list on each call, so two calls with no add in
        /// between return the same number.
        /// </summary>
        public int GetNewBackupDestinationID()
        {
            var provider = new BackupDestinationIDProvider(configProps.BackupDestinations);
            return provider.GetNewBackupDestinationID();
        }

        public ITexts GetTexts()
        {
            return texts;
        }
    }
}
