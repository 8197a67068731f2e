// Stand-in of the Windows Runtime (not on these machines): the orientations the app prefers, kept as set.
using System;

namespace Windows.Graphics.Display
{
    [Flags]
    public enum DisplayOrientations { None = 0, Landscape = 1, Portrait = 2, LandscapeFlipped = 4, PortraitFlipped = 8 }

    public partial class DisplayInformation
    {
        public static DisplayOrientations AutoRotationPreferences { get; set; }
    }
}
