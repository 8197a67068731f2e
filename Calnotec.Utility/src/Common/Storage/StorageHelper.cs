using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;

namespace Calnotec.Common.Storage
{
    /// <summary>
    /// Files of the app: text and cache files under the local cache folder, folders and files under
    /// the local folder, and the plain settings.
    /// </summary>
    public static class StorageHelper
    {
        public static StorageFolder LocalCacheFolder
        {
            get { return ApplicationData.Current.LocalCacheFolder; }
        }

        /// <summary>
        /// The text of a file under the local cache folder, or null when there is none.
        /// </summary>
        public static async Task<string> ReadCacheTextAsync(string filePath)
        {
            var path = Path.Combine(LocalCacheFolder.Path, filePath);
            return File.Exists(path) ? await File.ReadAllTextAsync(path) : null;
        }

        public static Task WriteCacheTextAsync(string filePath, string text, CreationCollisionOption option)
        {
            return WriteTextAsync(filePath, text, option);
        }

        /// <summary>
        /// Writes a text file under the local cache folder, where the background task reads it too.
        /// </summary>
        public static async Task WriteTextAsync(string filePath, string text, CreationCollisionOption option)
        {
            var file = await LocalCacheFolder.CreateFileAsync(filePath, option);
            await File.WriteAllTextAsync(file.Path, text);
        }

        /// <summary>
        /// The file under the local cache folder, made empty if it was not there.
        /// </summary>
        public static async Task<StorageFile> CreateCacheFile(string filePath)
        {
            return await LocalCacheFolder.CreateFileAsync(filePath, CreationCollisionOption.OpenIfExists);
        }

        public static async Task<StorageFolder> CreateCacheFolderAsync(string folderName)
        {
            return await LocalCacheFolder.CreateFolderAsync(folderName, CreationCollisionOption.OpenIfExists);
        }

        public static async Task<StorageFolder> CreateFolderAsync(string folderPath)
        {
            return await ApplicationData.Current.LocalFolder.CreateFolderAsync(folderPath, CreationCollisionOption.OpenIfExists);
        }

        /// <summary>
        /// Deletes a file given by its path under the local folder; a missing file is no error.
        /// </summary>
        public static Task DeleteFileAsync(string filePath)
        {
            File.Delete(Path.Combine(ApplicationData.Current.LocalFolder.Path, filePath.TrimStart('/')));
            return Task.CompletedTask;
        }

        public static async Task DeleteFolderAsync(StorageFolder folder)
        {
            await folder.DeleteAsync();
        }

        public static Task<ulong> GetFileSize(this IStorageFile file)
        {
            return Task.FromResult((ulong)new FileInfo(file.Path).Length);
        }

        /// <summary>
        /// The size of every file in the folder and below it; 0 for a folder that is gone.
        /// </summary>
        public static Task<ulong> GetFolderSize(StorageFolder folder)
        {
            var directory = new DirectoryInfo(folder.Path);
            var size = directory.Exists ? directory.EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0;
            return Task.FromResult((ulong)size);
        }

        /// <summary>
        /// A size for people: 512 gives "512B", 2048 "2.00KB", 3145728 "3.00MB".
        /// </summary>
        public static string GetSizeString(ulong size)
        {
            if (size < 1024)
            {
                return size + "B";
            }
            if (size < 1024 * 1024)
            {
                return (size / 1024.0).ToString("0.00") + "KB";
            }
            if (size < 1024 * 1024 * 1024)
            {
                return (size / 1024.0 / 1024).ToString("0.00") + "MB";
            }
            return (size / 1024.0 / 1024 / 1024).ToString("0.00") + "GB";
        }

        public static Task<byte[]> ReadAsync(this IStorageFile file)
        {
            return File.ReadAllBytesAsync(file.Path);
        }

        public static Task WriteAsync(this IStorageFile file, byte[] data)
        {
            return File.WriteAllBytesAsync(file.Path, data);
        }

        public static void SetSetting(string key, string value)
        {
            ApplicationData.Current.LocalSettings.Values[key] = value;
        }
    }
}
