using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Xaml.Media.Animation;

namespace Calnotec.Controls.AwaitableUI
{
	/// <summary>
	/// Provides extensions for use with a <see cref="Storyboard" />.
	/// </summary>
	public static class StoryboardExtensions
	{
		/// <summary>
		/// Begins the specified storyboard.
		/// </summary>
		/// <param name="storyboard">The storyboard to begin.</param>
		/// <returns>A task that completes when the storyboard completes.</returns>
		public async static Task BeginAsync(this Storyboard storyboard)
		{
			// The task completes only when Completed is raised, so awaiting a storyboard that
			// repeats forever never returns.
			await EventAsync.FromEvent<object>(h => storyboard.Completed += h, h => storyboard.Completed -= h, () => storyboard.Begin());
		}
	}
}
