/*
 * Typed accessors over the "common.setting" container for a timer's set time and seconds. The time
 * is stored as a long through DateTime.ToBinary and restored with DateTime.FromBinary.
 */
using Calnotec.Common.Storage;
using System;

namespace Telrotec.Utility
{
    public class CommonSettingManager : AppSettingContainer
    {
        public CommonSettingManager()
            : base("common.setting")
        { }

        public DateTime SetTimerTime
        {
            get { return DateTime.FromBinary(Get<long>("SetTimerTime", 0, false)); }
            set { Set<long>("SetTimerTime", value.ToBinary(), false); }
        }
        public int SetTimerSecond
        {
            get { return Get<int>("SetTimerSecond", 0, false); }
            set { Set<int>("SetTimerSecond", value, false); }
        }
    }
}
