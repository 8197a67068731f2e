/*
 * Plain data holder pairing a Title with a Cache string.
 */
namespace Telrotec.Models
{
    public class CacheInfo
    {
        public string Title { get; set; }
        public string Cache { get; set; }
    }
}
