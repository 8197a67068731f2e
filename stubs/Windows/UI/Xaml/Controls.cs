// Stand-in of the Windows Runtime (not on these machines): XAML controls as plain objects; a popup that
// opens writes one line to the console in place of showing itself.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Controls
{
    public class Border : FrameworkElement
    {
        public UIElement Child { get; set; }

        public Brush Background { get; set; }

        public CornerRadius CornerRadius { get; set; }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            return Child == null ? new UIElement[0] : new[] { Child };
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        public TextWrapping TextWrapping { get; set; }

        public Brush Foreground { get; set; }

        public double FontSize { get; set; }
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public class Popup : FrameworkElement
    {
        private bool isOpen;

        public UIElement Child { get; set; }

        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (value && !isOpen)
                {
                    Console.WriteLine("[popup] " + Describe(Child));
                }
                isOpen = value;
            }
        }

        private static string Describe(UIElement element)
        {
            var text = element as TextBlock;
            if (text != null)
            {
                return text.Text;
            }
            var border = element as Border;
            return border != null ? Describe(border.Child) : (element == null ? "" : element.GetType().Name);
        }
    }
}
