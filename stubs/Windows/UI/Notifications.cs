// Stand-in of the Windows Runtime (not on these machines): toast notifications. A toast shown writes one
// line to the console in place of the phone's banner.
using System;

namespace Windows.Data.Xml.Dom
{
    public partial class XmlDocument : global::System.Xml.XmlDocument
    {
        public string GetXml()
        {
            return OuterXml;
        }
    }
}

namespace Windows.UI.Notifications
{
    using Windows.Data.Xml.Dom;

    public enum ToastTemplateType { ToastText01 = 4 }

    public sealed partial class ToastNotification
    {
        public ToastNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; private set; }
    }

    public sealed partial class ToastNotifier
    {
        public void Show(ToastNotification notification)
        {
            // Only the toast's text is written, with its text elements run together and no
            // separator; attributes such as the template name do not appear.
            Console.WriteLine("[toast] " + notification.Content.DocumentElement.InnerText);
        }
    }

    public static partial class ToastNotificationManager
    {
        public static XmlDocument GetTemplateContent(ToastTemplateType type)
        {
            var content = new XmlDocument();
            content.LoadXml("<toast><visual><binding template=\"" + type + "\"><text id=\"1\"></text></binding></visual></toast>");
            return content;
        }

        public static ToastNotifier CreateToastNotifier()
        {
            return new ToastNotifier();
        }
    }
}
