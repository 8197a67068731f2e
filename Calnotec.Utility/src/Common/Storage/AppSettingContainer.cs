using System.ComponentModel;
using System.IO;
using Newtonsoft.Json.Linq;
using Windows.Storage;

namespace Calnotec.Common.Storage
{
    /// <summary>
    /// Settings kept as one JSON file in the local folder. Every read goes to the file, so two
    /// containers on the same file (the app and its background task) see each other's values.
    /// </summary>
    public class AppSettingContainer : INotifyPropertyChanged
    {
        private static readonly object fileLock = new object();

        private readonly string path;

        public AppSettingContainer(string fileName)
        {
            path = Path.Combine(ApplicationData.Current.LocalFolder.Path, fileName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With isJson the value is kept as serialized JSON text, for objects; else as a plain value.
        /// </summary>
        public T Get<T>(string key, T defaultValue = default(T), bool isJson = false)
        {
            return JsonValues.Get(Load(), key, defaultValue, isJson);
        }

        public void Set<T>(string key, T value, bool isJson = false)
        {
            lock (fileLock)
            {
                var values = Load();
                JsonValues.Set(values, key, value, isJson);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, values.ToString());
            }
        }

        public void Clear()
        {
            lock (fileLock)
            {
                File.Delete(path);
            }
        }

        public void NotifyOfPropertyChange(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private JObject Load()
        {
            lock (fileLock)
            {
                return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
            }
        }
    }
}
