// Stand-in of the Windows Runtime (not on these machines): app settings containers, each kept as a file
// under the app-data directory (Settings/<container path>.json) and written on every change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Windows.Foundation.Collections;

namespace Windows.Storage
{
    public enum ApplicationDataCreateDisposition { Always, Existing }

    public sealed partial class ApplicationData
    {
        private ApplicationDataContainer localSettings;

        public ApplicationDataContainer LocalSettings
        {
            get { return localSettings ?? (localSettings = new ApplicationDataContainer(Path.Combine(Path.GetDirectoryName(LocalFolder.Path), "Settings", "local"))); }
        }
    }

    public sealed partial class ApplicationDataContainer
    {
        private readonly string path;

        internal ApplicationDataContainer(string path)
        {
            this.path = path;
            Values = new SettingValues(path + ".json");
        }

        public IPropertySet Values { get; private set; }

        public ApplicationDataContainer CreateContainer(string name, ApplicationDataCreateDisposition disposition)
        {
            // The disposition is ignored here, so Existing opens a container just as Always does;
            // in Windows, Existing does not create a container that is missing.
            return new ApplicationDataContainer(Path.Combine(path, name));
        }

        /// <summary>Values of simple types, kept with their type names so they read back as they were.</summary>
        private sealed class SettingValues : IPropertySet
        {
            private readonly string file;

            private readonly Dictionary<string, object> values = new Dictionary<string, object>();

            public SettingValues(string file)
            {
                this.file = file;
                if (File.Exists(file))
                {
                    foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)))
                    {
                        values[entry.Key] = Convert.ChangeType(entry.Value[1], Type.GetType(entry.Value[0]), CultureInfo.InvariantCulture);
                    }
                }
            }

            public object this[string key]
            {
                // In this stub a key that was never set throws KeyNotFoundException; in Windows,
                // reading a missing key gives null.
                get { return values[key]; }
                set
                {
                    values[key] = value;
                    Save();
                }
            }

            public ICollection<string> Keys
            {
                get { return values.Keys; }
            }

            public ICollection<object> Values
            {
                get { return values.Values; }
            }

            public int Count
            {
                get { return values.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public void Add(string key, object value)
            {
                values.Add(key, value);
                Save();
            }

            public bool Remove(string key)
            {
                var removed = values.Remove(key);
                Save();
                return removed;
            }

            public void Clear()
            {
                values.Clear();
                Save();
            }

            public bool ContainsKey(string key)
            {
                return values.ContainsKey(key);
            }

            public bool TryGetValue(string key, out object value)
            {
                return values.TryGetValue(key, out value);
            }

            public void Add(KeyValuePair<string, object> item)
            {
                Add(item.Key, item.Value);
            }

            public bool Contains(KeyValuePair<string, object> item)
            {
                return ((ICollection<KeyValuePair<string, object>>)values).Contains(item);
            }

            public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
            {
                ((ICollection<KeyValuePair<string, object>>)values).CopyTo(array, arrayIndex);
            }

            public bool Remove(KeyValuePair<string, object> item)
            {
                return Remove(item.Key);
            }

            public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
            {
                return values.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            private void Save()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                var stored = values.ToDictionary(v => v.Key, v => new[] { v.Value.GetType().FullName, Convert.ToString(v.Value, CultureInfo.InvariantCulture) });
                File.WriteAllText(file, JsonSerializer.Serialize(stored));
            }
        }
    }
}
