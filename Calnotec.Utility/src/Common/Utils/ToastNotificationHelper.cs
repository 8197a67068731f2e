using Windows.UI.Notifications;

namespace Calnotec.Common.Utils
{
    public static class ToastNotificationHelper
    {
        /// <summary>
        /// Shows a system toast with one line of text.
        /// </summary>
        public static void ToastText(string text)
        {
            var content = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastText01);
            content.GetElementsByTagName("text")[0].AppendChild(content.CreateTextNode(text));
            ToastNotificationManager.CreateToastNotifier().Show(new ToastNotification(content));
        }
    }
}
