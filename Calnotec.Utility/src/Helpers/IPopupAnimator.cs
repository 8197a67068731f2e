/*
 * Animates a view into or out of a host element and takes an optional completion callback.
 */
using System;
using Windows.UI.Xaml;

namespace Calnotec.Utility.Helpers
{
    public interface IPopupAnimator
    {
        void Enter(FrameworkElement host, FrameworkElement view,Action complete=null);
        void Exit(FrameworkElement host, FrameworkElement view, Action complete=null);
    }
}
