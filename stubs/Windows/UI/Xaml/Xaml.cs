// Stand-in of the Windows Runtime (not on these machines): the WinRT XAML element tree as plain objects
// that hold their state; nothing is laid out or rendered.
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml
{
    public enum Visibility { Visible, Collapsed }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public enum TextWrapping { NoWrap, Wrap }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    public struct CornerRadius
    {
        public CornerRadius(double uniformRadius)
        {
            TopLeft = TopRight = BottomRight = BottomLeft = uniformRadius;
        }

        public double TopLeft { get; set; }

        public double TopRight { get; set; }

        public double BottomRight { get; set; }

        public double BottomLeft { get; set; }
    }

    public class DependencyObject
    {
        public CoreDispatcher Dispatcher
        {
            get { return CoreDispatcher.Main; }
        }
    }

    public class UIElement : DependencyObject
    {
        public UIElement()
        {
            Opacity = 1;
        }

        public Visibility Visibility { get; set; }

        public double Opacity { get; set; }

        public Transform RenderTransform { get; set; }

        public Projection Projection { get; set; }

        internal virtual IEnumerable<UIElement> VisualChildren()
        {
            return new UIElement[0];
        }
    }

    public class FrameworkElement : UIElement
    {
        public FrameworkElement()
        {
            Width = Height = double.NaN;
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public double MinWidth { get; set; }

        public double MinHeight { get; set; }

        public Thickness Margin { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
        private Dictionary<object, object> themeDictionaries;

        public IDictionary<object, object> ThemeDictionaries
        {
            get { return themeDictionaries ?? (themeDictionaries = new Dictionary<object, object>()); }
        }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            // The phone theme's resources, which the host provides to every app (light theme).
            Resources = new ResourceDictionary { { "TextStyleLargeFontSize", 18.14 } };
            Resources.ThemeDictionaries["PhoneForegroundBrush"] = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            Resources.ThemeDictionaries["PhoneBackgroundBrush"] = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; }
    }

    public sealed class Window
    {
        private static readonly Window current = new Window();

        private Window()
        {
            // The screen of a 480x800 phone, in view pixels.
            Bounds = new Rect(0, 0, 480, 800);
        }

        public static Window Current
        {
            get { return current; }
        }

        public Rect Bounds { get; private set; }

        public CoreDispatcher Dispatcher
        {
            get { return CoreDispatcher.Main; }
        }
    }
}
