using System.Collections.Generic;
using Telrotec.Domain.Models;
using Calnotec.Common.Storage;

namespace Telrotec.Domain.Service
{
    public class TingPlayerInfoManager : AppStorageContainer
    {
        public TingPlayerInfoManager()
            : base("tingplayerinfo")
        {
        }

        public List<Telrotec.Domain.Models.PlayInfo> PlayInfos
        {
            // Getter supplies an empty list when nothing is stored yet; the list is stored as JSON.
            get { return Get("PlayInfos", new List<Telrotec.Domain.Models.PlayInfo>(), true); }
            set { Set("PlayInfos", value, true); }
        }
    }
}
