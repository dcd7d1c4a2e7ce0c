/*
 * Holds the static data object passed at construction and returns it unchanged to callers, such as
 * the destination-type selection presenter.
 */
using Container.Models.Interfaces;
using Container.StaticData;

namespace Container.Models
{
    class AddBackupDestinationModel : IAddBackupDestinationModel
    {
        private IStaticData data = null;

        public AddBackupDestinationModel(IStaticData data)
        {
            this.data = data;
        }

        public IStaticData GetStaticData()
        {
            return data;
        }
    }
}
