/*
 * Test view model that opens the app's Windows push notification channel when its view loads and
 * shows the channel URI in a toast. It then handles pushes that arrive while the app runs, reading
 * badge, tile or toast XML and cancelling the default handling of each one.
 */
using Calnotec.Utility.Helpers;
using System;
using Windows.Networking.PushNotifications;

namespace Telrotec.ViewModels.Test
{
    public class PushNotificationTestViewModel : ViewModelBase
    {
        public PushNotificationTestViewModel()

        {
        }

        /// <summary>
        /// On view loaded.
        /// </summary>
        /// <param name="view">The view.</param>
        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            // Any exception from channel creation becomes a failure toast instead of escaping this
            // async void method, where no caller could catch it.
            try
            {
                var channel = await PushNotificationChannelManager.CreatePushNotificationChannelForApplicationAsync();
                channel.PushNotificationReceived += channel_PushNotificationReceived;

                ToastManager.Show(channel.Uri);
            }
            catch (Exception)
            {
                ToastManager.Show("Could not create a channel. ");
            }
        }

        void channel_PushNotificationReceived(PushNotificationChannel sender, PushNotificationReceivedEventArgs e)
        {
            String notificationContent = String.Empty;

            switch (e.NotificationType)
            {
                case PushNotificationType.Badge:
                    notificationContent = e.BadgeNotification.Content.GetXml();
                    break;
                case PushNotificationType.Tile:
                    notificationContent = e.TileNotification.Content.GetXml();
                    break;
                case PushNotificationType.Toast:
                    notificationContent = e.ToastNotification.Content.GetXml();
                    break;
                case PushNotificationType.Raw:
                    break;
            }

            // Setting Cancel stops Windows from showing the notification itself while the app is
            // running.
            e.Cancel = true;
        }
    }
}
