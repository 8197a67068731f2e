/*
 * Gives Image controls an attached Url property. Setting it shows an optional placeholder, then
 * loads the picture from a cache file, downloading the picture into that file first when the file
 * is empty. OnUrlChanged stores the requested URL in the image's Tag and awaits DownloadImage,
 * which returns a decoded bitmap or null. CacheFolderPath and DefaultImageUri are read only when
 * Url changes, so they must be set before it to take effect.
 */
using System;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Calnotec.Common.Storage;
using Calnotec.Common.Utils;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Calnotec.Controls
{
    public class ThinkImage
    {
        /// <summary>
        /// An empty value, the default, makes OnUrlChanged cache files in the app's temporary
        /// folder.
        /// </summary>
        public static readonly DependencyProperty CacheFolderPathProperty =
            DependencyProperty.Register("CacheFolderPath", typeof(string), typeof(ThinkImage),
                new PropertyMetadata(string.Empty));

        private const string CACHE_PATH = "ImageCacheFolder";


        public static void SetCacheFolderPath(Image image, string path)
        {
            if (image != null)
            {
                image.SetValue(CacheFolderPathProperty, path);
            }
        }

        public static string GetCacheFolderPath(Image image)
        {
            return image != null ? (string)image.GetValue(CacheFolderPathProperty) : null;
        }


        public static readonly DependencyProperty DefaultImageUriProperty =
            DependencyProperty.Register("DefaultImageUri", typeof(Uri), typeof(ThinkImage), new PropertyMetadata(null));

        public static void SetDefaultImageUri(Image image, Uri uri)
        {
            if (image != null)
            {
                image.SetValue(DefaultImageUriProperty, uri);
            }
        }

        public static Uri GetDefaultImageUri(Image image)
        {
            return image != null ? (Uri)image.GetValue(DefaultImageUriProperty) : null;
        }


        /// <summary>
        /// The callback runs only when the value actually changes, so assigning the same string
        /// again does nothing.
        /// </summary>
        public static readonly DependencyProperty UrlProperty =
            DependencyProperty.Register("Url", typeof(string), typeof(ThinkImage), new PropertyMetadata(null, OnUrlChanged));


        public static void SetUrl(Image image, string url)
        {
            if (image != null)
            {
                image.SetValue(UrlProperty, url);
            }
        }

        public static string GetUrl(Image image)
        {
            return image != null ? (string)image.GetValue(UrlProperty) : null;
        }

        private static async void OnUrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Clearing Url leaves Source and Tag as they were, so setting the same URL again
            // afterwards is still skipped by the Tag check.
            if (e.NewValue == null)
                return;

            var image = d as Image;
            if (image == null)
                return;

            var newUrl=e.NewValue.ToString();
            // Tag holds the last URL this handler started loading, so a repeat request for that
            // URL returns before any placeholder or download.
            if((string)image.Tag==newUrl)
                return;
           
            var defaultImageUri=GetDefaultImageUri(image);
            if (defaultImageUri!=null)
            {
                image.Source = new Windows.UI.Xaml.Media.Imaging.BitmapImage(defaultImageUri);
            }

            // Tag is set before the awaits so that the check after the download can tell whether a
            // newer URL has arrived meanwhile.
            image.Tag = newUrl;
            var path=image.GetValue(CacheFolderPathProperty) as string;
            StorageFolder folder;
            if (string.IsNullOrEmpty(path))
            {
                folder = ApplicationData.Current.TemporaryFolder;
            }
            else
            {
                folder = await StorageHelper.CreateFolderAsync(path);
            }

            // A null result leaves the placeholder, or whatever Source the image already had, on
            // screen, and so does a result for a URL the image has since been given a newer one
            // than.
            var bitmap=await DownloadImage(newUrl,folder);

            if (bitmap != null && (string)image.Tag == newUrl)
            {
                image.Source = bitmap;
            }
        }


        private static async Task<BitmapImage> DownloadImage(string url,StorageFolder folder)
        {
            // Naming the file by the URL's hash maps the same URL to the same cache file, for
            // every image that shares the folder.
            var fileName=MD5Helper.ComputeHash(url);
            var file = await folder.CreateFileAsync(fileName,CreationCollisionOption.OpenIfExists);
            // OpenIfExists creates an empty file for an unseen URL, so a length of zero means the
            // picture has not been stored yet.
            var length = await StorageHelper.GetFileSize(file);
            if (length == 0)
            {
                using var httpClient = new HttpClient();
                try
                {
                    var bytes=await httpClient.GetByteArrayAsync(url);
                    await StorageHelper.WriteAsync(file, bytes);
                }
                catch (Exception)
                {
                    // When the request fails, nothing is written, so the file stays empty and the
                    // next attempt for that URL downloads again.
                    return null;
                }
            }

            try
            {
                var data=await StorageHelper.ReadAsync(file);
                var outputStream=new InMemoryRandomAccessStream();
                var buffer=StreamConverter.BytesToBuffer(data);
                await outputStream.WriteAsync(buffer);
                var bitmap = new Windows.UI.Xaml.Media.Imaging.BitmapImage();
                // Writing leaves the stream position at the end, and SetSourceAsync reads from the
                // current position, so the stream is rewound first.
                outputStream.Seek(0);
                await bitmap.SetSourceAsync(outputStream);
                return bitmap;
            }
            catch(Exception)
            {
                // Read and decode errors also yield null, which OnUrlChanged treats as no new
                // image.
                return null;
            }
        }
    }

    /// <summary>
    /// Declares no members, and nothing in this file refers to it.
    /// </summary>
    public class ImageExtension
    {
    }
}
