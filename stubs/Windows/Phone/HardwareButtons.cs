// Stand-in of the Windows Runtime (not on these machines): the phone's hardware back key. The host (or a
// test) presses it with PressBack.
using System;

namespace Windows.Phone.UI.Input
{
    public sealed partial class BackPressedEventArgs
    {
        public bool Handled { get; set; }
    }

    public static partial class HardwareButtons
    {
        public static event EventHandler<BackPressedEventArgs> BackPressed;

        /// <summary>The host's part: presses the back key; true when the app handled it.</summary>
        public static bool PressBack()
        {
            var args = new BackPressedEventArgs();
            var handler = BackPressed;
            if (handler != null)
            {
                handler(null, args);
            }
            return args.Handled;
        }
    }
}
