// Stand-in of the Windows Runtime (not on these machines): more element members held as state: themes,
// text alignment, focus, the progress ring, light-dismiss popups.
namespace Windows.UI.Xaml
{
    public enum ElementTheme { Default, Light, Dark }

    public enum TextAlignment { Center = 0, Left = 1, Right = 2, Justify = 3 }

    public enum FocusState { Unfocused, Pointer, Keyboard, Programmatic }

    public partial class FrameworkElement
    {
        public ElementTheme RequestedTheme { get; set; }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public partial class TextBlock
    {
        public TextAlignment TextAlignment { get; set; }
    }

    public partial class Control
    {
        public FocusState FocusState { get; private set; }

        /// <summary>Focus is taken as asked; nothing else loses it here.</summary>
        public bool Focus(FocusState value)
        {
            FocusState = value;
            return true;
        }
    }

    public sealed partial class ProgressRing : Control
    {
        public bool IsActive { get; set; }
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public partial class Popup
    {
        public bool IsLightDismissEnabled { get; set; }
    }
}
