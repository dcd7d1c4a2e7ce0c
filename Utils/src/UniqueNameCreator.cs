using System.Collections.Generic;

namespace Utils
{
    public static class UniqueNameCreator
    {
        /// <summary>
        /// The name itself when it is free, else "name 2", "name 3" ... the first one not taken.
        /// </summary>
        public static string GetUniqueName(List<string> names, string name)
        {
            string candidate = name;
            for (int i = 2; names.Contains(candidate); i++)
            {
                candidate = string.Format("{0} {1}", name, i);
            }

            return candidate;
        }
    }
}
