using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
	/// <summary>
	/// Share content grouped into one object, as opposed to the flat share fields on PlayInfo.
	/// </summary>
	public class ShareInfo
	{
		/// <summary>
		/// 标题
		/// </summary>
		[JsonProperty("title")]
		public string Title { get; set; }

		/// <summary>
		/// 分享图片
		/// </summary>
		[JsonProperty("pic")]
		public string Pic { get; set; }

		/// <summary>
		/// 分享文本
		/// </summary>
		[JsonProperty("text")]
		public string Text { get; set; }

		/// <summary>
		/// 分享URI
		/// </summary>
		[JsonProperty("url")]
		public string Url { get; set; }
	}
}
