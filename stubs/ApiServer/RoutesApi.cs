// Stand-in of the app's servers for running on this machine: the JSON API of the five API hosts (ENDPOINTS.md §3).
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace ApiServer;

static partial class Routes
{
    static void Api()
    {
        // ---- account, profile, uploads ----
        P(T, "/user/login", r => S.Users.Find(u => u.Email.Equals(Text(r, "email") ?? "", StringComparison.OrdinalIgnoreCase)) is { } u && u.Passwd == r["passwd"]
            ? Ok(Session(u, "登录成功"), "登录成功") : Err("邮箱或密码错误"));
        P(T, "/user/reg", r =>
        {
            string name = Text(r, "uname"), email = Text(r, "email"), pw = r["passwd"];
            if (name == null || email == null || string.IsNullOrEmpty(pw)) return Err("请填写昵称、邮箱和密码");
            if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) return Err("邮箱格式不正确");
            if (pw.Length < 6) return Err("密码至少6位");
            if (S.Users.Exists(u => u.Email.Equals(email, StringComparison.OrdinalIgnoreCase))) return Err("该邮箱已注册");
            if (S.Users.Exists(u => u.Uname == name)) return Err("昵称已被使用");
            var user = new User { Uid = S.Users.Max(u => u.Uid) + 1, Uname = name, Email = email, Passwd = pw, Gender = Int(r["gender"]) == 2 ? 2 : 1, Desc = "" };
            user.Icon = r.Files.TryGetValue("iconfile", out var f) && f.Data.Length > 0 ? S.Upload(f) : Img("u" + user.Uid);
            S.Users.Add(user);
            return Ok(Session(user, "注册成功"), "注册成功");
        });
        A($"{T},{U}", "/user/mydata", (r, u) => Ok(Profile(u, u)));
        A(T, "/user/edit_userinfo", (r, u) =>
        {
            var name = Text(r, "uname");
            if (Int(r["uid"]) != u.Uid) return Err("只能修改自己的资料");
            if (name == null) return Err("昵称不能为空");
            if (S.Users.Exists(x => x.Uname == name && x != u)) return Err("昵称已被使用");
            (u.Uname, u.Desc) = (name, r["desc"] ?? u.Desc);
            if (Int(r["gender"]) is 1 or 2) u.Gender = Int(r["gender"]);
            if (Text(r, "icon") is { } icon) u.Icon = icon;
            return Done("修改成功");
        });
        A(T, "/user/uploadicon", Upload);
        A(T, "/user/uploadimg", Upload);
        P(U, "/profile/info", r =>
        {
            if (S.User(Int(r["uid"])) is not { } u) return Err("用户不存在");
            var me = Me(r);
            return Ok(new { userinfo = Profile(u, me), is_myself = me == u ? 1 : 0, ifStar = me != null && S.Has("follow", me.Uid, u.Uid + "") ? 1 : 0 });
        });
        P(U, "/profile/ting", r => Page(r, Kind("ting").Where(i => i.Uid == Int(r["uid"])), Frag));
        P(U, "/profile/article", r => Page(r, Kind("article").Where(i => i.Uid == Int(r["uid"])), Frag));
        P(U, "/profile/follow", r => Page(r, S.Keys("follow", Int(r["uid"])).Select(k => S.User(int.Parse(k))).Where(x => x != null), x => UI(x, Me(r))));
        P(U, "/profile/fans", r =>
        {
            var me = Me(r);
            if (me != null && me.Uid == Int(r["uid"])) S.Seen[me.Uid + "/friend"] = S.Now();
            return Page(r, S.Rels.Where(x => x.Kind == "follow" && x.Key == Int(r["uid"]) + "").OrderByDescending(x => x.T).Select(x => S.User(x.Uid)), x => UI(x, me));
        });
        P(U, "/pub/hotuser", r => Page(r, S.Users.Where(u => Mine(u, r["type"] == "17" ? "article" : "ting") > 0)
            .OrderByDescending(u => S.Count("follow", u.Uid + "")).ThenBy(u => u.Uid), u => UI(u, Me(r))));
        A(U, "/attention/follow", (r, u) => Follow(r, u, true));
        A(U, "/attention/unfollow", (r, u) => Follow(r, u, false));
        A(U, "/user/feed", (r, u) => Page(r, S.Items.Where(i => i.Uid == u.Uid || S.Has("follow", u.Uid, i.Uid + "")).OrderByDescending(i => i.T), Frag, 7));
        P(U, "/user/fav", r =>
        {
            var who = Int(r["uid"]) > 0 ? S.User(Int(r["uid"])) : Me(r);
            if (who == null) return Err(Int(r["uid"]) > 0 ? "用户不存在" : "请先登录");
            var favs = S.Keys("fav", who.Uid).Select(S.Find).Where(i => i != null).ToList();
            var tings = favs.Where(i => i.Kind == "ting").ToList();
            var posts = favs.Except(tings).ToList();
            return Page(r, r["type"] == "17" ? tings : posts, Frag, 20, new { postsTotal = posts.Count, tingTotal = tings.Count });
        });

