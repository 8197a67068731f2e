/*
 * Carries a service reply message and its error code, both as strings.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class OperationResult
    {
        [JsonProperty("msg")]
        public string Msg { get; set; }

        [JsonProperty("errcode")]
        public string ErrCode { get; set; }
    }
}
