// Stand-in of the Windows Runtime (not on these machines): image sources, the Image element and image
// brushes. Nothing is drawn: a bitmap fetches its bytes (an http(s) URI with HttpClient, an
// ms-appx/ms-appdata URI from its file) or reads them from a stream, takes its pixel size from the
// image header (PNG, JPEG, GIF, BMP) and raises ImageOpened on the UI thread, or ImageFailed when the
// bytes could not be had. Only a writeable bitmap decodes its pixels, and only a PNG's.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Windows.UI.Xaml
{
    public delegate void ExceptionRoutedEventHandler(object sender, ExceptionRoutedEventArgs e);

    public partial class ExceptionRoutedEventArgs : RoutedEventArgs
    {
        internal ExceptionRoutedEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; private set; }
    }
}

namespace Windows.UI.Xaml.Media
{
    public enum Stretch { None, Fill, Uniform, UniformToFill }

    public enum AlignmentX { Left, Center, Right }

    public enum AlignmentY { Top, Center, Bottom }

    public partial class ImageSource : DependencyObject
    {
    }

    public partial class Brush
    {
        public Transform Transform { get; set; }

        public double Opacity { get; set; } = 1;
    }

    public partial class TileBrush : Brush
    {
        public Stretch Stretch { get; set; } = Stretch.Fill;

        public AlignmentX AlignmentX { get; set; } = AlignmentX.Center;

        public AlignmentY AlignmentY { get; set; } = AlignmentY.Center;
    }

    public sealed partial class ImageBrush : TileBrush
    {
        public ImageSource ImageSource { get; set; }
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    public partial class BitmapSource : ImageSource
    {
        private static readonly HttpClient client = new HttpClient();

        private int version;

        public int PixelWidth { get; private set; }

        public int PixelHeight { get; private set; }

        /// <summary>Raised on the UI thread once the bytes were had (true) or not (false, with the reason).</summary>
        internal event Action<bool, string> Settled;

        public void SetSource(IRandomAccessStream streamSource)
        {
            var data = new MemoryStream();
            streamSource.AsStream().CopyTo(data);
            Load(Task.FromResult(data.ToArray()));
        }

        public IAsyncAction SetSourceAsync(IRandomAccessStream streamSource)
        {
            SetSource(streamSource);
            return AsyncInfoFactory.Done();
        }

        internal void Load(Uri uri)
        {
            Load(Task.Run(() =>
            {
                if (uri.Scheme == "http" || uri.Scheme == "https")
                {
                    return client.GetByteArrayAsync(uri);
                }
                return File.ReadAllBytesAsync(uri.IsFile ? uri.LocalPath : ApplicationData.PathOf(uri));
            }));
        }

        private void Load(Task<byte[]> fetch)
        {
            var attempt = Interlocked.Increment(ref version);
            fetch.ContinueWith(t =>
            {
                var ok = t.Status == TaskStatus.RanToCompletion && t.Result.Length > 0;
                var error = ok ? null : t.Exception != null ? t.Exception.GetBaseException().Message : "no image data";
                CoreDispatcher.Main.Post(() =>
                {
                    if (attempt != version)
                    {
                        return;
                    }
                    if (ok)
                    {
                        int width, height;
                        global::Windows.Graphics.Imaging.ImageHeader.ReadSize(t.Result, out width, out height);
                        PixelWidth = width;
                        PixelHeight = height;
                        OnDecoded(t.Result);
                    }
                    OnSettled(ok, error);
                    var settled = Settled;
                    if (settled != null)
                    {
                        settled(ok, error);
                    }
                });
            }, TaskScheduler.Default);
        }

        internal virtual void OnDecoded(byte[] data)
        {
        }

        internal virtual void OnSettled(bool ok, string error)
        {
        }

        internal void SetPixelSize(int width, int height)
        {
            PixelWidth = width;
            PixelHeight = height;
        }
    }

