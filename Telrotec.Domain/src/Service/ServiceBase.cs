/*
 * Wraps HTTP POST calls for derived service classes and turns every outcome into a RequestResult
 * instead of throwing. The dictionary overload form-encodes its fields and forwards to the generic
 * HttpContent overload, which deserializes the JSON response body into T. The non-generic overload
 * only checks the status code. Each call builds its own gzip-decompressing client and disposes it
 * afterwards, so calls share no client state. CreateFileContent builds a file part from a stream
 * for callers to send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telrotec.Domain.Models;
using Windows.Storage.Streams;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Telrotec.Domain.Service
{
    /// <summary>
    /// 业务的基类
    /// </summary>
    public abstract class ServiceBase
    {
        protected async Task<RequestResult<T>> Post<T>(string url, Dictionary<string, string> param)
        {
            // A null dictionary is replaced by an empty one, so the request is still sent with an
            // empty form body.
            if (param == null)
            {
                param = new Dictionary<string, string>();
            }
            var content = new FormUrlEncodedContent(param);
            return await Post<T>(url, content);
        }

        protected async Task<RequestResult<T>> Post<T>(string url, HttpContent content)
        {
            HttpClientHandler decompressingHandler = new HttpClientHandler()
            {
                AutomaticDecompression = DecompressionMethods.GZip,
                MaxRequestContentBufferSize = int.MaxValue
            };
            using (var client = new System.Net.Http.HttpClient(decompressingHandler))
            {
                try
                {
                    var response =await client.PostAsync(url, content);
                    // A non-2xx status throws HttpRequestException here, so the body is never
                    // parsed and the caller gets the network message from the handler below.
                    response.EnsureSuccessStatusCode();
                    var resultString=await response.Content.ReadAsStringAsync();
                    // Success sets only Content and failures set only ErrorMessage. If the body
                    // cannot be read as JSON for T, JsonConvert throws a JsonException, which is
                    // caught below.
                    return new RequestResult<T>() { Content = JsonConvert.DeserializeObject<T>(resultString) };
                }
                catch (JsonException)
                {
                    return new RequestResult<T>() { ErrorMessage = "数据解析失败" };
                }
                catch (System.Net.Http.HttpRequestException)
                {
                    return new RequestResult<T>() { ErrorMessage = "咦！网络出了点问题~~" };
                }
                catch (WebException)
                {
                    return new RequestResult<T>() { ErrorMessage = "咦！网络出了点问题~~" };
                }
                catch (Exception)
                {
                    // Any other exception, such as the TaskCanceledException that HttpClient
                    // throws on timeout, lands here with the generic message, so no exception
                    // leaves this method.
                    return new RequestResult<T>() { ErrorMessage = "发生未知错误" };
                }
            }
        }

        protected async Task<RequestResult> Post(string url, HttpContent content)
        {
            HttpClientHandler decompressingHandler = new HttpClientHandler()
            {
                AutomaticDecompression = DecompressionMethods.GZip,
                MaxRequestContentBufferSize = int.MaxValue
            };
            using (var client = new System.Net.Http.HttpClient(decompressingHandler))
            {
                try
                {
                    var response = await client.PostAsync(url, content);
                    response.EnsureSuccessStatusCode();
                    // The body is read to the end and then discarded, so only the status code
                    // decides success.
                    await response.Content.ReadAsStringAsync();
                    return new RequestResult();
                }
                catch (JsonException)
                {
                    return new RequestResult() { ErrorMessage = "数据解析失败" };
                }
                catch (System.Net.Http.HttpRequestException)
                {
                    return new RequestResult() { ErrorMessage = "咦！网络出了点问题~~" };
                }
                catch (WebException)
                {
                    return new RequestResult() { ErrorMessage = "咦！网络出了点问题~~" };
                }
                catch (Exception)
                {
                    return new RequestResult() { ErrorMessage = "发生未知错误" };
                }
            }
        }

        protected StreamContent CreateFileContent(IRandomAccessStream stream)
        {
            // Reading starts at position 0 whatever the stream's current position is, so the whole
            // stream is always sent. The part name and file name are fixed, so every upload
            // reaches the server under the same field and file name.
            var fileContent = new StreamContent(stream.GetInputStreamAt(0).AsStreamForRead());
            fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "iconfile",
                FileName = "icon_head.jpg"
            };
            fileContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            fileContent.Headers.Add("Content-Transfer-Encoding", "binary");
            return fileContent;
        }
    }
}
