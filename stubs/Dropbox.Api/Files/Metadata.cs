// Stand-in for the Dropbox .NET SDK's file types (Dropbox.Api.dll): only the members BelnoBex uses.
using System.Collections.Generic;

namespace Dropbox.Api.Files
{
    public abstract class Metadata
    {
        public bool IsFile => this is FileMetadata;

        public FileMetadata AsFile => this as FileMetadata;
    }

    /// <summary>
    /// Holds only Size. The SDK's FileMetadata also carries the file's name, paths, id,
    /// modification times and revision.
    /// </summary>
    public class FileMetadata : Metadata
    {
        public FileMetadata(ulong size)
        {
            Size = size;
        }

        public ulong Size { get; private set; }
    }

    public class FolderMetadata : Metadata
    {
    }

    public class ListFolderResult
    {
        public ListFolderResult(IList<Metadata> entries, string cursor, bool hasMore)
        {
            Entries = entries;
            Cursor = cursor;
            HasMore = hasMore;
        }

        public IList<Metadata> Entries { get; private set; }

        public string Cursor { get; private set; }

        public bool HasMore { get; private set; }
    }

    public class WriteMode
    {
        public sealed class Overwrite : WriteMode
        {
            public static readonly Overwrite Instance = new Overwrite();
        }
    }

    public class CreateFolderError
    {
    }

    public class DeleteError
    {
    }

    public class ListFolderError
    {
    }
}
