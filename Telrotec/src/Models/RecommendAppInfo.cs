/*
 * Plain data holder for a recommended app: four settable string properties, no validation and no
 * behaviour.
 */
using Newtonsoft.Json;
using System;

namespace Telrotec.Models
{
    /// <summary>
    /// A recommended app entry.
    /// </summary>
    public class RecommendAppInfo
    {
        public string Name { get; set; }
        public string Icon { get; set; }
        public string Guid { get; set; }
        public string Description { get; set; }
    }
}
