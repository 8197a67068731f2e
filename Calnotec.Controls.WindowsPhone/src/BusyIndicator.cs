using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Animation;

namespace Calnotec.Controls
{
	public class BusyIndicator : Windows.UI.Xaml.Controls.ContentControl
	{
		public static readonly DependencyProperty IsRunningProperty = DependencyProperty.Register(
			"IsRunning",
			typeof(bool),
			typeof(BusyIndicator),
			new PropertyMetadata(false, PropertyChangedCallback)
			);

		private Storyboard noneStoryboard;

		private Storyboard runningStoryboard;

		public BusyIndicator()
		{
			DefaultStyleKey = typeof(BusyIndicator);
		}

		public bool IsRunning
		{
			get { return (bool)GetValue(IsRunningProperty); }
			set { SetValue(IsRunningProperty, value); }
		}

		private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var busyIndicator = (BusyIndicator)dependencyObject;
			// The storyboards are null until the template is applied. OnApplyTemplate then applies
			// the current value.
			if (busyIndicator.runningStoryboard != null)
			{
				busyIndicator.UpdateState();
			}
		}

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The template must have a Grid named LayoutRoot whose resources hold
			// RunningStoryboard and NoneStoryboard. Otherwise these casts or lookups throw.
			var layoutRoot = (Grid)GetTemplateChild("LayoutRoot");
			runningStoryboard = (Storyboard)layoutRoot.Resources["RunningStoryboard"];
			noneStoryboard = (Storyboard)layoutRoot.Resources["NoneStoryboard"];

			UpdateState();
		}

		private void UpdateState()
		{
			if (IsRunning)
			{
				runningStoryboard.Begin();
			}
			else
			{
				// The running storyboard is stopped first so its animated values do not stay over
				// the none state.
				runningStoryboard.Stop();
				noneStoryboard.Begin();
			}
		}
	}
}
