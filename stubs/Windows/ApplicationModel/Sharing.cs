// Stand-in of the Windows Runtime (not on these machines): the share sheet, the e-mail and SMS compose
// screens. Each writes one line to the console in place of showing itself.
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Core;

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed partial class DataPackagePropertySet
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }

    public sealed partial class DataPackage
    {
        public DataPackage()
        {
            Properties = new DataPackagePropertySet();
        }

        public DataPackagePropertySet Properties { get; private set; }

        /// <summary>The text set on the package, if any.</summary>
        public string Text { get; private set; }

        public void SetText(string value)
        {
            Text = value;
        }
    }

    public sealed partial class DataRequest
    {
        internal DataRequest()
        {
            Data = new DataPackage();
        }

        public DataPackage Data { get; set; }
    }

    public sealed partial class DataRequestedEventArgs
    {
        internal DataRequestedEventArgs()
        {
            Request = new DataRequest();
        }

        public DataRequest Request { get; private set; }
    }

    /// <summary>
    /// The share sheet of the one view. ShowShareUI asks the app for its data (DataRequested, on the UI
    /// thread, as the phone does once the sheet is up) and then shows it.
    /// </summary>
    public sealed partial class DataTransferManager
    {
        private static readonly DataTransferManager current = new DataTransferManager();

        public event TypedEventHandler<DataTransferManager, DataRequestedEventArgs> DataRequested;

        public static DataTransferManager GetForCurrentView()
        {
            return current;
        }

        public static void ShowShareUI()
        {
            CoreDispatcher.Main.Post(() =>
            {
                var args = new DataRequestedEventArgs();
                var handler = current.DataRequested;
                if (handler != null)
                {
                    handler(current, args);
                }
                var data = args.Request.Data;
                Console.WriteLine("[share] {0} | {1} | {2}", data.Properties.Title, data.Properties.Description, data.Text);
            });
        }
    }
}

namespace Windows.ApplicationModel.Email
{
    public sealed partial class EmailRecipient
    {
        public EmailRecipient(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public string Address { get; set; }

        public string Name { get; set; }
    }

    public sealed partial class EmailMessage
    {
        public EmailMessage()
        {
            To = new List<EmailRecipient>();
        }

        public IList<EmailRecipient> To { get; private set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }

    public static partial class EmailManager
    {
        public static IAsyncAction ShowComposeNewEmailAsync(EmailMessage message)
        {
            var to = new List<string>();
            foreach (var recipient in message.To)
            {
                to.Add(recipient.Address);
            }
            Console.WriteLine("[email] to {0}: {1} | {2}", string.Join(", ", to), message.Subject, message.Body);
            return AsyncInfoFactory.Done();
        }
    }
}

namespace Windows.ApplicationModel.Chat
{
    public sealed partial class ChatMessage
    {
        public string Body { get; set; }
    }

    public static partial class ChatMessageManager
    {
        public static IAsyncAction ShowComposeSmsMessageAsync(ChatMessage message)
        {
            Console.WriteLine("[sms] " + message.Body);
            return AsyncInfoFactory.Done();
        }
    }
}
