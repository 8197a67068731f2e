// Stand-in of the WeChat SDK (not served here): the WeChat app is not on this host, so a share request
// writes one line to the console where the phone would hand it to that app.
using System;
using System.Threading.Tasks;

namespace MicroMsg.sdk
{
    public abstract class WXBaseMessage
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public byte[] ThumbData { get; private set; }

        public void SetThumbImage(byte[] thumbData)
        {
            ThumbData = thumbData;
        }
    }

    public class WXWebpageMessage : WXBaseMessage
    {
        public WXWebpageMessage(string webpageUrl)
        {
            WebpageUrl = webpageUrl;
        }

        public string WebpageUrl { get; private set; }
    }

    public class WXImageMessage : WXBaseMessage
    {
        public string ImageUrl { get; set; }

        public byte[] ImageData { get; set; }
    }

    public class WXEmojiMessage : WXBaseMessage
    {
        public byte[] EmojiData { get; set; }
    }

    public static class SendMessageToWX
    {
        public class Req
        {
            public Req(WXBaseMessage message, int scene)
            {
                Message = message;
                Scene = scene;
            }

            public WXBaseMessage Message { get; private set; }

            public int Scene { get; private set; }
        }
    }

    public interface IWXAPI
    {
        Task<bool> SendReqAsync(SendMessageToWX.Req request, string transaction);
    }

    public static class WXAPIFactory
    {
        public static IWXAPI CreateWXAPI2(string appId)
        {
            return new WXAPI();
        }

        private class WXAPI : IWXAPI
        {
            public Task<bool> SendReqAsync(SendMessageToWX.Req request, string transaction)
            {
                var webpage = request.Message as WXWebpageMessage;
                Console.WriteLine("[wechat] scene {0}: {1} {2}", request.Scene, request.Message.Title, webpage == null ? "" : webpage.WebpageUrl);
                return Task.FromResult(true);
            }
        }
    }
}
