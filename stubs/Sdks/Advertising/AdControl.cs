// Stand-in of the Microsoft Advertising SDK (not served here): an ad service is not rebuilt, so the banner
// never shows an ad.
using System;

namespace Microsoft.Advertising.Mobile.UI
{
    public class AdControl : Windows.UI.Xaml.Controls.Control
    {
    }
}

namespace Microsoft.Advertising.Mobile.Common
{
    public class AdErrorEventArgs : EventArgs
    {
    }
}
