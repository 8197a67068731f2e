using System;
using System.Threading.Tasks;

namespace Calnotec.Controls.AwaitableUI
{
	/// <summary>
	/// Turns the next raising of an event into a task.
	/// </summary>
	public static class EventAsync
	{
		/// <summary>
		/// Subscribes to the event, runs <paramref name="start" />, and completes with the arguments of
		/// the first raising, after which the handler is removed again.
		/// </summary>
		/// <param name="addEventHandler">Subscribes the handler.</param>
		/// <param name="removeEventHandler">Unsubscribes the handler.</param>
		/// <param name="start">What makes the event happen; may be null.</param>
		public static Task<T> FromEvent<T>(Action<EventHandler<T>> addEventHandler, Action<EventHandler<T>> removeEventHandler, Action start)
		{
			var tcs = new TaskCompletionSource<T>();
			EventHandler<T> handler = null;
			handler = (sender, args) =>
			{
				removeEventHandler(handler);
				tcs.TrySetResult(args);
			};
			addEventHandler(handler);
			try
			{
				if (start != null)
				{
					start();
				}
			}
			catch (Exception ex)
			{
				removeEventHandler(handler);
				tcs.TrySetException(ex);
			}
			return tcs.Task;
		}
	}
}