        // ---- likes, favourites, comments, search ----
        A(T, "/attitude/like", (r, u) => S.Find(r["contentid"]) is not { } i ? Err("内容不存在")
            : !S.Link("like", u.Uid, i.Cid) ? Err("已经赞过了") : Ok(new { msg = "赞+1", total = i.Like + S.Count("like", i.Cid) }, "赞+1"));
        A(T, "/fav/add", (r, u) => S.Find(r["contentid"]) is not { } i ? Err("内容不存在")
            : !S.Link("fav", u.Uid, i.Cid) ? Err("已经收藏过了") : Ok(new { msg = "收藏成功", total = S.Count("fav", i.Cid) }, "收藏成功"));
        A(T, "/fav/del", (r, u) => !S.Unlink("fav", u.Uid, r["contentid"] ?? "") ? Err("还没有收藏")
            : Ok(new { msg = "已取消收藏", total = S.Count("fav", r["contentid"]) }, "已取消收藏"));
        A(T, "/attitude/iflikefav", (r, u) => Ok(new { fav = S.Has("fav", u.Uid, r["contentid"]) ? 1 : 0, like = S.Has("like", u.Uid, r["contentid"]) ? 1 : 0 }));
        P($"{T},{TE}", "/comment/getnew", r => Page(r, Comments(r["contentid"]), Fc));
        A($"{T},{TE}", "/comment/add", (r, u) =>
        {
            var text = Text(r, "content");
            if (text == null) return Err("评论内容不能为空");
            if (Owner(r["contentid"]) == 0) return Err("内容不存在");
            var re = S.Comments.Find(c => c.Id == r["recid"] && c.Cid == r["contentid"]);
            S.Comments.Add(new Comment { Id = S.NewId("c"), Cid = r["contentid"], Uid = u.Uid, Text = text, Recid = re?.Id, Reuid = re?.Uid ?? 0, T = S.Now() });
            return Done("评论成功");
        });
        P(R, "/comment/get_albumcmt", r => Page(r, Comments(r["albumid"]), Fc));
        A(T, "/messagebox/comment", (r, u) =>
        {
            var list = Received(u).ToList();
            S.Seen[u.Uid + "/comment"] = S.Now();
            return Page(r, list, Cm);
        });
        A(T, "/comment/delreceive", (r, u) => Received(u).FirstOrDefault(c => c.Id == r["commentid"]) is { } c && S.Comments.Remove(c) ? Done("删除成功") : Err("评论不存在"));
        P(T, "/search/get", r =>
        {
            // No keyword finds nothing: an empty page, as every list answers.
            var k = Text(r, "keyword");
            bool Hit(string s) => k != null && s?.Contains(k, StringComparison.OrdinalIgnoreCase) == true;
            return r["type"] == "user" ? Page(r, S.Users.Where(u => Hit(u.Uname) || Hit(u.Desc)), u => UI(u))
                : Page(r, Kind(r["type"] == "ting" ? "ting" : "article").Where(i => Hit(i.Title) || Hit(i.Text)), Frag);
        });

