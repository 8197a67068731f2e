// Stand-in of the Windows Runtime (not on these machines): value converters and the slider. Bindings are
// for the phone only, so a converter runs when code calls it.
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);

        object ConvertBack(object value, Type targetType, object parameter, string language);
    }
}

namespace Windows.UI.Xaml.Controls
{
    public partial class Slider : RangeBase
    {
    }
}

namespace Windows.UI.Xaml.Input
{
    public sealed partial class ManipulationStartedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }

    public sealed partial class ManipulationCompletedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }
}
