/*
 * Wraps the remote service's user and listening endpoints as async methods. Each method builds
 * form fields and hands them, with a fixed URL, to the inherited Post helper, then returns its
 * typed RequestResult. Every call except registration and login adds the shared client field, and
 * paging calls send start and limit as decimal strings. GetHtml and the private Get helper issue
 * GET requests with gzip decompression instead. They turn exceptions into a RequestResult carrying
 * an ErrorMessage rather than throwing, so callers inspect the result instead of catching.
 */
using Newtonsoft.Json;
using Telrotec.Domain.Models;
using Calnotec.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Telrotec.Domain.Service
{
    public class DataService : ServiceBase, Interface.IDataService
    {
        /// <summary>
        /// Sent as the "client" field by every request except registration and login.
        /// </summary>
        private const string CLIENT = "2";

        public async Task<RequestResult<ApiResult<UserInfo>>> Registe(string uname, int gender, string email, string passwd)
        {
            // Gender travels as its integer's text, so a gender of 1 is posted as "1".
            var para = new Dictionary<string, string>() { { "uname", uname }, { "gender", gender.ToString() }, { "email", email }, { "passwd", passwd } };
            return await Post<ApiResult<UserInfo>>("https://api.telrotec.me/user/reg", para);
        }

        /// <summary>
        /// Sends the same four fields as the other overload, using the same names, but as multipart
        /// parts so that the picture can go to the same endpoint as a file.
        /// </summary>
        public async Task<RequestResult<ApiResult<UserInfo>>> Registe(string uname, int gender, string email, string passwd, IRandomAccessStream picture)
        {
            var content = new MultipartFormDataContent();
            content.Add(new StringContent(uname), "uname");
            content.Add(new StringContent(gender.ToString()), "gender");
            content.Add(new StringContent(email), "email");
            content.Add(new StringContent(passwd), "passwd");
            // CreateFileContent turns the picture stream into the file part appended after the
            // text fields.
            content.Add(CreateFileContent(picture));
            return await Post<ApiResult<UserInfo>>("https://api.telrotec.me/user/reg", content);
        }

        public async Task<RequestResult<ApiResult<UserInfo>>> Login(string email, string passwd)
        {
            var para = new Dictionary<string, string>() { { "email", email }, { "passwd", passwd } };
            return await Post<ApiResult<UserInfo>>("https://api.telrotec.me/user/login", para);
        }

        public async Task<RequestResult<ApiResult<UserProfile>>> GetMyData(string auth)
        {
            // Here auth is always added, even when null, unlike the radio calls, which drop it.
            var para = new Dictionary<string, string>() { { "client", CLIENT }, { "auth", auth } };
            return await Post<ApiResult<UserProfile>>("https://api.telrotec.me/user/mydata", para);
        }

        public async Task<RequestResult<ApiResult<ListResult<TingInfo1>>>> GetTingRecommend(int start, int limit)
        {
            // Start and limit are formatted with ToString, so start 20 and limit 10 are posted as
            // "20" and "10"; notoday is fixed at "1".
            var dic = new Dictionary<string, string>
            {
                { "client", CLIENT },
                { "notoday", "1" },
                { "start", start.ToString() },
                { "limit", limit.ToString() }
            };
            return await Post<ApiResult<ListResult<TingInfo1>>>("http://api.telrotec.me/ting/recommend", dic);
        }

        public async Task<RequestResult<ApiResult<ListResult<RadioInfo>>>> GetTingRadio(string auth, int start, int limit)
        {
            var dic = new Dictionary<string, string>
            {
                { "client", CLIENT },
                { "start", start.ToString() },
                { "limit", limit.ToString() }
            };
            // A null auth leaves the field out entirely, so a request without a token carries only
            // client, start and limit.
            if (auth != null)
                dic.Add("auth", auth);
            return await Post<ApiResult<ListResult<RadioInfo>>>("https://api.telrotec.me/ting/radio", dic);
        }

        public async Task<RequestResult<ApiResult<ListResult<TingInfo1>>>> GetTingRadioDetail(string auth, string radioid, int start, int limit)
        {
            var dic = new Dictionary<string, string>
            {
                { "client", CLIENT },
                { "radioid", radioid },
                { "start", start.ToString() },
                { "limit", limit.ToString() }
            };
            // Same optional auth handling as GetTingRadio, with radioid always sent, even when
            // null.
            if (auth != null)
                dic.Add("auth", auth);
            return await Post<ApiResult<ListResult<TingInfo1>>>("https://api.telrotec.me/ting/radio_detail", dic);
        }

        public async Task<RequestResult<ApiResult<ListResult<ChannelInfo>>>> GetTingChannels()
        {
            // Takes no paging values, so the whole category list comes back in one request.
            var dic = new Dictionary<string, string>
            {
                { "client", CLIENT },
                { "latestpic", "1" }
            };
            return await Post<ApiResult<ListResult<ChannelInfo>>>("http://api.telrotec.me/ting/category", dic);
        }

        public async Task<RequestResult<ApiResult<ListResult<TingInfo2>>>> GetTingChannelDetail(int type, int start, int limit)
        {
            var dic = new Dictionary<string, string>
            {
                { "client", CLIENT },
                { "type", type.ToString() },
                { "start", start.ToString() },
                { "limit", limit.ToString() }
            };
            return await Post<ApiResult<ListResult<TingInfo2>>>("http://api.telrotec.me/ting/category_detail", dic);
        }

        public async Task<RequestResult<ApiResult<string>>> GetTingComment()
        {
            var dic = new Dictionary<string, string> { { "client", CLIENT } };
            // The payload inside ApiResult is deserialized as a plain string rather than a list.
            return await Post<ApiResult<string>>("http://api.telrotec.me/comment/getnew", dic);
        }

        /// <summary>
        /// Returns the raw response body as text without JSON deserialization, and wraps any
        /// failure in ErrorMessage instead of throwing.
        /// </summary>
        public async Task<RequestResult<string>> GetHtml(string url)
        {
            var handler = new HttpClientHandler();
            handler.AutomaticDecompression = DecompressionMethods.GZip;
            // Disposing the client at method exit also disposes the handler created just above, so
            // each call uses a fresh connection setup.
            using var client = new HttpClient(handler);
            try {
                // A relative or null url throws before any request is sent, and the last catch
                // turns it into the unknown-error message; a non-success status throws
                // HttpRequestException.
                var output = await client.GetStringAsync(new Uri(url, UriKind.Absolute));
                return new RequestResult<string>() { Content = output };
            }
            catch (HttpRequestException) {
                return new RequestResult<string>() { ErrorMessage = "咦！网络出了点问题~~" };
            }
            catch (WebException) {
                return new RequestResult<string>() { ErrorMessage = "咦！网络出了点问题~~" };
            }
            catch (Exception) {
                return new RequestResult<string>() { ErrorMessage = "发生未知错误" };
            }
        }
        
        /// <summary>
        /// Sends a GET, checks the status, and deserializes the body into T, mapping each failure
        /// kind to its own message.
        /// </summary>
        private async Task<RequestResult<T>> Get<T>(string url)
        {
            var handler = new HttpClientHandler();
            handler.AutomaticDecompression = DecompressionMethods.GZip;
            try {
                using (var client = new HttpClient(handler)) {
                    var request = new HttpRequestMessage(HttpMethod.Get, url);
                    var response = await client.SendAsync(request);
                    // A non-2xx status throws HttpRequestException here, so server errors report
                    // the network message rather than a parse failure.
                    response.EnsureSuccessStatusCode();
                    var content = await response.Content.ReadAsStringAsync();
                    return new RequestResult<T>()
                    {
                        Content = JsonConvert.DeserializeObject<T>(content)
                    };
                }
            }
            catch (JsonException) {
                return new RequestResult<T>() { ErrorMessage = "数据解析失败" };
            }
            catch (HttpRequestException) {
                return new RequestResult<T>() { ErrorMessage = "咦！网络出了点问题~~" };
            }
            catch (WebException) {
                return new RequestResult<T>() { ErrorMessage = "咦！网络出了点问题~~" };
            }
            catch (Exception) {
                return new RequestResult<T>() { ErrorMessage = "发生未知错误" };
            }
        }
    }
}
