/*
 * Supplies design-time sample data for the comments list by building a MyCommentViewModel with no
 * service and filling its inherited Items collection from a fixed JSON array. The constructor
 * parses the array with Newtonsoft.Json into Comment objects and appends them in array order, so a
 * designer or preview shows populated rows without any network call. The sample covers replies
 * that carry a reuserinfo object and top-level comments whose reuserinfo is empty and whose recid
 * is "0", plus one entry whose imglist is null instead of an empty array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models.Comment;
using Telrotec.ViewModels.Message;

namespace Telrotec.ViewModels.SampleData
{
    public class MyCommentViewModelSampleData : MyCommentViewModel
    {
        /// <summary>
        /// Passes null as the base constructor's only argument, so this instance has no backing
        /// service and depends solely on the hard-coded data below.
        /// </summary>
        public MyCommentViewModelSampleData():base(null)
        {
            // Five comment records. How each JSON key maps onto Comment depends on that model's
            // own property names or attributes. Empty reuserinfo objects and the null imglist are
            // kept so the list shows those shapes too.
            var json =
                @"[{""contentid"":""54cf83559ea288061200000a"",""userinfo"":{""uid"":827743,""uname"":""reader0000"",""icon"":""http:\/\/static.example\/images\/default\/icon50.jpg"",""profile_url"":""http:\/\/site.example\/profile\/827743"",""ext"":null},""reuserinfo"":{""uid"":629751,""uname"":""sample_author"",""icon"":""http:\/\/icons.example\/icon\/751\/629751\/0cacefe13446d473d8f34745a6dcfa73_50"",""profile_url"":""http:\/\/site.example\/profile\/629751"",""ext"":null},""addtime_f"":""昨天 22:01"",""commentExt"":{""id"":""54cf831945a3884b280002b7"",""suid"":629751,""recid"":""54cf83489ea288d713000012"",""ctype"":15,""imglist"":[],""firstimage_wh"":null},""content"":""33"",""summary"":{""type"":3,""title"":"""",""content"":""f\u2006f\u2006g"",""uid"":629751,""uname"":""sample_author"",""icon"":""http:\/\/icons.example\/icon\/751\/629751\/0cacefe13446d473d8f34745a6dcfa73_50"",""content_url"":""http:\/\/site.example\/posts\/54cf831945a3884b280002b7"",""isDel"":false,""webview_url"":""http:\/\/site.example\/webview\/54cf831945a3884b280002b7"",""typename"":""文章""}},{""contentid"":""54cf833f45a388bd2700023f"",""userinfo"":{""uid"":827743,""uname"":""reader0000"",""icon"":""http:\/\/static.example\/images\/default\/icon50.jpg"",""profile_url"":""http:\/\/site.example\/profile\/827743"",""ext"":null},""reuserinfo"":{},""addtime_f"":""昨天 22:01"",""commentExt"":{""id"":""54cf831945a3884b280002b7"",""suid"":629751,""recid"":""0"",""ctype"":15,""imglist"":[],""firstimage_wh"":null},""content"":""好吧"",""summary"":{""type"":15,""title"":""aa"",""content"":""t\u2006t"",""uid"":629751,""uname"":""sample_author"",""icon"":""http:\/\/icons.example\/icon\/751\/629751\/0cacefe13446d473d8f34745a6dcfa73_50"",""content_url"":""http:\/\/site.example\/posts\/54cf831945a3884b280002b7"",""isDel"":false,""webview_url"":""http:\/\/site.example\/webview\/54cf831945a3884b280002b7"",""typename"":""文章""}},{""contentid"":""54cf82d19ea288ce470000f0"",""userinfo"":{""uid"":827743,""uname"":""reader0000"",""icon"":""http:\/\/static.example\/images\/default\/icon50.jpg"",""profile_url"":""http:\/\/site.example\/profile\/827743"",""ext"":null},""reuserinfo"":{""uid"":629751,""uname"":""sample_author"",""icon"":""http:\/\/icons.example\/icon\/751\/629751\/0cacefe13446d473d8f34745a6dcfa73_50"",""profile_url"":""http:\/\/site.example\/profile\/629751"",""ext"":null},""addtime_f"":""昨天 21:59"",""commentExt"":{""id"":""54bde5458ead0ece4500010c"",""suid"":629751,""recid"":""54bde59345a388183f00031c"",""ctype"":2,""imglist"":[],""firstimage_wh"":null},""content"":""222"",""summary"":{""type"":3,""title"":"""",""content"":""规规矩矩"",""uid"":629751,""uname"":""sample_author"",""icon"":""http:\/\/icons.example\/icon\/751\/629751\/0cacefe13446d473d8f34745a6dcfa73_50"",""content_url"":""http:\/\/site.example\/timeline\/54bde5458ead0ece4500010c"",""isDel"":false,""webview_url"":"""",""typename"":""碎片""}},{""contentid"":""54cf82c145a388c027000225"",""userinfo"":{""uid"":827743,""uname"":""reader0000"",""icon"":""http:\/\/static.example\/images\/default\/icon50.jpg"",""profile_url"":""http:\/\/site.example\/profile\/827743"",""ext"":null},""reuserinfo"":{},""addtime_f"":""昨天 21:59"",""commentExt"":{""id"":""54bde5458ead0ece4500010c"",""suid"":629751,""recid"":""0"",""ctype"":2,""imglist"":[],""firstimage_wh"":null},""content"":""111"",""summary"":{""type"":2,""title"":"""",""content"":""不开心"",""uid"":629751,""uname"":""sample_author"",""icon"":""http:\/\/icons.example\/icon\/751\/629751\/0cacefe13446d473d8f34745a6dcfa73_50"",""content_url"":""http:\/\/site.example\/timeline\/54bde5458ead0ece4500010c"",""isDel"":false,""webview_url"":"""",""typename"":""碎片""}},{""contentid"":""54bde6158ead0ed22a00003d"",""userinfo"":{""uid"":664902,""uname"":""sample_reader"",""icon"":""http:\/\/icons.example\/icon\/902\/664902\/123e8c86b6600731590d8487842fa24f_50"",""profile_url"":""http:\/\/site.example\/profile\/664902"",""ext"":null},""reuserinfo"":{},""addtime_f"":""1月20日 13:22"",""commentExt"":{""id"":""54bde5458ead0ece4500010c"",""suid"":629751,""recid"":""0"",""ctype"":2,""imglist"":null,""firstimage_wh"":null},""content"":""说出来让我开心开心吧！[阴险]"",""summary"":{""type"":2,""title"":"""",""content"":""不开心"",""uid"":629751,""uname"":""sample_author"",""icon"":""http:\/\/icons.example\/icon\/751\/629751\/0cacefe13446d473d8f34745a6dcfa73_50"",""content_url"":""http:\/\/site.example\/timeline\/54bde5458ead0ece4500010c"",""isDel"":false,""webview_url"":"""",""typename"":""碎片""}}]";
            // Deserializes the entire array in one call; a JSON syntax error here would throw
            // during construction.
            var comments= JsonConvert.DeserializeObject<List<Comment>>(json);

            // Items is filled one entry at a time, preserving JSON order, so the first record
            // appears first in the list.
            foreach (var comment in comments)
            {
                Items.Add(comment);
            }
        }
    }
}
