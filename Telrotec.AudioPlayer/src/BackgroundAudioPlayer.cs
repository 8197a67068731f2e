/*
 * Implements a background task entry point whose Run does nothing, and exposes a static shortcut
 * to the current application's local cache folder.
 */
using Windows.ApplicationModel.Background;
using Windows.Storage;
using Windows.UI.Core;

namespace Telrotec.AudioPlayer
{
    /// <summary>
    /// BackgroundAudioPlayer 类
    /// </summary>
    public sealed class BackgroundAudioPlayer : IBackgroundTask
    {
        /// <summary>
        /// The task ends once this returns, since no deferral is taken.
        /// </summary>
        public void Run(IBackgroundTaskInstance taskInstance)
        {
        }

        public static StorageFolder LocalCacheFolder
        {
            get { return ApplicationData.Current.LocalCacheFolder; }
        }
    }
}
