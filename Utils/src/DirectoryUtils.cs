/*
 * Static path helpers built as one chain. Unify turns both separator kinds into the platform's,
 * NormalizeFilePath makes the path absolute, and NormalizeDirectoryPath adds a single trailing
 * separator. The relative-name methods then strip a normalized base off a normalized path. A
 * separate helper deletes a folder tree on the thread pool and logs any failure instead of
 * throwing.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Utils
{
    /// <summary>
    /// Path helpers that accept both '\' and '/' as separators; relative names come out with '/',
    /// which every system's file functions take.
    /// </summary>
    public static class DirectoryUtils
    {
        /// <summary>
        /// A missing folder is a no-op, and any exception inside the deletion is logged with the
        /// path rather than surfacing from the task.
        /// </summary>
        public static async Task DeleteDirectoryNoThrowAsync(string path)
        {
            await Task.Run(() =>
            {
                try
                {
                    if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("DirectoryUtils.DeleteDirectoryNoThrowAsync: {0}: {1}", path, ex.Message);
                }
            });
        }

        public static string NormalizeFilePath(string path)
        {
            return Path.GetFullPath(Unify(path));
        }

        /// <summary>
        /// The full path with one separator at its end.
        /// </summary>
        public static string NormalizeDirectoryPath(string path)
        {
            // All trailing separators are trimmed before one is added back, so on Windows both
            // "C:\a" and "C:\a\\" give "C:\a\".
            return NormalizeFilePath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        public static string GetRelativeFileName(string basePath, string path)
        {
            string fullBase = NormalizeDirectoryPath(basePath);
            string fullPath = NormalizeFilePath(path);

            // Because the base ends with a separator, "C:\ab" is not taken as under "C:\a". Case
            // is ignored, so base C:\Data with path c:\data\X.txt gives "X.txt".
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(string.Format("{0} is not under {1}", path, basePath));
            }

            return fullPath.Substring(fullBase.Length).Replace(Path.DirectorySeparatorChar, '/');
        }

        public static string GetRelativeDirectoryName(string basePath, string path)
        {
            // The path loses its trailing separator before the check, so "C:\a\b\" under "C:\a"
            // gives "b". The base folder itself throws, because "C:\a" falls short of "C:\a\".
            return GetRelativeFileName(basePath, NormalizeDirectoryPath(path).TrimEnd(Path.DirectorySeparatorChar)).TrimEnd('/');
        }

        private static string Unify(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
