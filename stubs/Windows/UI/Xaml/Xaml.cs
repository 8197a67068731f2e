// Stand-in of the Windows Runtime (not on these machines): the WinRT XAML element tree as plain objects
// that hold their state, with dependency properties and their change callbacks; nothing is laid out or
// rendered.
using System;
using System.Collections.Generic;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml
{
    public enum Visibility { Visible, Collapsed }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public enum TextWrapping { NoWrap, Wrap }

    public enum ApplicationTheme { Light, Dark }

    public struct Thickness
    {
        public Thickness(double uniformLength)
            : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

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

    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public partial class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue)
            : this(defaultValue, null)
        {
        }

        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            DefaultValue = defaultValue;
            PropertyChangedCallback = propertyChangedCallback;
        }

        public object DefaultValue { get; private set; }

        public PropertyChangedCallback PropertyChangedCallback { get; private set; }
    }

    public sealed partial class DependencyPropertyChangedEventArgs
    {
        internal DependencyPropertyChangedEventArgs(DependencyProperty property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public DependencyProperty Property { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }

    public sealed partial class DependencyProperty
    {
        public static readonly object UnsetValue = new object();

        private DependencyProperty(string name, Type propertyType, PropertyMetadata metadata)
        {
            Name = name;
            PropertyType = propertyType;
            Metadata = metadata ?? new PropertyMetadata(null);
        }

        internal string Name { get; private set; }

        internal Type PropertyType { get; private set; }

        internal PropertyMetadata Metadata { get; private set; }

        internal object DefaultValue
        {
            get
            {
                var value = Metadata.DefaultValue;
                return value == null && PropertyType.IsValueType ? Activator.CreateInstance(PropertyType) : value;
            }
        }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty(name, propertyType, typeMetadata);
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return new DependencyProperty(name, propertyType, defaultMetadata);
        }
    }

    public partial class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public CoreDispatcher Dispatcher
        {
            get { return CoreDispatcher.Main; }
        }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            var old = GetValue(dp);
            // Any value is stored, whatever its type. WinRT refuses a value that does not fit the
            // property's type.
            values[dp] = value;
            if (!Equals(old, value) && dp.Metadata.PropertyChangedCallback != null)
            {
                dp.Metadata.PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs(dp, old, value));
            }
        }

        public void ClearValue(DependencyProperty dp)
        {
            SetValue(dp, dp.DefaultValue);
            values.Remove(dp);
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public partial class RoutedEventArgs
    {
        public object OriginalSource { get; set; }
    }

    public partial class UIElement : DependencyObject
    {
        public UIElement()
        {
            Opacity = 1;
            IsHitTestVisible = true;
        }

        public event TappedEventHandler Tapped;

        public event ManipulationStartedEventHandler ManipulationStarted;

        public event ManipulationCompletedEventHandler ManipulationCompleted;

        public Visibility Visibility { get; set; }

        public double Opacity { get; set; }

        public bool IsHitTestVisible { get; set; }

        public Transform RenderTransform { get; set; }

        public Projection Projection { get; set; }

        internal virtual IEnumerable<UIElement> VisualChildren()
        {
            return new UIElement[0];
        }

        /// <summary>The host's part: a finger taps the element.</summary>
        public void HostTap()
        {
            Tapped?.Invoke(this, new TappedRoutedEventArgs { OriginalSource = this });
        }

        /// <summary>The host's part: a finger drags on the element; move runs while it drags.</summary>
        public void HostDrag(Action move)
        {
            ManipulationStarted?.Invoke(this, new ManipulationStartedRoutedEventArgs { OriginalSource = this });
            move();
            ManipulationCompleted?.Invoke(this, new ManipulationCompletedRoutedEventArgs { OriginalSource = this });
        }
    }

    public partial class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty DataContextProperty =
            DependencyProperty.Register("DataContext", typeof(object), typeof(FrameworkElement), new PropertyMetadata(null));

        private ResourceDictionary resources;

        public FrameworkElement()
        {
            Width = Height = double.NaN;
        }

        public event RoutedEventHandler Loaded;

        public event RoutedEventHandler Unloaded;

        public double Width { get; set; }

        public double Height { get; set; }

        public double MinWidth { get; set; }

        public double MinHeight { get; set; }

        /// <summary>
        /// MaxWidth and MaxHeight start at 0 here, where WinRT's start at positive infinity.
        /// Nothing here is laid out, so the limits are only kept.
        /// </summary>
        public double MaxWidth { get; set; }

        public double MaxHeight { get; set; }

        /// <summary>Nothing is laid out: an element is as large as it is set, else as the window.</summary>
        public double ActualWidth
        {
            // WinRT gives 0 until a layout pass has sized the element.
            get { return double.IsNaN(Width) ? Window.Current.Bounds.Width : Width; }
        }

        public double ActualHeight
        {
            get { return double.IsNaN(Height) ? Window.Current.Bounds.Height : Height; }
        }

        public Thickness Margin { get; set; }

        /// <summary>
        /// Starts at Left here, the enum's first member, while WinRT's FrameworkElement starts at
        /// Stretch. The same holds for VerticalAlignment, which starts at Top here and at Stretch
        /// in WinRT.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public object DataContext
        {
            // Only a value set on this element itself is read here. In WinRT, an element with no
            // value of its own inherits its DataContext from its parent.
            get { return GetValue(DataContextProperty); }
            set { SetValue(DataContextProperty, value); }
        }

        public DependencyObject Parent { get; internal set; }

        public ResourceDictionary Resources
        {
            get { return resources ?? (resources = new ResourceDictionary()); }
            set { resources = value; }
        }

        public bool IsLoaded { get; private set; }

        internal void RaiseLoaded()
        {
            if (IsLoaded)
            {
                return;
            }
            IsLoaded = true;
            foreach (var child in VisualChildren())
            {
                var element = child as FrameworkElement;
                if (element != null)
                {
                    element.RaiseLoaded();
                }
            }
            var handler = Loaded;
            if (handler != null)
            {
                handler(this, new RoutedEventArgs { OriginalSource = this });
            }
        }

        internal void RaiseUnloaded()
        {
            if (!IsLoaded)
            {
                return;
            }
            // Only this element is unloaded here, and its children keep IsLoaded true. In WinRT
            // its descendants are unloaded as well.
            IsLoaded = false;
            var handler = Unloaded;
            if (handler != null)
            {
                handler(this, new RoutedEventArgs { OriginalSource = this });
            }
        }
    }

    public partial class ResourceDictionary : Dictionary<object, object>
    {
        private Dictionary<object, object> themeDictionaries;

        public IDictionary<object, object> ThemeDictionaries
        {
            get { return themeDictionaries ?? (themeDictionaries = new Dictionary<object, object>()); }
        }
    }

    public delegate void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e);

    public sealed partial class UnhandledExceptionEventArgs
    {
        internal UnhandledExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public string Message
        {
            get { return Exception.Message; }
        }

        public bool Handled { get; set; }
    }

    public partial class Application
    {
        public Application()
        {
            Current = this;
            // The phone theme's resources, which the host provides to every app (light theme).
            Resources = new ResourceDictionary { { "TextStyleLargeFontSize", 18.14 } };
            // The brushes sit directly under their keys in ThemeDictionaries. In WinRT each entry
            // there is a whole ResourceDictionary keyed by theme, such as "Light" or "Dark".
            Resources.ThemeDictionaries["PhoneForegroundBrush"] = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            Resources.ThemeDictionaries["PhoneBackgroundBrush"] = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; }

        public ApplicationTheme RequestedTheme { get; set; }

        public event UnhandledExceptionEventHandler UnhandledException;

        /// <summary>The app has ended; the host stops when it sees this.</summary>
        public bool HasExited { get; private set; }

        public void Exit()
        {
            // WinRT's Exit ends the app. Here it only sets HasExited and writes a line, and the
            // caller carries on.
            HasExited = true;
            Console.WriteLine("[app] exit");
        }

        protected internal virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        protected internal virtual void OnActivated(IActivatedEventArgs args)
        {
        }

        /// <summary>What the phone does with an exception no code caught: tell the app, then end it unless handled.</summary>
        internal bool RaiseUnhandledException(Exception exception)
        {
            var args = new UnhandledExceptionEventArgs(exception);
            var handler = UnhandledException;
            if (handler != null)
            {
                handler(this, args);
            }
            return args.Handled;
        }
    }

    public sealed partial class Window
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

        public UIElement Content { get; set; }

        public CoreDispatcher Dispatcher
        {
            get { return CoreDispatcher.Main; }
        }

        public void Activate()
        {
            var content = Content as FrameworkElement;
            if (content != null)
            {
                content.RaiseLoaded();
            }
        }
    }
}

namespace Windows.UI.Xaml.Input
{
    public delegate void TappedEventHandler(object sender, TappedRoutedEventArgs e);

    public delegate void ManipulationStartedEventHandler(object sender, ManipulationStartedRoutedEventArgs e);

    public delegate void ManipulationCompletedEventHandler(object sender, ManipulationCompletedRoutedEventArgs e);

    public sealed partial class TappedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }
}
