/*
 * Shares web pages, images and GIF animations to WeChat. Each public Share method checks its URI,
 * builds an SDK message, wraps it in a SendMessageToWX request with the scene cast to int, and
 * sends it through an API object created on every call. Image bytes are downloaded by
 * GetBytesAsync, which yields null on any exception. When that happens, the image path falls back
 * to sending the URL, while the GIF path gives up and returns false. Thumbnails and GIF resizing
 * both transcode through in-memory streams with BitmapDecoder and BitmapEncoder, scaling to a
 * fixed height and keeping the aspect ratio.
 */
namespace Telrotec.Helpers
{
    using MicroMsg.sdk;
    using Telrotec.Models;
    using System;
    using System.IO;
    using System.Runtime.InteropServices.WindowsRuntime;
    using System.Threading.Tasks;
    using Windows.Graphics.Imaging;
    using Windows.Storage;
    using Windows.Storage.Streams;
    using Windows.Web.Http;

    public class WeChatHandler
    {
        #region 分享到微信

        /// <summary>
        /// Throws only for an empty uri. The thumbnail is optional, and the result is whatever
        /// SendReqAsync reports.
        /// </summary>
        public static async Task<bool> ShareWebPageAsync(string uri, string title, string description, string thumbnailUri = "", WechatShareScene scene = WechatShareScene.ChooseByUser)
        {
            if(string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullException("uri");
            }

            var msg = new WXWebpageMessage(uri)
            {
                Title = title,
                Description = description
            };

            if(!string.IsNullOrEmpty(thumbnailUri))
            {
                var bytes = await GetBytesAsync(thumbnailUri);
                msg.SetThumbImage(bytes);
            }
            
            var req = new SendMessageToWX.Req(msg, (int)scene);

            // A new API object is made for each share, and no instance is kept in the class.
            var api = WXAPIFactory.CreateWXAPI2("YOUR_WECHAT_APP_ID");

            return await api.SendReqAsync(req, "wechat");
        }

        /// <summary>
        /// Returns false without sending when the GIF cannot be downloaded. A decode failure during
        /// resizing is not caught here and surfaces as an exception from the task.
        /// </summary>
        public static async Task<bool> ShareGifAsync(string imageUri, WechatShareScene scene = WechatShareScene.ChooseByUser)
        {
            if (string.IsNullOrEmpty(imageUri))
            {
                throw new ArgumentNullException("imageUri");
            }

            var msg = await GetGifMessageAsync(imageUri);
            if(msg == null)
            {
                return false;
            }

            var req = new SendMessageToWX.Req(msg, (int)scene);

            var api = WXAPIFactory.CreateWXAPI2("YOUR_WECHAT_APP_ID");

            return await api.SendReqAsync(req, "wechat");
        }

        /// <summary>
        /// Unlike ShareGifAsync, a download failure does not stop the share: the message then
        /// carries the URL instead of the bytes.
        /// </summary>
        public static async Task<bool> ShareImageAsync(string imageUri, string title = "", string description = "", WechatShareScene scene = WechatShareScene.ChooseByUser)
        {
            if (string.IsNullOrEmpty(imageUri))
            {
                throw new ArgumentNullException("imageUri");
            }

            var msg = await GetImageMessageAsync(imageUri, title, description);
            if (msg == null)
            {
                return false;
            }

            var req = new SendMessageToWX.Req(msg,(int)scene);

            var api = WXAPIFactory.CreateWXAPI2("YOUR_WECHAT_APP_ID");

            return await api.SendReqAsync(req, "wechat");
        }

        private static async Task<WXEmojiMessage> GetGifMessageAsync(string imageUri)
        {
            var bytes = await GetBytesAsync(imageUri);
            if(bytes == null)
            {
                return null;
            }
            else
            {
                // The emoji data is resized to 120 pixels high first, so the thumbnail below is
                // made from the resized bytes, not the original.
                bytes = await ResizeAsync(bytes, 120).ConfigureAwait(false);
                var msg = new WXEmojiMessage();
                msg.EmojiData = bytes;

                var thumbs = await GenerateThumbnailAsync(bytes).ConfigureAwait(false);

                msg.SetThumbImage(thumbs);

                return msg;
            }
        }

        private static async Task<WXImageMessage> GetImageMessageAsync(string imageUri, string title, string description)
        {
            var msg = new WXImageMessage();
            msg.Title = title;
            msg.Description = description;

            var bytes = await GetBytesAsync(imageUri).ConfigureAwait(false);
            if (bytes == null)
            {
                // With no bytes the image is referenced by its URI, and no thumbnail is set.
                msg.ImageUrl = imageUri;
            }
            else
            {
                msg.ImageData = bytes;

                var thumbs = await GenerateThumbnailAsync(bytes).ConfigureAwait(false);

                msg.SetThumbImage(thumbs);
            }

            return msg;
        }

