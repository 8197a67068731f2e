/*
 * Response envelope with an integer result code and a message. The generic subclass adds a typed
 * payload read from the data field.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class ApiResult
    {
        [JsonProperty("result")]
        public int Result { get; set; }

        [JsonProperty("msg")]
        public string Message { get; set; }
    }

    public class ApiResult<T> : ApiResult
    {
        [JsonProperty("data")]
        public T Data { get; set; }
    }
}
