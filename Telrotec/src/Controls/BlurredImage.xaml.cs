/*
 * Shows an image from the ImageSource string after running a Gaussian blur over it, placing the
 * result in the Image element. A change to ImageSource or BlurredStrengh calls ChangeImage.
 * ChangeImage first shows DefaultImage, then loads the source: http and https addresses go through
 * GetStream, which caches downloads in local files named by a hash of the address, and any other
 * source is read as an application URI. The decoded bitmap passes through CreateBlurredImage, and
 * a failed load shows FaildImage instead. Image.Tag holds the newest source so that slower, older
 * loads can be dropped.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Calnotec.ImageFilter;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Calnotec.Common.Storage;
using Calnotec.Common.Utils;

namespace Telrotec.Controls
{
    public sealed partial class BlurredImage : UserControl
    {
        /// <summary>
        /// A change runs ImageSourceChangedCallback, which records the new value in Image.Tag
        /// before reloading.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof (string), typeof (BlurredImage),
                                        new PropertyMetadata(null, ImageSourceChangedCallback));
        public static readonly DependencyProperty DefaultImageProperty =
            DependencyProperty.Register("DefaultImage", typeof(Uri), typeof(BlurredImage),
                                        new PropertyMetadata(null));
        public static readonly DependencyProperty CacheFolderProperty =
            DependencyProperty.Register("CacheFolder", typeof (string), typeof (BlurredImage),
                                        new PropertyMetadata(null));
        public static readonly DependencyProperty StretchProperty =
            DependencyProperty.Register("Stretch", typeof (Stretch), typeof (BlurredImage),
                                        new PropertyMetadata(Stretch.UniformToFill));
        /// <summary>
        /// Starts at 0; any change reloads the image through PropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty BlurredStrenghProperty =
            DependencyProperty.Register("BlurredStrengh", typeof (int), typeof (BlurredImage),
                                        new PropertyMetadata(0, PropertyChangedCallback));
        public static readonly DependencyProperty OverlayDirectionProperty =
            DependencyProperty.Register("OverlayDirection", typeof (Orientation), typeof (BlurredImage),
                                        new PropertyMetadata(Orientation.Vertical));
        public static readonly DependencyProperty FaildImageProperty =
            DependencyProperty.Register("FaildImage", typeof (Uri), typeof (BlurredImage),
                                        new PropertyMetadata(null));
        /// <summary>
        /// Subfolder of the local cache folder, used only when CacheFolder is empty.
        /// </summary>
        private const string CACHE_IMAGE_FOLDER = "cache_image";
        public Uri FaildImage
        {
            get { return (Uri)GetValue(FaildImageProperty); }
            set { SetValue(FaildImageProperty, value); }
        }
        public Uri DefaultImage
        {
            get { return (Uri)GetValue(DefaultImageProperty); }
            set { SetValue(DefaultImageProperty, value); }
        }

        public string ImageSource
        {
            get { return (string) GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public string CacheFolder
        {
            get { return (string) GetValue(CacheFolderProperty); }
            set { SetValue(CacheFolderProperty, value); }
        }

        public Stretch Stretch
        {
            get { return (Stretch) GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        public int BlurredStrengh
        {
            get { return (int) GetValue(BlurredStrenghProperty); }
            set { SetValue(BlurredStrenghProperty, value); }
        }

        public Orientation OverlayDirection
        {
            get { return (Orientation) GetValue(OverlayDirectionProperty); }
            set { SetValue(OverlayDirectionProperty, value); }
        }
        public BlurredImage()
        {
            InitializeComponent();
        }
       
        private static void ImageSourceChangedCallback(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs
                                                           dependencyPropertyChangedEventArgs)
        {
            var blurredImage = (BlurredImage) dependencyObject;
            // Tag must be set before ChangeImage runs, because the in-flight checks in ChangeImage
            // compare against it.
            blurredImage.Image.Tag = blurredImage.ImageSource;
            blurredImage.ChangeImage();
        }

        /// <summary>
        /// Being async void, callers cannot await it, so several calls may overlap and each one
        /// writes Image.Source when it finishes.
        /// </summary>
        private async void ChangeImage()
        {
            // The placeholder appears on every call, including when ImageSource is empty and
            // nothing else follows.
            if (DefaultImage != null)
            {
                Image.Source = new BitmapImage(DefaultImage);
            }
            if (string.IsNullOrEmpty(ImageSource))
                return;
            if (ImageSource.ToLower().StartsWith("http://") || ImageSource.ToLower().StartsWith("https://"))
            {
                // In the designer the address is shown as is, with no caching, download or blur.
                if (Windows.ApplicationModel.DesignMode.DesignModeEnabled)
                {
                    Image.Source = new BitmapImage(new Uri(this.ImageSource));
                    return;
                }
                var source = ImageSource;
                var stream = await GetStream(source);
                // Several loads can be in flight at once because each ImageSource change starts
                // another one. Image.Tag holds the most recent source, so a download that finishes,
                // or fails, after the source has changed again is dropped instead of replacing the
                // newer picture; so is a picture whose source changed during its decode or pause.
                if (Image.Tag as string != source)
                    return;
                // GetStream returns null when the download throws.
                if (stream == null)
                {
                    Image.Source = new BitmapImage(FaildImage);
                    return;
                }
                // The 1x1 bitmap only gives FromStream something to start from; the bitmap it
                // returns is the one that is blurred.
                var imageBmp = new WriteableBitmap(1, 1);
                var writeableBmp = await imageBmp.FromStream(stream);
                stream.Dispose();
                // After this half-second pause the source is checked again, so a change made
                // during the wait discards this result.
                await Task.Delay(500);
                if (Image.Tag as string != source)
                    return;
                Image.Source = CreateBlurredImage(writeableBmp);
            }
            else
            {
                try
                {
                    var storageFile = await StorageFile.GetFileFromApplicationUriAsync(new Uri(ImageSource));
                    var bytes = await storageFile.ReadAsync();
                    var orgImage = new WriteableBitmap(1, 1);
                    orgImage.FromByteArray(bytes);
                    Image.Source = CreateBlurredImage(orgImage);
                }
                catch (Exception ex)
                {
                    Image.Source = new BitmapImage(FaildImage);
                }
            }
        }

        /// <summary>
        /// Runs ChangeImage for a BlurredStrengh change in the same way as for a new source.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var blurredImage = (BlurredImage) dependencyObject;
            blurredImage.ChangeImage();
        }

        /// <summary>
        /// The blur uses a fixed sigma of 30. The result is the destImage of the wrapper built
        /// around the input, filled by copyPixelsFromBuffer once the filter has processed it.
        /// </summary>
        private WriteableBitmap CreateBlurredImage(WriteableBitmap writeableBmp)
        {
            IImageFilter filter = new GaussianBlurFilter
            {
                Sigma = 30
            };
            var image = new Calnotec.ImageFilter.Image(writeableBmp);
            var outputImage = filter.process(image);
            outputImage.copyPixelsFromBuffer();
            return image.destImage;
        }

        /// <summary>
        /// Returns the image bytes as a stream, taken from the cached file or from a new download,
        /// or null if the download fails.
        /// </summary>
        private async Task<IRandomAccessStream> GetStream(string url)
        {
            // Escaping and then hashing turns any address into a plain file name, so the same URL
            // always maps to the same cache entry.
            var fileName = Uri.EscapeDataString(url);
            fileName = MD5Helper.ComputeHash(fileName);
            IStorageFile storageFile;
            ulong length;
            if (string.IsNullOrEmpty(CacheFolder))
            {
                var cacheFolder =
                    await
                    StorageHelper.LocalCacheFolder.CreateFolderAsync(CACHE_IMAGE_FOLDER,
                                                                     CreationCollisionOption.OpenIfExists);
                storageFile = await cacheFolder.CreateFileAsync(fileName, CreationCollisionOption.OpenIfExists);
                length = await storageFile.GetFileSize();
            }
            else
            {
                // The folder and the hash are joined with no separator, so a value such as
                // "covers/" gives "covers/<hash>".
                var cacheFile = CacheFolder + fileName;
                storageFile = await StorageHelper.CreateCacheFile(cacheFile);
                length = await storageFile.GetFileSize();
            }
            // Opening with OpenIfExists leaves an empty file for an unseen URL, so a length of 0
            // means nothing is cached yet and the image must be downloaded.
            if (length.Equals(0))
            {
                try
                {
                    using var httpClient = new HttpClient();
                    var bytes = await httpClient.GetByteArrayAsync(url);
                    // Writing to the cache file first lets later requests for this URL skip the
                    // network.
                    await storageFile.WriteAsync(bytes);

                    // The same bytes are returned from memory, so the cache file does not need to
                    // be reopened.
                    var stream=new InMemoryRandomAccessStream();
                    var dw = new DataWriter(stream.GetOutputStreamAt(0));

                    dw.WriteBytes(bytes);

                    await dw.StoreAsync();
                    return stream;
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
            else
            {
                // A non-empty cache file is returned as a read stream, and no request goes to the
                // network.
                return await storageFile.OpenReadAsync();
            }
        }
    }
}
