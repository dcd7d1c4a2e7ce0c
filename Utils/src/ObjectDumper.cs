/*
 * Renders an object as text by recursing over its properties, with depth bounding how far nested
 * objects are expanded.
 */
using System.Linq;
using System.Reflection;

namespace Utils
{
    public static class ObjectDumper
    {
        /// <summary>
        /// "Type { Name = value, ... }" of the public properties, nested objects down to depth.
        /// </summary>
        public static string WriteToString(object obj, int depth)
        {
            // These cases end the recursion. With depth 0, the top object lists its properties,
            // but each value prints by ToString.
            if (obj == null || obj is string || obj.GetType().IsPrimitive || depth < 0)
            {
                return obj == null ? "null" : obj.ToString();
            }

            // NonPublic is included, so non-public instance properties appear too. Indexers are
            // skipped because they need arguments.
            var props = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + " = " + WriteToString(p.GetValue(obj), depth - 1));
            return obj.GetType().Name + " { " + string.Join(", ", props) + " }";
        }
    }
}