        // ---- messages ----
        A(T, "/messagebox/list", (r, u) =>
        {
            object Box(string kind, IEnumerable<long> times)
            {
                var seen = S.Seen.GetValueOrDefault(u.Uid + "/" + kind);
                var l = times.ToList();
                return new { @new = l.Count(t => t > seen), total = l.Count };
            }
            return Ok(new
            {
                comment = Box("comment", Received(u).Select(c => c.T)),
                attitude = Box("attitude", S.Rels.Where(x => x.Kind == "like" && Owner(x.Key) == u.Uid).Select(x => x.T)),
                friend = Box("friend", S.Rels.Where(x => x.Kind == "follow" && x.Key == u.Uid + "").Select(x => x.T)),
                message = Box("message", []),
                notice = Box("notice", S.Notices.Where(n => n.Uid == u.Uid).Select(n => n.T))
            });
        });
        A(T, "/messagebox/notify", (r, u) =>
        {
            var list = S.Notices.Where(n => n.Uid == u.Uid).OrderByDescending(n => n.T).ToList();
            S.Seen[u.Uid + "/notice"] = S.Now();
            return Page(r, list, n => new { @goto = n.Goto, direct = n.Direct, url = n.Url, content = n.Content, addtime = Fmt(n.T) }, 20,
                new { sendUserInfo = UI(S.User(list.FirstOrDefault()?.From ?? 0)) });
        });
        P(T, "/pub/screen_newimg", r => Ok(S.Screen));

        // ---- ting ----
        P(T, "/ting/recommend", r => Page(r, Kind("ting").Where(t => r["notoday"] != "1" || t.T < new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds()), Ting1, 25));
        P(T, "/ting/radio", r => Page(r, S.Radios, RadioView, 25));
        P(T, "/ting/radio_detail", r => S.Radios.Find(x => x.Radioid == r["radioid"]) is { } d
            ? Page(r, Kind("ting").Where(t => t.Radio == d.Radioid), Ting1, 25, new { radioInfo = RadioView(d) }) : Err("电台不存在"));
        P(T, "/ting/category", r => Page(r, S.Channels, c => new { type = c.Type, name = c.Name, desc = c.Desc,
            coverimg = Kind("ting").FirstOrDefault(t => t.Channel == c.Type) is { } t ? Img("ting" + t.Id) : Img("channel" + c.Type) }, 100));
        P(T, "/ting/category_detail", r => S.Channels.Exists(c => c.Type == r["type"])
            ? Page(r, Kind("ting").Where(t => t.Channel == r["type"]), Ting2, 25) : Err("频道不存在"));

        // ---- timeline fragments and drafts (https) ----
        P(TE, "/timeline/list", r => Page(r, Kind("note").Where(i => Int(r["addtime"]) <= 0 || i.T < Int(r["addtime"])), Frag, 20, new { total = Kind("note").Count() }));
        A(TE, "/timeline/add", (r, u) =>
        {
            var text = Text(r, "content");
            if (text == null) return Err("写点什么吧");
            if (text.Length > 300) return Err("不能超过300字");
            if (Text(r, "color") is { } c && !Regex.IsMatch(c, "^c[1-6]$")) return Err("心情不正确");
            var n = new Item { Kind = "note", Cid = S.NewId("n"), Uid = u.Uid, Text = text, Color = Text(r, "color"), Img = Text(r, "firstimage"), T = S.Now() };
            S.Items.Add(n);
            return Ok(Frag(n), "发布成功");
        });
        A(TE, "/timeline/del", DeleteNote);
        P(TE, "/profile/timeline", r => S.User(Int(r["uid"])) == null ? Err("用户不存在") : Page(r, Kind("note").Where(i => i.Uid == Int(r["uid"])), Frag));
        A(TE, "/user/draft", (r, u) => Page(r, S.Drafts.Where(d => d.Uid == u.Uid).OrderByDescending(d => d.T), Draft));
        A(TE, "/draft/del", (r, u) => S.Drafts.RemoveAll(d => d.Draftid == r["draftid"] && d.Uid == u.Uid) > 0 ? Done("删除成功") : Err("草稿不存在"));
        A(TE, "/draft/ios_submit", (r, u) =>
        {
            var d = S.Drafts.Find(x => x.Draftid == r["draftid"] && x.Uid == u.Uid);
            if (d == null && Text(r, "draftid") != null) return Fail("草稿不存在");
            if (d == null) S.Drafts.Add(d = new Draft { Draftid = S.NewId("d"), Uid = u.Uid });
            (d.Title, d.Content, d.Fromid, d.Postsfrom, d.Contentid, d.Copyright, d.T) = (r["title"], r["content"], r["fromid"], r["postsfrom"], r["contentid"], Int(r["copyright"]), S.Now());
            return Ok(d.Draftid, "保存成功");
        });

