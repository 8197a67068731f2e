using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Store;
using Windows.System;

namespace Calnotec.Utility
{
    public class LauncherHelper
    {
        public static async Task GoToSetting(string type)
        {
            // The type is appended after the scheme prefix and closes the scheme with its colon, as
            // in ms-settings-wifi:.
            var uri = new Uri(string.Format("ms-settings-{0}:", type));
            await Launcher.LaunchUriAsync(uri);
        }

        public static async Task Detail()
        {
            // Uses the running app's own store identifier.
            await Detail(CurrentApp.AppId);
        }

        /// <summary>
        /// Opens the store detail page for the given app through the zune navigation scheme.
        /// </summary>
        public static async Task Detail(Guid appId)
        {
            var uri = new Uri(string.Format("zune://navigate/?appid={0}", appId));
            await Launcher.LaunchUriAsync(uri);
        }

        public static async Task Search(string key)
        {
            // The keyword is escaped, so characters such as & or # stay part of it.
            var uri = new Uri(string.Format("zune://search/?keyword={0}", Uri.EscapeDataString(key)));
            await Launcher.LaunchUriAsync(uri);
        }

        public static async Task Review()
        {
            await Review(CurrentApp.AppId);
        }

        public static async Task Review(Guid appId)
        {
            var uri = new Uri(string.Format("zune://reviewapp/?appid={0}", appId));
            await Launcher.LaunchUriAsync(uri);
        }
    }
}
