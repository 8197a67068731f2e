// Stand-in of the Windows Runtime (not on these machines): XAML controls as plain objects. A page that a
// frame navigates to, and a popup that opens, each write one line to the console in place of showing.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public partial class Border : FrameworkElement
    {
        public UIElement Child { get; set; }

        public Brush Background { get; set; }

        public CornerRadius CornerRadius { get; set; }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            return Child == null ? new UIElement[0] : new[] { Child };
        }
    }

    public partial class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        public TextWrapping TextWrapping { get; set; }

        public Brush Foreground { get; set; }

        public double FontSize { get; set; }
    }

    public partial class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new List<UIElement>();
        }

        public IList<UIElement> Children { get; private set; }

        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            return Children;
        }
    }

    public partial class Grid : Panel
    {
    }

    public partial class StackPanel : Panel
    {
    }

    public partial class Control : FrameworkElement
    {
        public Brush Foreground { get; set; }

        public Brush Background { get; set; }

        public double FontSize { get; set; }

        public bool IsEnabled { get; set; } = true;

        protected virtual void OnApplyTemplate()
        {
        }

        /// <summary>No template is applied here, so no template part is found.</summary>
        protected DependencyObject GetTemplateChild(string childName)
        {
            return null;
        }
    }

    public partial class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            var element = Content as UIElement;
            return element == null ? new UIElement[0] : new[] { element };
        }
    }

    public partial class UserControl : Control
    {
        public UIElement Content { get; set; }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            return Content == null ? new UIElement[0] : new[] { Content };
        }
    }

    public partial class AppBar : ContentControl
    {
    }

    public partial class Page : UserControl
    {
        public Frame Frame { get; internal set; }

        public NavigationCacheMode NavigationCacheMode { get; set; }

        public AppBar BottomAppBar { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    /// <summary>
    /// Navigation between pages. A page whose cache mode is not Disabled is kept and shown again when
    /// its type is navigated to; the back stack holds the pages left by a forward navigation.
    /// </summary>
    public partial class Frame : ContentControl
    {
        private readonly Dictionary<Type, Page> cache = new Dictionary<Type, Page>();

        private Type currentType;

        private object currentParameter;

        public Frame()
        {
            BackStack = new List<PageStackEntry>();
        }

        public event NavigatedEventHandler Navigated;

        public IList<PageStackEntry> BackStack { get; private set; }

        public int BackStackDepth
        {
            get { return BackStack.Count; }
        }

        public bool CanGoBack
        {
            get { return BackStack.Count > 0; }
        }

        public Type CurrentSourcePageType
        {
            get { return currentType; }
        }

        public bool Navigate(Type sourcePageType)
        {
            return Navigate(sourcePageType, null);
        }

        /// <summary>
        /// Nothing here calls OnNavigatingFrom or raises Navigating, so a navigation cannot be
        /// cancelled and always goes ahead; in the Windows Runtime a page can cancel it there.
        /// </summary>
        public bool Navigate(Type sourcePageType, object parameter)
        {
            if (currentType != null)
            {
                BackStack.Add(new PageStackEntry(currentType, currentParameter));
            }
            Show(sourcePageType, parameter, NavigationMode.New);
            return true;
        }

        public void GoBack()
        {
            var entry = BackStack.Last();
            BackStack.RemoveAt(BackStack.Count - 1);
            Show(entry.SourcePageType, entry.Parameter, NavigationMode.Back);
        }

        private void Show(Type sourcePageType, object parameter, NavigationMode mode)
        {
            var old = Content as Page;
            if (old != null)
            {
                old.OnNavigatedFrom(new NavigationEventArgs(Content, parameter, mode, sourcePageType));
                if (old.NavigationCacheMode == NavigationCacheMode.Disabled)
                {
                    cache.Remove(old.GetType());
                }
                old.RaiseUnloaded();
            }
            Page page;
            if (!cache.TryGetValue(sourcePageType, out page))
            {
                page = (Page)Activator.CreateInstance(sourcePageType);
                if (page.NavigationCacheMode != NavigationCacheMode.Disabled)
                {
                    // Every page that is not Disabled is kept here without limit; the Windows
                    // Runtime keeps Enabled pages only up to the frame's CacheSize, and keeps
                    // Required pages always.
                    cache[sourcePageType] = page;
                }
            }
            page.Frame = this;
            page.Parent = this;
            Content = page;
            currentType = sourcePageType;
            currentParameter = parameter;
            Console.WriteLine("[frame] {0} {1}", mode == NavigationMode.Back ? "back to" : "navigated to", sourcePageType.Name);
            var args = new NavigationEventArgs(page, parameter, mode, sourcePageType);
            page.OnNavigatedTo(args);
            var handler = Navigated;
            if (handler != null)
            {
                handler(this, args);
            }
            if (IsLoaded)
            {
                Dispatcher.Post(page.RaiseLoaded);
            }
        }
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public sealed partial class NavigationEventArgs
    {
        internal NavigationEventArgs(object content, object parameter, NavigationMode navigationMode, Type sourcePageType)
        {
            Content = content;
            Parameter = parameter;
            NavigationMode = navigationMode;
            SourcePageType = sourcePageType;
        }

        public object Content { get; private set; }

        public object Parameter { get; private set; }

        public NavigationMode NavigationMode { get; private set; }

        public Type SourcePageType { get; private set; }
    }

    public sealed partial class PageStackEntry
    {
        public PageStackEntry(Type sourcePageType, object parameter)
        {
            SourcePageType = sourcePageType;
            Parameter = parameter;
        }

        public Type SourcePageType { get; private set; }

        public object Parameter { get; private set; }
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public partial class Popup : FrameworkElement
    {
        private static readonly List<Popup> open = new List<Popup>();

        private bool isOpen;

        public event EventHandler<object> Opened;

        public event EventHandler<object> Closed;

        public UIElement Child { get; set; }

        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (value == isOpen)
                {
                    return;
                }
                isOpen = value;
                lock (open)
                {
                    if (value)
                    {
                        open.Add(this);
                    }
                    else
                    {
                        open.Remove(this);
                    }
                }
                if (value)
                {
                    Console.WriteLine("[popup] " + Describe(Child));
                }
                var handler = value ? Opened : Closed;
                if (handler != null)
                {
                    handler(this, null);
                }
            }
        }

        internal static IReadOnlyList<Popup> Open()
        {
            lock (open)
            {
                return open.ToList();
            }
        }

        private static string Describe(UIElement element)
        {
            var text = element as TextBlock;
            if (text != null)
            {
                return text.Text;
            }
            var children = element == null ? new UIElement[0] : element.VisualChildren().ToArray();
            return children.Length > 0 ? string.Join(" ", children.Select(Describe)) : (element == null ? "" : element.GetType().Name);
        }
    }
}
