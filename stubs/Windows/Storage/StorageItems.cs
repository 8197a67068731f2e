// Stand-in of the Windows Runtime (not on these machines): storage folders and files over the file system.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IOPath = System.IO.Path;
using Windows.Foundation;

namespace Windows.Storage
{
    public enum CreationCollisionOption { GenerateUniqueName, ReplaceExisting, FailIfExists, OpenIfExists }

    public enum NameCollisionOption { GenerateUniqueName, ReplaceExisting, FailIfExists }

    public interface IStorageItem
    {
        string Name { get; }

        string Path { get; }

        IAsyncAction DeleteAsync();
    }

    public partial interface IStorageFile : IStorageItem
    {
        IAsyncAction MoveAndReplaceAsync(IStorageFile fileToReplace);
    }

    public sealed partial class StorageFile : IStorageFile
    {
        internal StorageFile(string path)
        {
            Path = path;
        }

        public string Name
        {
            get { return IOPath.GetFileName(Path); }
        }

        public string Path { get; private set; }

        public static IAsyncOperation<StorageFile> GetFileFromPathAsync(string path)
        {
            // In this stub a missing file throws at this call; in Windows it would fail the
            // returned operation when awaited.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No such file", path);
            }
            return AsyncInfoFactory.From(new StorageFile(path));
        }

        public IAsyncAction DeleteAsync()
        {
            File.Delete(Path);
            return AsyncInfoFactory.Done();
        }

        public IAsyncOperation<Streams.IInputStream> OpenSequentialReadAsync()
        {
            return AsyncInfoFactory.From<Streams.IInputStream>(new Streams.RandomAccessStream(File.OpenRead(Path)));
        }

        public IAsyncAction MoveAndReplaceAsync(IStorageFile fileToReplace)
        {
            File.Move(Path, fileToReplace.Path, true);
            Path = fileToReplace.Path;
            return AsyncInfoFactory.Done();
        }
    }

    public sealed partial class StorageFolder : IStorageItem
    {
        internal StorageFolder(string path)
        {
            Directory.CreateDirectory(path);
            Path = path;
        }

        public string Name
        {
            get { return IOPath.GetFileName(Path); }
        }

        public string Path { get; private set; }

        public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName, CreationCollisionOption options)
        {
            var path = IOPath.Combine(Path, desiredName);
            if (Directory.Exists(path) && options == CreationCollisionOption.ReplaceExisting)
            {
                Directory.Delete(path, true);
            }
            return AsyncInfoFactory.From(new StorageFolder(Unique(path, options, Directory.Exists)));
        }

        /// <summary>The name may go down folders, written with the phone's separator (a leading one is dropped).</summary>
        public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
        {
            var path = Unique(IOPath.Combine(Path, desiredName.Replace('\\', '/').TrimStart('/')), options, File.Exists);
            if (!File.Exists(path) || options == CreationCollisionOption.ReplaceExisting)
            {
                Directory.CreateDirectory(IOPath.GetDirectoryName(path));
                File.WriteAllBytes(path, new byte[0]);
            }
            return AsyncInfoFactory.From(new StorageFile(path));
        }

        public IAsyncOperation<StorageFile> GetFileAsync(string name)
        {
            return StorageFile.GetFileFromPathAsync(IOPath.Combine(Path, name));
        }

        public IAsyncOperation<IReadOnlyList<StorageFile>> GetFilesAsync()
        {
            IReadOnlyList<StorageFile> files = Directory.GetFiles(Path).OrderBy(f => f).Select(f => new StorageFile(f)).ToList();
            return AsyncInfoFactory.From(files);
        }

        public IAsyncAction DeleteAsync()
        {
            Directory.Delete(Path, true);
            return AsyncInfoFactory.Done();
        }

        private static string Unique(string path, CreationCollisionOption options, Func<string, bool> exists)
        {
            if (exists(path) && options == CreationCollisionOption.FailIfExists)
            {
                throw new IOException("Already exists: " + path);
            }
            var stem = IOPath.Combine(IOPath.GetDirectoryName(path), IOPath.GetFileNameWithoutExtension(path));
            for (int i = 2; exists(path) && options == CreationCollisionOption.GenerateUniqueName; i++)
            {
                path = string.Format("{0} ({1}){2}", stem, i, IOPath.GetExtension(path));
            }
            return path;
        }
    }
}
