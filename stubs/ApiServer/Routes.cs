// Stand-in of the app's servers for running on this machine: route table, reply helpers and the JSON views of the models.
using System.Net;
using Newtonsoft.Json.Linq;

namespace ApiServer;

static partial class Routes
{
    public const string Static = "http://static.telrotec.me";
    const string T = "api.telrotec.me", TE = "api.telrotec.example", R = "api.readapp.example", U = "api.radioapp.example", W = "api.writing-app.example";
    public static readonly string[] TlsHosts = [T, TE, R, U, W, "static.telrotec.me", "api.weibo.com", "api.douban.com", "www.douban.com"];
    static readonly Dictionary<string, Func<Req, object>> table = new();
    static Store S;

    public static void Init(string dataFile)
    {
        S = Store.Load(dataFile);
        Api();
        Web();
    }

    /// <summary>Dispatches by host + path (or the host's "/*" route); unknown -> 404. One request at a time touches the state.</summary>
    public static Resp Handle(Req r)
    {
        if (!table.TryGetValue(r.Host + r.Path, out var f) && !table.TryGetValue(r.Host + "/*", out f))
            return Resp.Json(new { error = "not found", url = r.Host + r.Path }, 404);
        try
        {
            object o;
            lock (S) o = f(r);
            return o as Resp ?? Resp.Json(o);
        }
        catch (Exception e) { return Resp.Json(new { result = 0, msg = e.Message }, 500); }
    }

    static void P(string hosts, string path, Func<Req, object> f)
    {
        foreach (var h in hosts.Split(',')) table[h + path] = f;
    }

    /// <summary>A route acting for the signed-in user: without a valid auth it answers "请先登录".</summary>
    static void A(string hosts, string path, Func<Req, User, object> f) => P(hosts, path, r => Auth(r, u => f(r, u)));
    static object Auth(Req r, Func<User, object> f) => Me(r) is { } u ? f(u) : Err("请先登录");
    static User Me(Req r) => r["auth"] is { Length: > 0 } a && S.Sessions.TryGetValue(a, out var id) ? S.User(id) : null;

    static object Ok(object data, string msg = "ok") => new { result = 1, msg, data };
    static object Done(string msg) => Ok(new { msg, errcode = "0" }, msg);
    static object Fail(string msg) => new { result = 0, msg };
    // The app shows Data.Msg of a failed call, so errors carry it there too, with an empty list for a list call.
    static object Err(string msg) => new { result = 0, msg, data = new { msg, errcode = "1", list = new object[0] } };

    /// <summary>One page of a list by start/limit: {list, total} plus extra keys (which may override total).</summary>
    static object Page<X>(Req r, IEnumerable<X> all, Func<X, object> view, int limit = 20, object extra = null)
    {
        var l = all.ToList();
        var d = new JObject
        {
            ["list"] = JArray.FromObject(l.Skip(Math.Max(0, Int(r["start"]))).Take(Int(r["limit"]) is > 0 and var n ? n : limit).Select(view)),
            ["total"] = l.Count
        };
        if (extra != null) d.Merge(JObject.FromObject(extra));
        return Ok(d);
    }

    static int Int(string s) => int.TryParse(s, out var v) ? v : 0;
    static string Text(Req r, string key) => r[key]?.Trim() is { Length: > 0 } v ? v : null;
    public static string Img(string name) => $"{Static}/img/{name}.png";
    static string Fmt(long t) => DateTimeOffset.FromUnixTimeSeconds(t).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
    static string PageUrl(Item i) => $"{Static}/page/{i.Cid}.html";
    /// <summary>A paragraph a line; a line that is a web address becomes a link to it.</summary>
    static string Html(string text) => string.Concat((text ?? "").Split('\n').Select(WebUtility.HtmlEncode)
        .Select(p => p.StartsWith("http://") ? $"<p><a href=\"{p}\">{p}</a></p>" : $"<p>{p}</p>"));

    // ---- views: the JSON shapes of the app's models ----

    static object UI(User u, User me = null) => u == null ? null : new
    {
        uid = u.Uid, uname = u.Uname, icon = u.Icon, desc = u.Desc, gender = u.Gender,
        ifStar = me != null && S.Has("follow", me.Uid, u.Uid + ""), about_url = $"{Static}/user/{u.Uid}.html"
    };

    static object Profile(User u, User me)
    {
        var o = JObject.FromObject(UI(u, me));
        o.Merge(JObject.FromObject(new
        {
            coverimg = Img("cover" + u.Uid), fans = S.Rels.Count(x => x.Kind == "follow" && x.Key == u.Uid + ""), star = S.Keys("follow", u.Uid).Count(),
            tingNum = Mine(u, "ting"), articleNum = Mine(u, "article"), timelineNum = Mine(u, "note"),
            favPostsNum = S.Keys("fav", u.Uid).Count(k => S.Find(k)?.Kind == "article"), favTingNum = S.Keys("fav", u.Uid).Count(k => S.Find(k)?.Kind == "ting")
        }));
        return o;
    }

    static int Mine(User u, string kind) => S.Items.Count(i => i.Uid == u.Uid && i.Kind == kind);
    static IEnumerable<Item> Kind(string kind) => S.Items.Where(i => i.Kind == kind).OrderByDescending(i => i.T);
    static object Counters(Item i) => new { like = i.Like + S.Count("like", i.Cid), comment = S.Comments.Count(c => c.Cid == i.Cid), fav = S.Count("fav", i.Cid), view = i.View };