        private static async Task<byte[]> GetBytesAsync(string imageUri)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    // A new HttpClient is created and disposed for each download. Any exception,
                    // including a malformed URI rejected by the Uri constructor, ends in the catch
                    // and a null result.
                    var buffer = await client.GetBufferAsync(new Uri(imageUri)).AsTask().ConfigureAwait(false);
                    return buffer.ToArray();
                }
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Transcoding keeps the source format, so a GIF source yields a GIF preview; the height is
        /// fixed at 100 pixels.
        /// </summary>
        private static async Task<byte[]> GenerateThumbnailAsync(byte[] bytes)
        {
            using (var src = new MemoryStream(bytes))
            {
                using (var dest = new MemoryStream())
                {
                    var decoder =
                        await BitmapDecoder.CreateAsync(src.AsRandomAccessStream()).AsTask().ConfigureAwait(false);

                    var encoder =
                        await BitmapEncoder.CreateForTranscodingAsync(dest.AsRandomAccessStream(), decoder).AsTask().ConfigureAwait(false);

                    encoder.BitmapTransform.ScaledHeight = 100;
                    
                    // Width keeps the aspect ratio with unsigned integer math, e.g. a 640 by 480
                    // source gives 640 * 100 / 480 = 133 pixels.
                    encoder.BitmapTransform.ScaledWidth = decoder.PixelWidth * 100 / decoder.PixelHeight;

                    if(encoder.EncoderInformation.CodecId == BitmapEncoder.GifEncoderId)
                    {
                        // For a GIF the move to the next frame is awaited before the flush that
                        // writes the preview into the stream.
                        await encoder.GoToNextFrameAsync().AsTask().ConfigureAwait(false);
                        await encoder.FlushAsync().AsTask().ConfigureAwait(false);
                    }
                    else
                    {
                        await encoder.FlushAsync().AsTask().ConfigureAwait(false);
                    }

                    // The bytes are read only after the flush, since the encoder writes its output
                    // into dest when flushed.
                    return dest.ToArray();
                }
            }
        }

        /// <summary>
        /// Uses nearest-neighbour interpolation and gives each GIF frame the same target size. The
        /// GIF share path passes 120 instead of the default of 100.
        /// </summary>
        private static async Task<byte[]> ResizeAsync(byte[] bytes, uint scaledHeight = 100)
        {
            using (var src = new MemoryStream(bytes))
            {
                using (var dest = new MemoryStream())
                {
                    var decoder =
                        await BitmapDecoder.CreateAsync(src.AsRandomAccessStream()).AsTask().ConfigureAwait(false);

                    var encoder =
                        await BitmapEncoder.CreateForTranscodingAsync(dest.AsRandomAccessStream(), decoder).AsTask().ConfigureAwait(false);

                    encoder.BitmapTransform.InterpolationMode = BitmapInterpolationMode.NearestNeighbor;
                    encoder.BitmapTransform.ScaledHeight = scaledHeight;
                    // E.g. a 640 by 480 source at scaledHeight 120 becomes 640 * 120 / 480 = 160
                    // pixels wide.
                    encoder.BitmapTransform.ScaledWidth = decoder.PixelWidth * scaledHeight / decoder.PixelHeight;

                    if (encoder.EncoderInformation.CodecId == BitmapEncoder.GifEncoderId)
                    {
                        // Runs FrameCount - 1 times because the encoder starts on the first frame;
                        // a 10-frame GIF takes 9 moves, and the transform is set again for each
                        // new frame.
                        for (var i = 0; i < decoder.FrameCount - 1; i++)
                        {
                            await encoder.GoToNextFrameAsync().AsTask().ConfigureAwait(false);

                            //无法设置GIF图片帧的大小
                            encoder.BitmapTransform.ScaledHeight = scaledHeight;
                            encoder.BitmapTransform.ScaledWidth = decoder.PixelWidth * scaledHeight / decoder.PixelHeight;
                        }

                        await encoder.FlushAsync().AsTask().ConfigureAwait(false);
                    }
                    else
                    {
                        // Other formats are flushed without stepping through frames.
                        await encoder.FlushAsync().AsTask().ConfigureAwait(false);
                    }

                    return dest.ToArray();
                }
            }
        }

        #endregion
    }
}
