// Stand-in of the Windows Runtime (not on these machines): opening files as streams, their basic
// properties, and app URIs: ms-appdata:///local|localcache|temp/... name files in those folders of
// ApplicationData, ms-appx:///... files of the installed package (the program's directory, where
// Package.appxmanifest is).
using System;
using System.IO;
using IOPath = System.IO.Path;
using Windows.Foundation;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public enum FileAccessMode { Read, ReadWrite }

    public partial interface IStorageFile
    {
        IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode);

        IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync();
    }

    public sealed partial class StorageFile
    {
        public static IAsyncOperation<StorageFile> GetFileFromApplicationUriAsync(Uri uri)
        {
            return GetFileFromPathAsync(ApplicationData.PathOf(uri));
        }

        public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
        {
            // In this stub an error opening the file is thrown by this call itself; in Windows it
            // would fail the returned operation.
            var stream = accessMode == FileAccessMode.Read ? File.OpenRead(Path) : File.Open(Path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            return AsyncInfoFactory.From<IRandomAccessStream>(new RandomAccessStream(stream));
        }

        public IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync()
        {
            return AsyncInfoFactory.From<IRandomAccessStreamWithContentType>(new RandomAccessStream(File.OpenRead(Path)) { ContentType = ContentTypeOf(Path) });
        }

        public IAsyncOperation<BasicProperties> GetBasicPropertiesAsync()
        {
            var info = new FileInfo(Path);
            return AsyncInfoFactory.From(new BasicProperties((ulong)info.Length, info.LastWriteTime));
        }

        private static string ContentTypeOf(string path)
        {
            // Only five extensions get a content type here, and any other gives
            // application/octet-stream; Windows looks the type up in the system's file type
            // registrations.
            switch (IOPath.GetExtension(path).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                case ".png":
                    return "image/png";
                case ".gif":
                    return "image/gif";
                case ".mp3":
                    return "audio/mpeg";
                default:
                    return "application/octet-stream";
            }
        }
    }

    public sealed partial class ApplicationData
    {
        /// <summary>The file an ms-appdata or ms-appx URI names.</summary>
        internal static string PathOf(Uri uri)
        {
            var parts = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/').Split(new[] { '/' }, 2);
            if (uri.Scheme == "ms-appx")
            {
                return IOPath.Combine(AppContext.BaseDirectory, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
            }
            if (uri.Scheme != "ms-appdata" || parts.Length < 2)
            {
                throw new ArgumentException("Not an app URI: " + uri);
            }
            StorageFolder folder;
            switch (parts[0].ToLowerInvariant())
            {
                case "local":
                    folder = Current.LocalFolder;
                    break;
                case "localcache":
                    folder = Current.LocalCacheFolder;
                    break;
                case "temp":
                    folder = Current.TemporaryFolder;
                    break;
                default:
                    throw new ArgumentException("Not an app data folder: " + uri);
            }
            return IOPath.Combine(folder.Path, parts[1]);
        }
    }
}

namespace Windows.Storage.FileProperties
{
    public sealed partial class BasicProperties
    {
        internal BasicProperties(ulong size, DateTimeOffset dateModified)
        {
            Size = size;
            DateModified = dateModified;
        }

        public ulong Size { get; private set; }

        public DateTimeOffset DateModified { get; private set; }
    }
}

namespace Windows.Storage.Search
{
    public enum CommonFileQuery { DefaultQuery, OrderByName }
}
