using System;
using System.Threading.Tasks;
using Windows.UI.Xaml.Media.Imaging;

namespace Calnotec.Controls.AwaitableUI
{
	/// <summary>
	/// Provides extensions for the writeable bitmap.
	/// </summary>
	public static class WriteableBitmapExtensions
	{
		/// <summary>
		/// Waits until the bitmap is loaded.
		/// </summary>
		/// <param name="wb">The WB instance.</param>
		/// <param name="timeoutInMs">The timeout in ms. 0 is no timeout.</param>
		/// <returns>The async task</returns>
		public static async Task WaitForLoadedAsync(this WriteableBitmap wb, int timeoutInMs = 0)
		{
			var time = 0;
			// Polls every 10 ms while both dimensions are at most 1. With a timeout of 25, the
			// loop gives up after the third delay, at 30 ms.
			while (wb.PixelWidth <= 1 && wb.PixelHeight <= 1)
			{
				await Task.Delay(10);
				time += 10;
				if (timeoutInMs > 0 && time > timeoutInMs)
					break;
			}
		}
	}
}
