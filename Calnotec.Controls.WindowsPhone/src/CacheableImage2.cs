using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Calnotec.Common.Storage;
using Calnotec.Common.Utils;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Runtime.CompilerServices;
#if WINDOWS_PHONE_APP
using Windows.Storage.Search;
#endif

namespace Calnotec.Controls
{
    /// <summary>
    /// 可缓存的图片，加载网络图片显示并缓存到独立存储区中
    /// </summary>
    public sealed partial class CacheableImage2
    {
        private const int RETRY_TIMES = 2;

        /// <summary>
        /// 当加载成功时将返回该图片源
        /// </summary>
        public event EventHandler<ImageSource> ImageOpened;

        /// <summary>
        /// 图片属性
        /// </summary>
        public static readonly DependencyProperty StretchProperty =
            DependencyProperty.Register("Stretch", typeof(Stretch), typeof(CacheableImage2), new PropertyMetadata(default(Stretch)));

        /// <summary>
        /// 图片宽度
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty =
            DependencyProperty.Register("ImageWidth", typeof(double), typeof(CacheableImage2),
                new PropertyMetadata(0.0, ImageWidthPropertyChangedCallback));

        /// <summary>
        /// 图片来源
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(string), typeof(CacheableImage2), new PropertyMetadata(null, PropertyChangedCallback));

        /// <summary>
        /// 图片缓存目录
        /// </summary>
        public static readonly DependencyProperty CacheFolderProperty =
            DependencyProperty.Register("CacheFolder", typeof(string), typeof(CacheableImage), new PropertyMetadata(null));

        /// <summary>
        /// 加载失败图片
        /// </summary>
        public static readonly DependencyProperty FaildImageProperty =
            DependencyProperty.Register("FaildImage", typeof(Uri), typeof(CacheableImage), new PropertyMetadata(null));

        /// <summary>
        /// 默认图片,改图片将直接显示占位
        /// </summary>
        public static readonly DependencyProperty DefaultImageProperty =
            DependencyProperty.Register("DefaultImage", typeof(Uri), typeof(CacheableImage), new PropertyMetadata(null));

        /// <summary>
        /// 缓存的文件夹
        /// </summary>
        private const string CACHE_IMAGE_FOLDER = "cache_image";

        /// <summary>
        /// 构造函数
        /// </summary>
        public CacheableImage2()
        {
            this.InitializeComponent();
        }

        private static void PropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var cacheableImage = (CacheableImage2) dependencyObject;
            if (cacheableImage.DefaultImage != null)
            {
                    cacheableImage.Image.Source = new BitmapImage(cacheableImage.DefaultImage);
                
            }
            cacheableImage.Image.Width = cacheableImage.Width;
            if (!string.IsNullOrEmpty(cacheableImage.ImageSource))
            {
                cacheableImage.Image.Tag = cacheableImage.ImageSource;
                cacheableImage.changeImage(RETRY_TIMES);
            }
        }

        private async void changeImage(int time)
        {
            do
            {
                try
                {
                    if (ImageSource.ToLower().StartsWith("http://"))
                    {
                        if (DesignMode.DesignModeEnabled)
                        {
                            Image.Source =
                                new BitmapImage(new Uri(ImageSource, UriKind.Absolute));
                            return;
                        }
                        var source = ImageSource;
                        var stream = await GetStream(source);
                        if (stream == null && (string) Image.Tag == source)
                        {
                            if (FaildImage != null)
                            {
                                Image.Source = new BitmapImage(FaildImage);
                            }
                            return;
                        }
                        if (stream != null && (string) Image.Tag == source)
                        {
                            var bmp = new BitmapImage();
                            bmp.SetSource(stream);
                            Image.Source = bmp;
                            OnImageOpened(bmp);
                        }
                        stream?.Dispose();
                    }
                    else
                    {
                        var bi = new BitmapImage(new Uri(ImageSource));
                        Image.Source = bi;
                        OnImageOpened(bi);
                    }
                    break;
                }
                catch (Exception)
                {
                    time--;
                    if (time <= 0 && FaildImage != null)
                    {
                        Image.Source = new BitmapImage(FaildImage);
                    }
                }
            } while (time > 0);
        }

        /// <summary>
        /// 异步从网络中获取图片流
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private async Task<IRandomAccessStream> GetStream(string url)
        {
            var fileName = Uri.EscapeDataString(url);
            fileName = MD5Helper.ComputeHash(fileName);
            //生成本地存储
            StorageFolder folder = string.IsNullOrEmpty(CacheFolder)? await StorageHelper.CreateCacheFolderAsync(CACHE_IMAGE_FOLDER):null;
            StorageFile file;
            ulong length;
            if (string.IsNullOrEmpty(CacheFolder))
            {
                file = await folder.CreateFileAsync(fileName, CreationCollisionOption.OpenIfExists);
                length = await StorageHelper.GetFileSize(file);
            }
            else
            {
                string destFileName = CacheFolder + fileName;
                file = await StorageHelper.CreateCacheFile(destFileName); 
                length = await StorageHelper.GetFileSize(file);
            }

            //如果文件字节不为零则直接返回文件流
            if (length.Equals(0ul))
            {
                try
                {
                    //保存图片到本地
                    using var client = new HttpClient();
                    var buffer = await client.GetByteArrayAsync(url);
                    await StorageHelper.WriteAsync(file, buffer);
                    var randomAccessStream = new InMemoryRandomAccessStream();
                    var writer = new DataWriter(randomAccessStream.GetOutputStreamAt(0));
                    writer.WriteBytes(buffer);
                    await writer.StoreAsync();
                    return randomAccessStream;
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
                    //使用读取
                    return await file.OpenReadAsync();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 图片缩放类型
        /// </summary>
        public Stretch Stretch
        {
            get { return (Stretch) GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        private static void ImageWidthPropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var cacheableImage = (CacheableImage2) dependencyObject;
            cacheableImage.Image.Width = cacheableImage.ImageWidth;
        }

        /// <summary>
        /// 图片宽度
        /// </summary>
        public double ImageWidth
        {
            get { return (double) GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }


        /// <summary>
        /// 图片源，网络图片时建议加载绝对路径
        /// </summary>
        public string ImageSource
        {
            get { return (string) GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// 缓存图片的目录
        /// </summary>
        public string CacheFolder
        {
            get { return (string) GetValue(CacheFolderProperty); }
            set { SetValue(CacheFolderProperty, value); }
        }

        /// <summary>
        /// 图片加载失败时显示的图片
        /// </summary>
        public Uri FaildImage
        {
            get { return (Uri) GetValue(FaildImageProperty); }
            set { SetValue(FaildImageProperty, value); }
        }

        /// <summary>
        /// 默认的图片
        /// </summary>
        public Uri DefaultImage
        {
            get { return (Uri) GetValue(DefaultImageProperty); }
            set { SetValue(DefaultImageProperty, value); }
        }


        private void OnImageOpened(ImageSource source)
        {
            var handler = ImageOpened;
            if (handler != null) handler(this, source);
        }
    }
}
