// Stand-in of the Windows Runtime (not on these machines): the app's data folders, all under one app-data
// directory on disk, chosen by the environment variable TELROTEC_APPDATA (default: telrotec-appdata in
// the temp directory).
using System;
using System.IO;

namespace Windows.Storage
{
    public sealed partial class ApplicationData
    {
        private static readonly Lazy<ApplicationData> current = new Lazy<ApplicationData>(() => new ApplicationData());

        private ApplicationData()
        {
            var root = Environment.GetEnvironmentVariable("TELROTEC_APPDATA");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "telrotec-appdata");
            }
            LocalFolder = new StorageFolder(Path.Combine(root, "LocalState"));
            LocalCacheFolder = new StorageFolder(Path.Combine(root, "LocalCache"));
            TemporaryFolder = new StorageFolder(Path.Combine(root, "TempState"));
        }

        public static ApplicationData Current
        {
            get { return current.Value; }
        }

        public StorageFolder LocalFolder { get; private set; }

        public StorageFolder LocalCacheFolder { get; private set; }

        public StorageFolder TemporaryFolder { get; private set; }
    }
}
