// Stand-in for the Dropbox .NET SDK's file routes (Dropbox.Api.dll): the account's files are kept in
// the folder DROPBOX_STUB_FOLDER (read on every call; default "DropboxStub" under the temporary
// folder), where a Dropbox path such as "/Obladex/a.txt" is "Obladex/a.txt". Errors are thrown as
// the SDK throws them: ApiException of the route's error type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Dropbox.Api.Files.Routes
{
    public class FilesUserRoutes
    {
        private const int PageSize = 100;

        /// <summary>
        /// Creates the missing parent folders, as Dropbox does.
        /// </summary>
        public async Task UploadAsync(string path, WriteMode mode = null, Stream body = null)
        {
            string file = LocalPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream target = File.Create(file))
            {
                await body.CopyToAsync(target);
            }
        }

        public Task CreateFolderV2Async(string path)
        {
            return Task.Run(() =>
            {
                string folder = LocalPath(path);
                if (Directory.Exists(folder) || File.Exists(folder))
                {
                    throw new ApiException<CreateFolderError>("path/conflict/folder/: " + path);
                }

                Directory.CreateDirectory(folder);
            });
        }

        /// <summary>
        /// Deletes a file or a folder with all it holds.
        /// </summary>
        public Task DeleteV2Async(string path)
        {
            return Task.Run(() =>
            {
                string local = LocalPath(path);
                if (File.Exists(local))
                {
                    File.Delete(local);
                }
                else if (Directory.Exists(local))
                {
                    Directory.Delete(local, true);
                }
                else
                {
                    throw new ApiException<DeleteError>("path_lookup/not_found/: " + path);
                }
            });
        }

        public Task<ListFolderResult> ListFolderAsync(string path, bool recursive = false)
        {
            return Task.Run(() => List(path, recursive, 0));
        }

        public Task<ListFolderResult> ListFolderContinueAsync(string cursor)
        {
            // The cursor is "offset|recursive|path".
            string[] parts = cursor.Split(new[] { '|' }, 3);
            return Task.Run(() => List(parts[2], bool.Parse(parts[1]), int.Parse(parts[0])));
        }

        private static ListFolderResult List(string path, bool recursive, int offset)
        {
            string folder = LocalPath(path);
            if (!Directory.Exists(folder))
            {
                throw new ApiException<ListFolderError>("path/not_found/: " + path);
            }

            List<string> all = Directory.GetFileSystemEntries(folder, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .OrderBy(p => p, StringComparer.Ordinal).ToList();
            IList<Metadata> entries = all.Skip(offset).Take(PageSize)
                .Select(p => File.Exists(p) ? new FileMetadata((ulong)new FileInfo(p).Length) : (Metadata)new FolderMetadata()).ToList();
            int next = offset + entries.Count;

            return new ListFolderResult(entries, string.Format("{0}|{1}|{2}", next, recursive, path), next < all.Count);
        }

        private static string LocalPath(string path)
        {
            if (path != string.Empty && !path.StartsWith("/"))
            {
                throw new ArgumentException("A Dropbox path starts with '/': " + path, nameof(path));
            }

            string root = Environment.GetEnvironmentVariable("DROPBOX_STUB_FOLDER");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "DropboxStub");
            }

            return Path.Combine(root, path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
