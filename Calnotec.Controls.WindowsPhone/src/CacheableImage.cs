using Calnotec.Common.Storage;
using Calnotec.Common.Utils;
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Calnotec.Controls
{
    public sealed partial class CacheableImage : UserControl
    {
        /// <summary>
        /// This is the total number of attempts ChangeImage makes, not the number of extra retries.
        /// With 2, a first exception drops the count to 1 and a second drops it to 0, which ends
        /// the loop.
        /// </summary>
        private const int RETRY_TIMES = 2;
        /// <summary>
        /// Subfolder name used when CacheFolder is null or empty.
        /// </summary>
        private const string CACHE_IMAGE_FOLDER = "cache_image";

        public CacheableImage()
        {
            this.InitializeComponent();
        }

        #region DependencyProperty

        /// <summary>
        /// Only this property has a change callback, so changing the other properties does not
        /// reload the picture until ImageSource changes.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
            "ImageSource", typeof(string), typeof(CacheableImage), new PropertyMetadata(null, new PropertyChangedCallback(ImageSourceChangedCallback)));

        public static readonly DependencyProperty DefaultImageProperty = DependencyProperty.Register(
            "DefaultImage", typeof(Uri), typeof(CacheableImage), new PropertyMetadata(null));

        public static readonly DependencyProperty CacheFolderProperty = DependencyProperty.Register(
            "CacheFolder", typeof(string), typeof(CacheableImage), new PropertyMetadata(null));

        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register(
            "Stretch", typeof(Stretch), typeof(CacheableImage), new PropertyMetadata(Stretch.UniformToFill));

        public static readonly DependencyProperty FaildImageProperty = DependencyProperty.Register(
            "FaildImage", typeof(Uri), typeof(CacheableImage), new PropertyMetadata(null));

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
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public string CacheFolder
        {
            get { return (string)GetValue(CacheFolderProperty); }
            set { SetValue(CacheFolderProperty, value); }
        }

        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        #endregion

        private static void ImageSourceChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var target = dependencyObject as CacheableImage;
            // The image's Tag records the most recent requested source; a load that finishes after
            // ImageSource has changed again, with its picture or its failure, is discarded by the
            // Tag check, so a slow earlier request cannot overwrite a newer image.
            target.Image.Tag = target.ImageSource;
            target.ChangeImage(RETRY_TIMES);
        }

        /// <summary>
        /// Runs as async void from the property callback, so each exception is caught below and
        /// costs one attempt. A pass that throws nothing ends with break, including a pass where
        /// ImageSource is empty and only DefaultImage is shown.
        /// </summary>
        private async void ChangeImage(int time)
        {
            while (time > 0)
            {
                try
                {
                    if (DefaultImage != null)
                    {
                        Image.Source = new BitmapImage(DefaultImage);
                    }
                    if (!string.IsNullOrEmpty(ImageSource))
                    {
                        if (ImageSource.ToLower().StartsWith("http://"))
                        {
                            // In the designer the URL is loaded directly, with no cache files or
                            // HTTP calls.
                            if (DesignMode.DesignModeEnabled)
                            {
                                Image.Source = new BitmapImage(new Uri(ImageSource, UriKind.Absolute));
                              
                            }
                            else
                            {
                                // 若是加载 http://  图片则优先从缓存中读取
                                var source = ImageSource;
                                var stream = await GetStream(source);

                                // Either result is applied only if Tag still equals the URL this
                                // call started with.
                                if(stream == null && ((string)Image.Tag) == source)
                                {
                                    if (FaildImage!=null)
                                    {
                                        Image.Source = new BitmapImage(FaildImage);
                                     
                                    }
                                }
                                else if (stream != null && ((string)Image.Tag) == source)
                                {
                                    var bitmapImage = new BitmapImage();
                                    bitmapImage.SetSource(stream);
                                    Image.Source = bitmapImage;
                                }
                                // The stream is disposed after SetSource, and also when its result
                                // was discarded as stale.
                                stream?.Dispose();

                            }
                        }
                        else
                        {
                            // 加载其他图片
                            Image.Source = new BitmapImage(new Uri(ImageSource));
                        }
                    }
                    break;
                }
                catch (Exception e)
                {
                    // 出错 若重试次数未用完 继续重试。
                    time--;
                }
            }
        }

        #region GetCache

        /// <summary>
        /// Returns a readable stream for url, or null when the download or the file opening throws.
        /// Failures while getting the folder or file propagate, and ChangeImage counts them as a
        /// failed attempt.
        /// </summary>
        private async Task<IRandomAccessStream> GetStream(string url)
        {
            IStorageFile file;

            // The URL is escaped and then hashed, so the same URL always maps to the same cache
            // file name.
            string fileName = Uri.EscapeDataString(url);
            fileName = MD5Helper.ComputeHash(fileName);

            // 构造缓存文件名称
            ulong filesize;
            if (string.IsNullOrEmpty(CacheFolder))
            {
                // 在默认路径下 创建文件  或获得文件
                var storageFolder = await StorageHelper.CreateCacheFolderAsync(CACHE_IMAGE_FOLDER);
                // OpenIfExists returns the earlier file when one exists, or else creates an empty
                // one, which the size check below treats as not yet cached.
                file = await storageFolder.CreateFileAsync(fileName, CreationCollisionOption.OpenIfExists);
                filesize = await StorageHelper.GetFileSize(file);
            }
            else
            {
                // 根据指定缓存路径
                var cacheFileName = CacheFolder + fileName;
                // CacheFolder is prefixed directly to the hash, with no separator inserted between
                // them.
                file = await StorageHelper.CreateCacheFile(cacheFileName);
                filesize = await StorageHelper.GetFileSize(file);
            }

            // A zero size means the file is new or empty, so the picture is downloaded. A file
            // left empty by a failed download is simply fetched again on the next load.
            if (filesize.Equals(0ul))
            {
                try
                {
                    using var client = new System.Net.Http.HttpClient();
                    var byteArray = await client.GetByteArrayAsync(url);
                    // The bytes are written to the cache file first, then copied into a memory
                    // stream, so the caller gets the picture without reopening the file.
                    await StorageHelper.WriteAsync(file, byteArray);
                    var ms = new Windows.Storage.Streams.InMemoryRandomAccessStream();
                    var dataWriter = new DataWriter(ms.GetOutputStreamAt(0));
                    dataWriter.WriteBytes(byteArray);
                    await dataWriter.StoreAsync();

                    return ms;
                }
                catch (Exception e)
                {
                    return null;
                }
            }
            else
            {
                try
                {
                    // A non-empty cache file is served as it is, without being checked against the
                    // server.
                    return await file.OpenReadAsync();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same cache lookup for the current ImageSource; it may download and write a cache file
        /// just as a normal load does.
        /// </summary>
        public async Task<IRandomAccessStream> GetStream()
        {
            return await GetStream(ImageSource);
        }

        #endregion

    }
}
