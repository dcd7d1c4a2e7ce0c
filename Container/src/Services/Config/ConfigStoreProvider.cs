/*
 * Keeps one shared IConfigStore for the process. The store's type can move only down the
 * inheritance chain: a later request for a subclass replaces the store, and any other type gets
 * the existing one.
 */
using System;

namespace Container.Services.Config
{
    public class ConfigStoreProvider
    {
        private static IConfigStore instance = null;
        private static Type storedConfigPropType = null;

        /// <summary>
        /// Clears the cached store and its type so the next Get builds a new store for whatever
        /// type it is given.
        /// </summary>
        public static void Reset()
        {
            instance = null;
            storedConfigPropType = null;
        }

        public static IConfigStore Get(Type configPropType)
        {
			if (instance == null)
			{
				instance = new ConfigStore(configPropType);
				storedConfigPropType = configPropType;
			}
			else
			{
                //ConfigProperties should use inheritance to expand itself but the store should be the same
                if (configPropType.IsSubclassOf(storedConfigPropType))
                {
					// Example: Get(A) and then Get(B), where B derives from A, gives a store for
					// B. A later Get(A) returns that B store, because A is not a subclass of B.
					instance = new ConfigStore(configPropType);
                    storedConfigPropType = configPropType;
                }
            }
            return instance;
        }
    }
}
