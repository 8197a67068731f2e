/*
 * Stores timer settings in the "common.setting" container, keeping the DateTime as its 64-bit
 * binary form so kind survives round-trips.
 */
using System;
using Calnotec.Common.Storage;

namespace Telrotec.AudioPlayer
{
    internal class CommonSettingManager : AppSettingContainer
    {
        public CommonSettingManager() : base("common.setting") {}

        public DateTime SetTimerTime
        {
            // Missing values read as 0L, which FromBinary turns into DateTime.MinValue.
            get { return DateTime.FromBinary(Get("SetTimerTime", 0L)); }
            set { Set("SetTimerTime", value.ToBinary()); }
        }

        public Int32 SetTimerSecond
        {
            // Reads 0 when nothing is stored.
            get { return Get("SetTimerSecond", 0); }
            set { Set("SetTimerSecond", value); }
        }
    }
}
