/*
 * Extends Slider so that a tap, or the end of a drag, reports the current Value through the
 * ManipulationValueChange event. Outside code moves the thumb by setting NewValue, whose change
 * callback copies it into Value. Manipulating is true from the start of a manipulation until after
 * the completion event has been raised, so owners can tell that a drag is in progress. Buffering
 * is only stored.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Telrotec.Controls
{
    public class ProcessSlider : Slider
    {
        public event EventHandler<double> ManipulationValueChange;
        protected virtual void OnManipulationValueChange(double e)
        {
            // Brings NewValue into line with the reported value first. For example, after a drag
            // from 30 to 50, NewValue becomes 50 and its callback sets Value to 50, which it
            // already holds.
            NewValue = e;
            // Copies the delegate to a local so that a handler removed after the null check cannot
            // leave a null to invoke.
            var handler = ManipulationValueChange;
            if (handler != null) handler(this, e);
        }

        public ProcessSlider()
        {
            DefaultStyleKey = typeof(ProcessSlider);
            Tapped += ProcessSlider_Tapped;
            ManipulationStarted += ProcessSlider_ManipulationStarted;
            ManipulationCompleted += ProcessSlider_ManipulationCompleted;
        }

        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var source = (ProcessSlider)dependencyObject;
            source.Value = source.NewValue;
        }

        public static readonly DependencyProperty NewValueProperty = DependencyProperty.Register("NewValue", typeof(double), typeof(ProcessSlider), new PropertyMetadata(0.0, PropertyChangedCallback));
        public double NewValue
        {
            get { return (double)GetValue(NewValueProperty); }
            set { SetValue(NewValueProperty, value); }
        }

        private void ProcessSlider_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Marks the tap as handled so it does not bubble further up the tree.
            e.Handled = true;
            OnManipulationValueChange(Value);
        }

        private void ProcessSlider_ManipulationStarted(object sender, ManipulationStartedRoutedEventArgs e)
        {
            Manipulating = true;
        }

        private void ProcessSlider_ManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            e.Handled = true;
            OnManipulationValueChange(Value);
            Manipulating = false;
        }

        public static readonly DependencyProperty ManipulatingProperty = DependencyProperty.Register("Manipulating", typeof(bool), typeof(ProcessSlider), new PropertyMetadata(false));
        public bool Manipulating
        {
            get { return (bool)GetValue(ManipulatingProperty); }
            set { SetValue(ManipulatingProperty, value); }
        }

        public static readonly DependencyProperty BufferingProperty = DependencyProperty.Register("Buffering", typeof(bool), typeof(ProcessSlider), new PropertyMetadata(false));
        public bool Buffering
        {
            get { return (bool)GetValue(BufferingProperty); }
            set { SetValue(BufferingProperty, value); }
        }
    }
}
