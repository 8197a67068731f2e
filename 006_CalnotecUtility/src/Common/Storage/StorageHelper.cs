using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage;

namespace Calnotec.Common.Storage
{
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

        public static async Task WriteCacheTextAsync(string filePath, string text, CreationCollisionOption option)
        {
            var file = await LocalCacheFolder.CreateFileAsync(filePath, option);
            await File.WriteAllTextAsync(file.Path, text);
        }
    }
}
