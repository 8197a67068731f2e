/*
 * Holds a file's name, size, path and storage file handle as one record.
 */
using Windows.Storage;

namespace Telrotec.ViewModels.Common
{
    public class FileInfo
    {
        public string Name { get; set; }
        public ulong Size { get; set; }
        public string Path { get; set; }
        public IStorageFile StorageFile { get; set; }
    }
}
