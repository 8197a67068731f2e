// Stand-in of the app's servers for running on this machine: pages, images (the store's too), audio, uploads, and Weibo/Douban sign-in and publish.
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace ApiServer;

static partial class Routes
{
    static void Web()
    {
        P("static.telrotec.me", "/*", Files);
        // The store's image host, where the share thumbnail is fetched from.
        P("cdn.marketplaceimages.windowsphone.com", "/*", r => Resp.Bytes(Png(r.Path), "image/png"));

        OAuth("api.weibo.com", "/oauth2/authorize", "/oauth2/access_token", (code, e) => Resp.Json(new { error_code = code, error = e }, 400),
            (token, uid) => new { access_token = token, expires_in = 157679999, remind_in = "157679999", uid });
        P("api.weibo.com", "/2/statuses/update.json", r =>
        {
            static Resp Err(int code, string e) => Resp.Json(new { error_code = code, error = e }, 400);
            var token = r["access_token"] ?? r.H("access_token") ?? r.H("Authorization")?.Replace("OAuth2 ", "");
            var text = r["status"] ?? "";
            if (token == null || S.Tokens.GetValueOrDefault(token) != "api.weibo.com") return Err(21332, "invalid_access_token");
            if (text.Trim().Length == 0) return Err(10016, "miss required parameter (status)");
            if (text.Length > 140) return Err(20012, "text too long, please input text less than 140 characters");
            if (!S.Posted.Add("weibo " + text)) return Err(20019, "repeated weibo text");
            var id = S.Now() * 1000 + S.Posted.Count;
            return new { id, idstr = id + "", text, created_at = DateTime.UtcNow.ToString("r") };
        });

        P("api.weibo.com", "/2/statuses/user_timeline.json", r => S.Tokens.GetValueOrDefault(r["access_token"] ?? "") != "api.weibo.com"
            ? Resp.Json(new { error_code = 21332, error = "invalid_access_token" }, 400) : new { statuses = Statuses("weibo ") });

        OAuth("www.douban.com", "/service/auth2/auth", "/service/auth2/token", (code, e) => Resp.Json(new { msg = e, code = code == 21325 ? 119 : 113 }, 400),
            (token, uid) => new { access_token = token, expires_in = 604800, refresh_token = Guid.NewGuid().ToString("N"), douban_user_id = uid });
        P("api.douban.com", "/shuo/v2/statuses/", r =>
        {
            static Resp Err(int code, string e) => Resp.Json(new { msg = e, code, request = "POST /shuo/v2/statuses/" }, 400);
            var auth = r.H("Authorization") ?? "";
            var text = r["text"] ?? "";
            if (!auth.StartsWith("Bearer ") || S.Tokens.GetValueOrDefault(auth[7..].Trim()) != "www.douban.com") return Err(103, "invalid_access_token");
            if (string.IsNullOrEmpty(r["source"])) return Err(113, "required_parameter_is_missing: source");
            if (text.Trim().Length == 0) return Err(113, "required_parameter_is_missing: text");
            if (text.Length > 140) return Err(1011, "text too long");
            if (!S.Posted.Add("douban " + text)) return Err(1012, "重复的广播");
            return new { id = S.Now() * 1000 + S.Posted.Count, text, created_at = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
        });
        P("api.douban.com", "/shuo/v2/statuses/user_timeline", r => S.Tokens.GetValueOrDefault((r.H("Authorization") ?? "").Replace("Bearer ", "").Trim()) != "www.douban.com"
            ? Resp.Json(new { msg = "invalid_access_token", code = 103 }, 400) : Statuses("douban "));
    }

    /// <summary>What was posted to one site, in order.</summary>
    static object[] Statuses(string site) => S.Posted.Where(p => p.StartsWith(site)).Select(p => new { text = p[site.Length..] }).ToArray();

    /// <summary>Authorization-code sign-in: GET authorize redirects to redirect_uri?code=, POST token exchanges a code issued here (once) for a token.</summary>
    static void OAuth(string host, string authorize, string tokenPath, Func<int, string, Resp> error, Func<string, string, object> grant)
    {
        // This redirects straight back with a new code and shows no sign-in or consent page. The
        // real Weibo and Douban authorize endpoints ask the user to sign in and approve the app
        // first.
        P(host, authorize, r =>
        {
            string client = r["client_id"], uri = r["redirect_uri"];
            if (string.IsNullOrEmpty(client) || string.IsNullOrEmpty(uri) || r["response_type"] != "code") return error(21323, "invalid_request");
            var code = Guid.NewGuid().ToString("N");
            S.Codes[code] = client + " " + uri;
            return new Resp { Status = 302, Location = uri + (uri.Contains('?') ? "&" : "?") + "code=" + code, Type = "text/html" };
        });
        P(host, tokenPath, r =>
        {
            // The client_secret is only checked for being non-empty and is never matched to the
            // client_id. The real Weibo and Douban token endpoints reject a secret that does not
            // belong to the client.
            if (!S.Codes.Remove(r["code"] ?? "", out var bound) || bound != r["client_id"] + " " + r["redirect_uri"]
                || r["grant_type"] != "authorization_code" || string.IsNullOrEmpty(r["client_secret"])) return error(21325, "invalid code");
            var token = Guid.NewGuid().ToString("N");
            // A token issued here stays valid for as long as the process runs, whatever expires_in
            // says. Weibo and Douban reject a token once it has expired.
            S.Tokens[token] = host;
            return grant(token, (2000000000L + Math.Abs(r["client_id"].GetHashCode() % 100000)) + "");
        });
    }

    /// <summary>static.telrotec.me: /img/*.png, /audio/{tingid}.wav, /page/{contentid}.html, /album/{id}.html, /user/{uid}.html, /upload/*.</summary>
    static object Files(Req r)
    {
        var m = Regex.Match(r.Path, @"^/(\w+)/([^/]+?)(\.\w+)?$");
        string dir = m.Groups[1].Value, key = m.Groups[2].Value, ext = m.Groups[3].Value;
        return !m.Success ? Missing(r) : dir switch
        {
            "img" when ext == ".png" => Resp.Bytes(Png(key), "image/png"),
            "audio" when ext == ".wav" && S.Items.Exists(i => i.Kind == "ting" && i.Id == key) => Resp.Bytes(Wav(), "audio/wav"),
            "page" when S.Find(key) is { } i => HtmlPage(i.Title ?? S.User(i.Uid)?.Uname, Html(i.Text)),
            "album" when S.Albums.Find(a => a.Albumid == key) is { } a => HtmlPage(a.Title, Html(a.Desc)
                + string.Concat(a.Articles.Select(S.Find).Where(i => i != null).Select(i => $"<p><a href=\"{PageUrl(i)}\">{WebUtility.HtmlEncode(i.Title)}</a></p>"))),
            "user" when S.User(Int(key)) is { } u => HtmlPage(u.Uname, Html(u.Desc)),
            "upload" when S.Uploads.TryGetValue(key + ext, out var f) => Resp.Bytes(f.Data, f.Type),
            _ => Missing(r)
        };
    }

    static Resp Missing(Req r) => Resp.Json(new { error = "not found", url = r.Host + r.Path }, 404);

    static Resp HtmlPage(string title, string body)
    {
        var t = WebUtility.HtmlEncode(title);
        return Resp.Bytes(Encoding.UTF8.GetBytes($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{t}</title></head><body><h1>{t}</h1>{body}</body></html>"), "text/html; charset=utf-8");
    }

    /// <summary>A 16x16 PNG in a colour chosen by the name: its left half, and the inverse colour its right half.</summary>
    static byte[] Png(string name)
    {
        uint h = 2166136261;
        foreach (var ch in name) h = (h ^ ch) * 16777619;
        var raw = new byte[16 * 49];
        for (var i = 0; i < raw.Length; i++) raw[i] = i % 49 == 0 ? (byte)0 : (byte)((h >> (i % 49 - 1) % 3 * 8) ^ ((i % 49 - 1) / 3 >= 8 ? 0xFF : 0));
        var z = new MemoryStream();
        using (var d = new ZLibStream(z, CompressionLevel.Optimal, true)) d.Write(raw);
        var png = new MemoryStream();
        png.Write([137, 80, 78, 71, 13, 10, 26, 10]);
        void Chunk(string type, byte[] data)
        {
            var c = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(Be((uint)data.Length));
            png.Write(c);
            png.Write(Be(Crc(c)));
        }
        Chunk("IHDR", [.. Be(16), .. Be(16), 8, 2, 0, 0, 0]);
        Chunk("IDAT", z.ToArray());
        Chunk("IEND", []);
        return png.ToArray();
    }

    static byte[] Be(uint v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];

    static uint Crc(byte[] b)
    {
        var c = ~0u;
        foreach (var x in b)
        {
            c ^= x;
            for (var k = 0; k < 8; k++) c = (c >> 1) ^ (0xEDB88320u & (uint)-(int)(c & 1));
        }
        return ~c;
    }

    /// <summary>Three minutes of silence: PCM, 1 kHz, mono, 8 bit.</summary>
    static byte[] Wav()
    {
        const int rate = 1000, size = rate * 180;
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write("RIFF"u8); w.Write(36 + size); w.Write("WAVEfmt "u8); w.Write(16); w.Write((short)1); w.Write((short)1);
        w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8); w.Write("data"u8); w.Write(size); w.Write(Enumerable.Repeat((byte)128, size).ToArray());
        return ms.ToArray();
    }
}
