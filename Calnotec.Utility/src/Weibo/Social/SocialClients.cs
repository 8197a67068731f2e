/*
 * Describes OAuth 2 clients for two social networks, and the JSON shapes of their replies. The
 * base class keeps the app key, secret and redirect address given at construction. Each subclass
 * fixes its network's root, token path, sign-in page and publish address, and AuthorizeUrl joins
 * these into the page where a user signs in. TokenUrl is a path without a host in both subclasses,
 * while PublishUrl is a full address. The remaining classes map the access token, each network's
 * error field and two empty status types.
 */
using System;
using Newtonsoft.Json;

namespace Calnotec.Weibo.Social
{
    /// <summary>
    /// An OAuth 2 client of a social network: the app's keys and the network's sign-in, token and
    /// publish addresses.
    /// </summary>
    public abstract class SocialClientBase
    {
        /// <summary>
        /// Values are kept as given; nothing is checked or escaped until AuthorizeUrl is read.
        /// </summary>
        protected SocialClientBase(string appKey, string appSecret, string redirectUrl)
        {
            AppId = appKey;
            AppSecret = appSecret;
            AppRedirectUrl = redirectUrl;
        }

        public string AppId { get; private set; }

        public string AppSecret { get; private set; }

        public string AppRedirectUrl { get; private set; }

        /// <summary>
        /// The sign-in page, which redirects to AppRedirectUrl with a code.
        /// </summary>
        public string AuthorizeUrl
        {
            get { return string.Format("{0}?client_id={1}&redirect_uri={2}&response_type=code", AuthorizePage, Uri.EscapeDataString(AppId), Uri.EscapeDataString(AppRedirectUrl)); }
        }

        public abstract string RootUrl { get; }

        public abstract string TokenUrl { get; }

        public abstract string PublishUrl { get; }

        protected abstract string AuthorizePage { get; }
    }

    public class WeiboClient : SocialClientBase
    {
        public WeiboClient(string appKey, string appSecret, string redirectUrl)
            : base(appKey, appSecret, redirectUrl)
        {
        }

        public override string RootUrl
        {
            get { return "https://api.weibo.com"; }
        }

        public override string TokenUrl
        {
            get { return "/oauth2/access_token"; }
        }

        public override string PublishUrl
        {
            get { return "https://api.weibo.com/2/statuses/update.json"; }
        }

        protected override string AuthorizePage
        {
            get { return RootUrl + "/oauth2/authorize"; }
        }
    }

    public class DoubanClient : SocialClientBase
    {
        public DoubanClient(string appKey, string appSecret, string redirectUrl)
            : base(appKey, appSecret, redirectUrl)
        {
        }

        public override string RootUrl
        {
            get { return "https://www.douban.com"; }
        }

        public override string TokenUrl
        {
            get { return "/service/auth2/token"; }
        }

        public override string PublishUrl
        {
            get { return "https://api.douban.com/shuo/v2/statuses/"; }
        }

        protected override string AuthorizePage
        {
            get { return RootUrl + "/service/auth2/auth"; }
        }
    }

    public class TokenResult
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
    }

    /// <summary>
    /// The status a publish call hands back.
    /// </summary>
    public class WeiboStatus
    {
    }

    /// <summary>
    /// The status a publish call hands back.
    /// </summary>
    public class DoubanStatus
    {
    }

    public class WeiboErrorResult
    {
        /// <summary>
        /// Weibo reports an error as a number here, while DoubanErrorResult reads message text.
        /// </summary>
        [JsonProperty("error_code")]
        public int ErrorCode { get; set; }
    }

    public class DoubanErrorResult
    {
        [JsonProperty("msg")]
        public string Msg { get; set; }
    }
}
