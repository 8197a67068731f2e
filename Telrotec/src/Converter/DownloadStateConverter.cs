/*
 * Turns a background download's BackgroundTransferStatus into the caption for its action button,
 * for one-way XAML bindings; converting back is not supported.
 */
using System;
using Windows.Networking.BackgroundTransfer;
using Windows.UI.Xaml.Data;

namespace Telrotec.Converter
{
    public class DownloadStateConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a boxed BackgroundTransferStatus, because the unboxing cast below
        /// throws for null or for a value of any other type.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // The three paused states all offer resume, and Canceled and Error both offer restart;
            // Completed shows no action text.
            var status = (BackgroundTransferStatus)value;
            switch (status)
            {
                case BackgroundTransferStatus.PausedByApplication:
                case BackgroundTransferStatus.PausedCostedNetwork:
                case BackgroundTransferStatus.PausedNoNetwork:
                    return "继续下载";
                case BackgroundTransferStatus.Running:
                    return "暂停下载";
                case BackgroundTransferStatus.Canceled:
                    return "重新开始";
                case BackgroundTransferStatus.Error:
                    return "重新开始";
                case BackgroundTransferStatus.Completed:
                    return "";
                // Idle is the only status that yields the start caption.
                case BackgroundTransferStatus.Idle:
                    return "开始下载";
                // Any status not listed above throws.
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Because this throws, any binding using this converter must stay one-way, or writing back
        /// to the source fails.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