        // ---- writing (https) ----
        P(W, "/article/writing_new", r => Ok(S.Write));
        P(W, "/article/latest", r => Page(r, r["sort"] == "hot" ? Kind("article").OrderByDescending(Score) : Kind("article"), Frag));
        P(W, "/article/info", r => S.Find(r["contentid"]) is { Kind: "article" } a && ++a.View > 0 ? Ok(Frag(a)) : Err("文章不存在"));
        A(W, "/article/ios_add", (r, u) =>
        {
            string title = Text(r, "title"), text = Text(r, "content");
            if (title == null || text == null) return Err("标题和内容不能为空");
            var a = S.Find(Text(r, "contentid") ?? S.Drafts.Find(d => d.Draftid == r["draftid"] && d.Uid == u.Uid)?.Contentid);
            if (a != null && (a.Kind != "article" || a.Uid != u.Uid)) return Err("没有权限");
            if (a == null) S.Items.Add(a = new Item { Kind = "article", Cid = S.NewId("a"), Uid = u.Uid, T = S.Now() });
            (a.Title, a.Text, a.Postsfrom, a.Fromid) = (title, text, r["postsfrom"], r["fromid"]);
            S.Drafts.RemoveAll(d => d.Draftid == r["draftid"] && d.Uid == u.Uid);
            return Ok(new { msg = "发表成功", errcode = "0", contentid = a.Cid }, "发表成功");
        });
        A(W, "/draft/create", (r, u) =>
        {
            var d = new Draft { Draftid = S.NewId("d"), Uid = u.Uid, Fromid = r["fromid"], Postsfrom = r["postsfrom"], Title = "", Content = "", T = S.Now() };
            S.Drafts.Add(d);
            return Ok(new { msg = "创建成功", draftid = d.Draftid }, "创建成功");
        });
        A(W, "/article/del", (r, u) => S.Find(r["contentid"]) is not { Kind: "article" } a ? Err("文章不存在") : a.Uid != u.Uid ? Err("没有权限") : Remove(a));

        // ---- reading ----
        P(R, "/read/recommend", r => Page(r, Kind("article").Where(a => a.Rec), ReadItem, 25));
        P(R, "/read/category", r => Page(r, S.ReadCategories, c => new { type = Int(c.Type), name = c.Name, desc = c.Desc, coverimg = Img("rc" + c.Type),
            isnew = Kind("article").FirstOrDefault(a => a.Cat + "" == c.Type) is { } a && a.T > DateTimeOffset.UtcNow.AddDays(-7).ToUnixTimeSeconds(), picurl = Img("rcpic" + c.Type) }, 100));
        P(R, "/read/category_detail", r => Page(r, Kind("article").Where(a => a.Cat == Int(r["type"])), ReadItem, 25));
        P(R, "/read/album", r => Page(r, S.Albums, AlbumView, 6));
        P(R, "/read/album_detail", r => S.Albums.Find(a => a.Albumid == r["albumid"]) is not { } al ? Err("文集不存在") : Ok(new
        {
            albumInfo = AlbumView(al),
            article_list = al.Articles.Select(S.Find).Where(a => a != null).Select((a, n) => new { number = n + 1, title = a.Title, contentid = a.Cid, addtime_f = Fmt(a.T), isnew = false })
        }));
        P(R, "/read/livinglab", r => Page(r, Kind("article").Where(a => a.Lab), Frag, 25));

