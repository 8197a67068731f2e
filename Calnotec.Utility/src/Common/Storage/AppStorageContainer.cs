using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Windows.Storage;

namespace Calnotec.Common.Storage
{
    /// <summary>
    /// Values kept in memory, read from and written to one JSON file in the local folder by Load and
    /// Save.
    /// </summary>
    public class AppStorageContainer
    {
        private readonly string path;

        private JObject values = new JObject();

        public AppStorageContainer(string fileName)
        {
            path = Path.Combine(ApplicationData.Current.LocalFolder.Path, fileName);
        }

        public T Get<T>(string key, T defaultValue = default(T), bool isJson = false)
        {
            return JsonValues.Get(values, key, defaultValue, isJson);
        }

        public void Set<T>(string key, T value, bool isJson = false)
        {
            JsonValues.Set(values, key, value, isJson);
        }

        public async Task Load()
        {
            values = File.Exists(path) ? JObject.Parse(await File.ReadAllTextAsync(path)) : new JObject();
        }

        public async Task Save()
        {
            await File.WriteAllTextAsync(path, values.ToString());
        }
    }
}
