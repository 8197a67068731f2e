using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Xaml.Media.Imaging;

namespace Calnotec.ImageFilter
{
    public interface IImageFilter
    {
        Image process(Image image);
    }

    /// <summary>
    /// A picture being filtered: the pixels of a bitmap (BGRA), worked on in place, then written to
    /// destImage.
    /// </summary>
    public class Image
    {
        public WriteableBitmap destImage;

        internal readonly int width;

        internal readonly int height;

        internal readonly byte[] pixels;

        public Image(WriteableBitmap source)
        {
            width = source.PixelWidth;
            height = source.PixelHeight;
            pixels = source.PixelBuffer.ToArray();
            destImage = new WriteableBitmap(width, height);
        }

        public void copyPixelsFromBuffer()
        {
            using (var stream = destImage.PixelBuffer.AsStream())
            {
                stream.Write(pixels, 0, pixels.Length);
            }
            destImage.Invalidate();
        }
    }

    /// <summary>
    /// Blurs with a Gaussian of the given sigma (in pixels), in two passes: across, then down.
    /// </summary>
    public class GaussianBlurFilter : IImageFilter
    {
        public int Sigma { get; set; }

        public Image process(Image image)
        {
            var kernel = Kernel(Math.Max(Sigma, 1));
            Blur(image, kernel, 4, image.width * 4, image.width, image.height);
            Blur(image, kernel, image.width * 4, 4, image.height, image.width);
            return image;
        }

        private static double[] Kernel(int sigma)
        {
            var radius = sigma * 3;
            var kernel = new double[radius * 2 + 1];
            double sum = 0;
            for (int i = -radius; i <= radius; i++)
            {
                kernel[i + radius] = Math.Exp(-(i * i) / (2.0 * sigma * sigma));
                sum += kernel[i + radius];
            }
            for (int i = 0; i < kernel.Length; i++)
            {
                kernel[i] /= sum;
            }
            return kernel;
        }

        /// <summary>
        /// One pass along lines of the given length; step moves along a line, lineStep to the next
        /// line. Pixels past the edge repeat the edge pixel.
        /// </summary>
        private static void Blur(Image image, double[] kernel, int step, int lineStep, int length, int lines)
        {
            var radius = kernel.Length / 2;
            var line = new byte[length * 4];
            for (int l = 0; l < lines; l++)
            {
                for (int i = 0; i < length; i++)
                {
                    Array.Copy(image.pixels, l * lineStep + i * step, line, i * 4, 4);
                }
                for (int i = 0; i < length; i++)
                {
                    for (int channel = 0; channel < 4; channel++)
                    {
                        double value = 0;
                        for (int k = -radius; k <= radius; k++)
                        {
                            var at = Math.Min(Math.Max(i + k, 0), length - 1);
                            value += kernel[k + radius] * line[at * 4 + channel];
                        }
                        image.pixels[l * lineStep + i * step + channel] = (byte)Math.Round(value);
                    }
                }
            }
        }
    }
}