    static object Play(Item t)
    {
        string url = PageUrl(t), pic = t.Img ?? Img("ting" + t.Id), text = $"{t.Title} —— {S.User(t.Uid)?.Uname}";
        return new
        {
            title = t.Title, imgUrl = pic, musicUrl = $"{Static}/audio/{t.Id}.wav", tingid = t.Id, ting_contentid = t.Cid,
            userinfo = UI(S.User(t.Uid)), authorinfo = UI(S.User(t.Author)), webview_url = url,
            sharepic = pic, sharetext = text, shareurl = url, shareinfo = new { title = t.Title, pic, text, url }
        };
    }

    static object Ting1(Item t)
    {
        var d = DateTimeOffset.FromUnixTimeSeconds(t.T).ToLocalTime();
        return new { addtime_f = new { month = d.Month + "", day = d.Day + "" }, playInfo = Play(t) };
    }

    static object Ting2(Item t) => new { addtime_f = Fmt(t.T), playInfo = Play(t) };

    /// <summary>A Fragment: type 17 ting, 1 article, 2 timeline note, 5 recommended topic (ctype 24).</summary>
    static object Frag(Item i)
    {
        bool ting = i.Kind == "ting", article = i.Kind == "article";
        var from = ting ? S.Radios.Find(x => x.Radioid == i.Radio)?.Title : article ? S.ReadCategories.Find(c => c.Type == i.Cat + "")?.Name : null;
        return new
        {
            contentid = i.Cid, type = TypeOf(i), ctype = i.Kind == "topic" ? 24 : 0,
            title = i.Title, content = i.Text, html = article ? Html(i.Text) : null, sharetext = i.Title ?? i.Text, shareurl = PageUrl(i),
            webview_url = PageUrl(i), userinfo = UI(S.User(i.Uid)), userinfos = new[] { UI(S.User(i.Uid)) }, counterList = Counters(i), addtime = i.T, addtime_f = Fmt(i.T),
            fromInfo = new { name = from }, firstimage = i.Img, timeline_color = i.Color,
            ting_contentid = ting ? i.Cid : null, tingid = i.Id, playInfo = ting ? Play(i) : null
        };
    }

    static int TypeOf(Item i) => i.Kind switch { "ting" => 17, "article" => 1, "note" => 2, _ => 5 };

    static object ReadItem(Item a) => new
    {
        contentid = a.Cid, title = a.Title, content = a.Text, coverimg = Img("article" + a.Cid), userinfo = UI(S.User(a.Uid)),
        addtime_f = Fmt(a.T), webview_url = PageUrl(a), counterList = Counters(a)
    };

    static object AlbumView(Album a) => new
    {
        albumid = a.Albumid, title = a.Title, coverimg = Img("album" + a.Albumid), desc = a.Desc, userinfo = UI(S.User(a.Uid)),
        finish = a.Finish, isnew = false, sharetext = a.Title, shareurl = $"{Static}/album/{a.Albumid}.html"
    };

    static object Fc(Comment c) => new
    {
        contentid = c.Id, userinfo = UI(S.User(c.Uid)), reuserinfo = UI(S.User(c.Reuid)), addtime_f = Fmt(c.T), content = c.Text, ifdel = 0
    };

    static int Owner(string cid) => S.Find(cid)?.Uid ?? S.Albums.Find(a => a.Albumid == cid)?.Uid ?? 0;

    /// <summary>A Comment with the content it belongs to (postsInfo, summary, commentExt).</summary>
    static object Cm(Comment c)
    {
        var i = S.Find(c.Cid);
        var al = S.Albums.Find(a => a.Albumid == c.Cid);
        var owner = S.User(Owner(c.Cid));
        var type = i == null ? 0 : TypeOf(i);
        string title = i?.Title ?? al?.Title, url = i != null ? PageUrl(i) : al != null ? $"{Static}/album/{al.Albumid}.html" : null;
        return new
        {
            contentid = c.Id, userinfo = UI(S.User(c.Uid)), reuserinfo = UI(S.User(c.Reuid)), content = c.Text, addtime_f = Fmt(c.T),
            postsInfo = new { contentid = c.Cid, title },
            summary = new
            {
                type, title, content = i?.Text ?? al?.Desc, uid = owner?.Uid ?? 0, uname = owner?.Uname, icon = owner?.Icon, content_url = url,
                isDel = i == null && al == null, webview_url = url,
                typename = i?.Kind switch { "ting" => "Ting", "article" => "文章", "note" => "碎片", "topic" => "话题", _ => al != null ? "文集" : "" }
            },
            commentExt = new { id = c.Cid, recid = string.IsNullOrEmpty(c.Recid) ? "0" : c.Recid, ctype = type, suid = owner?.Uid ?? 0 }
        };
    }

    static object GroupView(Group g) => new
    {
        groupid = g.Groupid, title = g.Title, icon = Img("group" + g.Groupid), desc = g.Desc, userinfo = UI(S.User(g.Uid)),
        postsNum = S.Items.Count(i => i.Group == g.Groupid), memberNum = S.Count("member", g.Groupid)
    };

    static int Score(Item p) => S.Comments.Count(c => c.Cid == p.Cid) * 2 + p.Like + S.Count("like", p.Cid);

    static object Topic(Item p) => new
    {
        title = p.Title, contentid = p.Cid, userinfo = UI(S.User(p.Uid)), addtime = (int)p.T, addtime_f = Fmt(p.T), content = p.Text,
        counterList = Counters(p), ispic = p.Img != null, isrecommend = p.Rec, ishot = Score(p) >= 6, issong = false, groupid = p.Group
    };

    static object Draft(Draft d) => new
    {
        draftid = d.Draftid, title = d.Title, content = d.Content, copyright = d.Copyright, addtime_f = Fmt(d.T), postsfrom = d.Postsfrom, fromid = d.Fromid, contentid = d.Contentid
    };
}
