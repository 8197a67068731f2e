using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// Success is derived, not stored: null or empty ErrorMessage means success.
    /// </summary>
    public class RequestResult
    {
        /// <summary>
        /// 错误信息 缺省则表示成功
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 是否操作成功
        /// </summary>
        public bool IsSuccess
        {
            // An empty string counts as success too, so set a non-empty message to report failure.
            get { return string.IsNullOrEmpty(ErrorMessage); }
        }
    }

    /// <summary>
    /// 请求结果
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RequestResult<T> : RequestResult
    {
        /// <summary>
        /// 内容
        /// </summary>
        public T Content { get; set; }
    }
}
