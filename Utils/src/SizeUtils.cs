/*
 * Formats a byte count as a short readable size.
 */
using System;

namespace Utils
{
    public static class SizeUtils
    {
        private static readonly string[] Suffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB" };

        /// <summary>
        /// 1536 gives "1.5 KB"; negative values keep their sign.
        /// </summary>
        public static string SizeSuffix(long value)
        {
            if (value < 0)
            {
                return "-" + SizeSuffix(-value);
            }

            int magnitude = 0;
            decimal adjusted = value;
            // Each step divides by 1024 until the value is under 1024 or the unit reaches EB. For
            // 3221225472, three divisions give 3 at magnitude 3, shown as "3 GB".
            while (adjusted >= 1024 && magnitude < Suffixes.Length - 1)
            {
                adjusted /= 1024;
                magnitude++;
            }

            // Plain bytes print the exact integer. Larger units use the invariant culture, with at
            // most one decimal, so 1100 gives "1.1 KB".
            return magnitude == 0
                ? string.Format("{0} {1}", value, Suffixes[0])
                : string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.#} {1}", adjusted, Suffixes[magnitude]);
        }
    }
}
