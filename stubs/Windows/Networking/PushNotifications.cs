// Stand-in of the Windows Runtime (not on these machines): push notification channels. There is no push
// service here, so no channel can be had (as on a phone without one): creating one fails.
using System;
using Windows.Foundation;
using Windows.UI.Notifications;

namespace Windows.UI.Notifications
{
    using Windows.Data.Xml.Dom;

    public sealed partial class BadgeNotification
    {
        public BadgeNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; private set; }
    }

    public sealed partial class TileNotification
    {
        public TileNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; private set; }
    }
}

namespace Windows.Networking.PushNotifications
{
    public enum PushNotificationType { Toast, Tile, Badge, Raw }

    public sealed partial class PushNotificationReceivedEventArgs
    {
        internal PushNotificationReceivedEventArgs()
        {
        }

        public PushNotificationType NotificationType { get; internal set; }

        public BadgeNotification BadgeNotification { get; internal set; }

        public TileNotification TileNotification { get; internal set; }

        public ToastNotification ToastNotification { get; internal set; }

        public bool Cancel { get; set; }
    }

    public sealed partial class PushNotificationChannel
    {
        private PushNotificationChannel()
        {
        }

        public event TypedEventHandler<PushNotificationChannel, PushNotificationReceivedEventArgs> PushNotificationReceived;

        public string Uri { get; private set; }
    }

    public static partial class PushNotificationChannelManager
    {
        /// <summary>
        /// This stub always fails, unlike Windows, where it yields a channel whose Uri comes from
        /// the push service.
        /// </summary>
        public static IAsyncOperation<PushNotificationChannel> CreatePushNotificationChannelForApplicationAsync()
        {
            return AsyncInfoFactory.From(global::System.Threading.Tasks.Task.FromException<PushNotificationChannel>(
                new Exception("No push notification service is available on this device.")));
        }
    }
}
