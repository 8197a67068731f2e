namespace Telrotec.Helpers
{
    /// <summary>
    /// QQ分享
    /// </summary>
    public class QQShareHandler
    {
        /// <summary>
        /// The windows phone client ID
        /// </summary>
        public const string QQAppId = "YOUR_QQ_APP_ID";
        /// <summary>
        /// QQ_SecretKey
        /// </summary>
        public const string QQAppSecret = "YOUR_QQ_APP_SECRET";
    }
}