        // ---- groups ----
        P(T, "/group/group_index", r => Ok(new { hotGroup = HotGroups().Take(4).Select(GroupView), hotTopic = Kind("topic").OrderByDescending(Score).Take(5).Select(Topic) }));
        P(T, "/group/group_list", r => Page(r, HotGroups(), GroupView));
        P(T, "/group/posts_hotlist", r => Page(r, r["sort"] == "hot" ? Kind("topic").OrderByDescending(Score) : Kind("topic"), Topic));
        P(T, "/group/posts_info", r =>
        {
            if (S.Find(r["contentid"]) is not { Kind: "topic" } p) return Err("话题不存在");
            p.View++;
            var o = JObject.FromObject(Topic(p));
            o["contentHtml"] = Html(p.Text);
            o["groupInfo"] = JObject.FromObject(GroupView(S.Groups.Find(g => g.Groupid == p.Group)));
            return Ok(new { topicInfo = o });
        });
        P(T, "/group/posts_comment", r =>
        {
            var l = Comments(r["contentid"]);
            return Page(r, r["sort"] == "asc" ? l.Reverse() : l, Cm);
        });
        P(T, "/group/group_info", r => GroupResult(r, true));
        P(T, "/group/posts_list", r => GroupResult(r, true));
        P(T, "/group/group_detail", r => GroupResult(r, false));
        A(T, "/group/member_add", (r, u) => !S.Groups.Exists(g => g.Groupid == r["groupid"]) ? Err("小组不存在")
            : S.Link("member", u.Uid, r["groupid"]) ? Done("加入成功") : Err("已经是小组成员"));
        A(T, "/group/member_del", (r, u) => S.Unlink("member", u.Uid, r["groupid"] ?? "") ? Done("已退出小组") : Err("不是小组成员"));
        A(T, "/group/my_join", (r, u) => Page(r, S.Keys("member", u.Uid).Select(k => S.Groups.Find(g => g.Groupid == k)).Where(g => g != null), GroupView));
        A(T, "/group/my_posts", (r, u) => Page(r, Kind("topic").Where(p => p.Uid == u.Uid), Topic));
        A(T, "/group/my_comment", (r, u) => Page(r, S.Comments.Where(c => c.Uid == u.Uid && S.Find(c.Cid)?.Kind == "topic").OrderByDescending(c => c.T), Cm));
        A(T, "/group/comment_del", (r, u) =>
        {
            var c = S.Comments.Find(x => x.Id == (Text(r, "commentid") ?? r["contentid"]));
            if (c == null) return Err("评论不存在");
            if (c.Uid != u.Uid && Owner(c.Cid) != u.Uid) return Err("没有权限");
            S.Comments.Remove(c);
            return Done("删除成功");
        });
    }

    static object Session(User u, string msg) => new { uid = u.Uid, uname = u.Uname, icon = u.Icon, desc = u.Desc, gender = u.Gender, auth = S.Login(u), msg };

    static object Upload(Req r, User u) => r.Files.TryGetValue("iconfile", out var f) && f.Data.Length > 0
        ? Ok(new { msg = "上传成功", picurl = S.Upload(f) }, "上传成功") : Err("请选择图片");

    static object Follow(Req r, User u, bool on)
    {
        var ids = (r["staruids"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(Int).Where(id => S.User(id) != null).ToList();
        if (ids.Count == 0) return Err("用户不存在");
        if (ids.Contains(u.Uid)) return Err("不能关注自己");
        var changed = ids.Count(id => on ? S.Link("follow", u.Uid, id + "") : S.Unlink("follow", u.Uid, id + ""));
        return changed > 0 ? Done(on ? "关注成功" : "已取消关注") : Err(on ? "已经关注了" : "还没有关注");
    }

    static IEnumerable<Comment> Comments(string cid) => S.Comments.Where(c => c.Cid == cid).OrderByDescending(c => c.T);

    /// <summary>Comments others wrote on the user's content or in reply to the user.</summary>
    static IEnumerable<Comment> Received(User u) => S.Comments.Where(c => c.Uid != u.Uid && (c.Reuid == u.Uid || Owner(c.Cid) == u.Uid)).OrderByDescending(c => c.T);

    static object DeleteNote(Req r, User u) => S.Find(r["contentid"]) is not { Kind: "note" } n ? Err("碎片不存在") : n.Uid != u.Uid ? Err("没有权限") : Remove(n);

    static object Remove(Item i)
    {
        S.Items.Remove(i);
        S.Comments.RemoveAll(c => c.Cid == i.Cid);
        S.Rels.RemoveAll(x => x.Kind is "like" or "fav" && x.Key == i.Cid);
        return Done("删除成功");
    }

    static object RadioView(Radio d) => new
    {
        radioid = d.Radioid, title = d.Title, desc = d.Desc, coverimg = Img("radio" + d.Radioid), userinfo = UI(S.User(d.Uid)), count = S.Items.Count(t => t.Radio == d.Radioid)
    };

    static IEnumerable<Group> HotGroups() => S.Groups.OrderByDescending(g => S.Count("member", g.Groupid)).ThenBy(g => g.Groupid);

    static object GroupResult(Req r, bool topics)
    {
        if (S.Groups.Find(g => g.Groupid == r["groupid"]) is not { } g) return Err("小组不存在");
        var me = Me(r);
        var list = Kind("topic").Where(p => p.Group == g.Groupid).Skip(Math.Max(0, Int(r["start"]))).Take(Int(r["limit"]) is > 0 and var n ? n : 20);
        return Ok(new { groupInfo = GroupView(g), isMember = me != null && S.Has("member", me.Uid, g.Groupid) ? 1 : 0, topics = topics ? list.Select(Topic).ToList() : null });
    }
}
