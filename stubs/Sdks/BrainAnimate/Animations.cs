// Stand-in of Brain.Animate (not served here): nothing is drawn on this host, so an animation completes
// at once, leaving the element as it ends (shown, full opacity).
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Brain.Animate
{
    public abstract class AnimationDefinition
    {
    }

    public class FadeInUpAnimation : AnimationDefinition
    {
    }

    public class FlipAnimation : AnimationDefinition
    {
    }

    public class AnimatingTextBlock : Control
    {
        public string Text { get; set; }

        public Task AnimateText(AnimationDefinition animation, double interval)
        {
            return this.AnimateAsync(animation);
        }
    }

    public static class AnimationExtensions
    {
        public static Task AnimateAsync(this FrameworkElement element, AnimationDefinition animation)
        {
            element.Visibility = Visibility.Visible;
            element.Opacity = 1;
            return Task.CompletedTask;
        }
    }
}
