using System.Threading.Tasks;
using Windows.ApplicationModel;

namespace Calnotec.Common.Utils
{
    /// <summary>
    /// The app's name and version, from its package.
    /// </summary>
    public static class AppInfoHelper
    {
        /// <summary>
        /// Such as "1.0.0.0".
        /// </summary>
        public static string Version
        {
            get
            {
                var version = Package.Current.Id.Version;
                return string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
            }
        }

        public static Task<string> GetAppName()
        {
            return Task.FromResult(Package.Current.DisplayName);
        }
    }
}
