// Stand-in of Caliburn.Micro 2's WinRT platform part, which no registry serves: the app's container.
using Windows.UI.Xaml.Controls;

namespace Caliburn.Micro
{
    public class WinRTContainer : SimpleContainer
    {
        /// <summary>Registers the container itself and one shared event aggregator.</summary>
        public void RegisterWinRTServices()
        {
            if (!HasHandler(typeof(SimpleContainer), null))
            {
                RegisterInstance(typeof(SimpleContainer), null, this);
            }
            if (!HasHandler(typeof(WinRTContainer), null))
            {
                RegisterInstance(typeof(WinRTContainer), null, this);
            }
            if (!HasHandler(typeof(IEventAggregator), null))
            {
                RegisterSingleton(typeof(IEventAggregator), null, typeof(EventAggregator));
            }
        }

        /// <summary>Registers the navigation service over the root frame (once: a second call is ignored).</summary>
        public void RegisterNavigationService(Frame rootFrame)
        {
            if (!HasHandler(typeof(INavigationService), null))
            {
                RegisterInstance(typeof(INavigationService), null, new FrameAdapter(rootFrame));
            }
        }
    }
}
