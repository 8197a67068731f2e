using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Microsoft.Xaml.Interactivity;
using Calnotec.Common.Extensions;
using Calnotec.Controls.Extensions;

namespace Calnotec.Controls.Behaviors
{
	/// <summary>
	/// Behavior for automatically sliding a FlipView
	/// </summary>
	[TypeConstraint(typeof(FlipView))]
	public class FlipViewAutoSlideBehavior : DependencyObject, IBehavior
	{
		private ScrollViewer scrollViewer;
		private DispatcherTimer timer;
		private FlipView flipView;
		private bool isIntermediate;

		/// <summary>
		/// Gets the associated object UI element.
		/// </summary>
		/// <value>
		/// The associated object UI element.
		/// </value>
		public DependencyObject AssociatedObject { get; private set; }

		/// <summary>
		/// Gets or sets the interval.
		/// </summary>
		/// <value>
		/// The interval.
		/// </value>
		public TimeSpan Interval
		{
			get { return (TimeSpan)GetValue(IntervalProperty); }
			set { SetValue(IntervalProperty, value); }
		}

		/// <summary>
		/// The interval property
		/// </summary>
		public static readonly DependencyProperty IntervalProperty =
			DependencyProperty.Register("Interval", typeof(TimeSpan), typeof(FlipViewAutoSlideBehavior), new PropertyMetadata(TimeSpan.FromSeconds(5)));

		/// <summary>
		/// Called when the behavior is attached to a UIElement.
		/// </summary>
		/// <param name="associatedObject">The object to which the behavior should be attached.</param>
		public void Attach(DependencyObject associatedObject)
		{
			flipView = associatedObject as FlipView;
			if (flipView != null)
			{
				// Keeps the later SelectedIndex change from playing its own animation after the
				// animated scroll.
				flipView.UseTouchAnimationsForAllNavigation = false;
				flipView.SizeChanged += flipView_SizeChanged;
				AssociatedObject = flipView;

				timer = new DispatcherTimer();
				timer.Tick += timer_Tick;
				// Interval is read only here, so changing it after Attach does not affect the
				// running timer.
				timer.Interval = Interval;
				timer.Start();
			}
		}

		/// <summary>
		/// The ScrollViewer comes from the template. This handler runs once because it unsubscribes
		/// itself. Ticks rely on scrollViewer being set here.
		/// </summary>
		private void flipView_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// First throws if the template holds no ScrollViewer.
			scrollViewer = flipView.GetDescendantsOfType<ScrollViewer>().First();
			scrollViewer.ViewChanged += scrollViewer_ViewChanged;
			flipView.SizeChanged -= flipView_SizeChanged;
		}

		private async void timer_Tick(object sender, object e)
		{
			// Skips the tick while a scroll or drag is still settling, or before the flip view has
			// been sized and its ScrollViewer found.
			if (!isIntermediate && flipView.Items != null && scrollViewer != null)
			{
				if (flipView.SelectedIndex < flipView.Items.Count - 1)
				{
					// From SelectedIndex 1 this scrolls to offset 4 (2 + 2) before the selection
					// moves to 2.
					await scrollViewer.ScrollToHorizontalOffsetWithAnimation(2 + (flipView.SelectedIndex + 1), TimeSpan.FromSeconds(0.4));
					flipView.SelectedIndex++;
				}
				else
				{
					// After the last item it wraps back to the first, at offset 2.
					await scrollViewer.ScrollToHorizontalOffsetWithAnimation(2, TimeSpan.FromSeconds(0.4));
					flipView.SelectedIndex = 0;
				}
			}
		}

		private void scrollViewer_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
		{
			isIntermediate = e.IsIntermediate;
		}

		/// <summary>
		/// Detaches this instance from its associated object.
		/// </summary>
		public void Detach()
		{
			flipView = AssociatedObject as FlipView;
			if (flipView != null)
			{
				if (scrollViewer != null)
				{
					scrollViewer.ViewChanged -= scrollViewer_ViewChanged;
				}
				timer.Stop();
			}
		}
	}
}