    public sealed partial class BitmapImage : BitmapSource
    {
        private Uri uriSource;

        public BitmapImage()
        {
        }

        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public event RoutedEventHandler ImageOpened;

        public event ExceptionRoutedEventHandler ImageFailed;

        public Uri UriSource
        {
            get { return uriSource; }
            set
            {
                uriSource = value;
                if (value != null)
                {
                    Load(value);
                }
            }
        }

        internal override void OnSettled(bool ok, string error)
        {
            Raise(this, ok, error, ImageOpened, ImageFailed);
        }

        /// <summary>ImageOpened when the bytes were found, else ImageFailed with why.</summary>
        internal static void Raise(object sender, bool ok, string error, RoutedEventHandler opened, ExceptionRoutedEventHandler failed)
        {
            if (ok && opened != null)
            {
                opened(sender, new RoutedEventArgs { OriginalSource = sender });
            }
            else if (!ok && failed != null)
            {
                failed(sender, new ExceptionRoutedEventArgs(error) { OriginalSource = sender });
            }
        }
    }

    /// <summary>A bitmap whose pixels (BGRA, 4 bytes each) are a buffer the app reads and writes.</summary>
    public partial class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            Resize(pixelWidth, pixelHeight);
        }

        public IBuffer PixelBuffer { get; private set; }

        /// <summary>
        /// Does nothing in this stub, because nothing is drawn. In WinRT, Invalidate asks for the
        /// whole bitmap to be redrawn so that writes to PixelBuffer show on screen.
        /// </summary>
        public void Invalidate()
        {
        }

        /// <summary>The bitmap takes the image's size; a PNG's pixels are decoded into it, any other image's are cleared.</summary>
        internal override void OnDecoded(byte[] data)
        {
            // Only a PNG gets its pixels decoded here. A JPEG, GIF or BMP takes the size read from
            // its header but keeps a fresh, undecoded buffer. WinRT's WriteableBitmap decodes the
            // pixels of any format it can open.
            Resize(PixelWidth, PixelHeight);
            if (PixelWidth == 0 || data[0] != 0x89)
            {
                return;
            }
            var png = BigGustave.Png.Open(data);
            var pixels = ((Windows.Storage.Streams.Buffer)PixelBuffer).Data;
            for (int y = 0, i = 0; y < PixelHeight; y++)
            {
                for (var x = 0; x < PixelWidth; x++, i += 4)
                {
                    // Premultiplied BGRA, as the phone's bitmaps keep their pixels.
                    var p = png.GetPixel(x, y);
                    pixels[i] = (byte)(p.B * p.A / 255);
                    pixels[i + 1] = (byte)(p.G * p.A / 255);
                    pixels[i + 2] = (byte)(p.R * p.A / 255);
                    pixels[i + 3] = p.A;
                }
            }
        }

        private void Resize(int width, int height)
        {
            SetPixelSize(width, height);
            var size = (uint)(width * height * 4);
            PixelBuffer = new Windows.Storage.Streams.Buffer(size) { Length = size };
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    /// <summary>Shows an image source; its ImageOpened and ImageFailed follow those of a bitmap image set as source.</summary>
    public sealed partial class Image : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(Image), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty StretchProperty =
            DependencyProperty.Register("Stretch", typeof(Stretch), typeof(Image), new PropertyMetadata(Stretch.Uniform));

        public event RoutedEventHandler ImageOpened;

        public event ExceptionRoutedEventHandler ImageFailed;

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var image = (Image)d;
            var old = e.OldValue as BitmapSource;
            if (old != null)
            {
                old.Settled -= image.OnSourceSettled;
            }
            var source = e.NewValue as BitmapSource;
            if (source != null)
            {
                source.Settled += image.OnSourceSettled;
            }
        }

        private void OnSourceSettled(bool ok, string error)
        {
            BitmapImage.Raise(this, ok, error, ImageOpened, ImageFailed);
        }
    }
}
