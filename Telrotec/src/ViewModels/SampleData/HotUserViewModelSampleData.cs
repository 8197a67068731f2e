/*
 * Builds a view model preloaded with ten fixed users instead of fetched data. The JSON text is
 * parsed into UserInfo objects, and each object is then appended to both the HotAuthor and
 * HotAnchorman collections.
 */
using Newtonsoft.Json;
using Telrotec.Domain.Models;
using System.Collections.Generic;

namespace Telrotec.ViewModels.SampleData
{
    public class HotUserViewModelSampleData : HotUserViewModel
    {

        /// <summary>
        /// Both base constructor arguments are passed as null, so the user lists here come from the
        /// embedded JSON text below.
        /// </summary>
        public HotUserViewModelSampleData() : base(null, null)

        {
            // Json.NET maps the JSON keys onto UserInfo members and by default ignores any key
            // with no matching member. The escaped \\n in the fifth record becomes a real newline
            // in its desc.
            List<UserInfo> items = JsonConvert.DeserializeObject<List<UserInfo>>("[{\"uid\":500129,\"uname\":\"SampleUser1\",\"icon\":\"http://img.example/icon/sample1_180\",\"desc\":\"Soft and easy\",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":436892,\"uname\":\"SampleUser2\",\"icon\":\"http://img.example/icon/sample2_180\",\"desc\":\"你见的越多 越知我的好\",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":301622,\"uname\":\"SampleUser3\",\"icon\":\"http://img.example/icon/sample3_180\",\"desc\":\"虽不零 吾将留\",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":353042,\"uname\":\"SampleUser4\",\"icon\":\"http://img.example/icon/sample4_180\",\"desc\":\"伴着声音让你入眠 \",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":258465,\"uname\":\"SampleUser5\",\"icon\":\"http://img.example/icon/sample5_180\",\"desc\":\"时光匆匆，SampleUser5和你一起走过平凡生活\\n\",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":712865,\"uname\":\"SampleUser6\",\"icon\":\"http://img.example/icon/sample6_180\",\"desc\":\"每一个情深意浓的夜晚，有我在你耳边，陪你入睡。\",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":141910,\"uname\":\"SampleUser7\",\"icon\":\"http://img.example/icon/sample7_180\",\"desc\":\"数以数计的是不足够，数以数计的是刚刚好。\",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":421469,\"uname\":\"SampleUser8\",\"icon\":\"http://img.example/icon/sample8_180\",\"desc\":\"夜深人静 灯火阑珊 侧耳倾听 黑猫的呢喃…\",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":691657,\"uname\":\"SampleUser9\",\"icon\":\"http://img.example/icon/sample9_180\",\"desc\":\"斯是舊時，語伴今夜\",\"type\":17,\"ifStar\":false,\"ifFans\":false},{\"uid\":521991,\"uname\":\"SampleUser10\",\"icon\":\"http://img.example/icon/sample10_180\",\"desc\":\"时而烟枪，时而酒鬼，醉了做梦，醒了写诗。一生孤独，一生想爱。\",\"type\":17,\"ifStar\":false,\"ifFans\":false}]");

            foreach (var item in items)
            {
                // The same UserInfo instance goes into both collections, so a change to one item
                // shows in both lists.
                HotAuthor.Add(item);
                HotAnchorman.Add(item);
            }
        }
    }
}
