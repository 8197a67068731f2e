/*
 * Turns bound flags into element visibility. It is for one-way bindings only.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Calnotec.UI.Converters
{
    /// <summary>
    /// true 显示，其他隐藏
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Boxed false, null and non-bool values all collapse the element, so it takes no
            // layout space.
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Any two-way binding through this converter throws when the target writes back.
            throw new NotImplementedException();
        }
    }
}
