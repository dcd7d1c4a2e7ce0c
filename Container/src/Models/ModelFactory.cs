/*
 * Creates the status model from the given texts, so callers depend only on the IStatusModel
 * interface.
 */
using Container.Models.Interfaces;
using Container.StaticData;

namespace Container.Models
{
    public class ModelFactory
    {
        /// <summary>
        /// Creates status model
        /// </summary>
        public static IStatusModel CreateStatusModel(ITexts texts)
        {
            return new StatusModel(texts);
        }
    }
}
