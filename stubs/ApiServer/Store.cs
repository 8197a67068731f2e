// Stand-in of the app's servers for running on this machine: the in-memory state, seeded from data.json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

class User { public int Uid, Gender; public string Uname, Email, Passwd, Desc, Icon; }
class Cat { public string Type, Name, Desc; }
class Radio { public string Radioid, Title, Desc; public int Uid; }
class Group { public string Groupid, Title, Desc; public int Uid; }
class Album { public string Albumid, Title, Desc; public int Uid, Finish; public List<string> Articles; }
class Comment { public string Id, Cid, Text, Recid; public int Uid, Reuid; public long T; }
class Draft { public string Draftid, Title, Content, Postsfrom, Fromid, Contentid; public int Uid, Copyright = 1; public long T; }
class Notice { public int Uid, From; public string Goto, Direct, Url, Content; public long T; }
class Rel { public string Kind, Key; public int Uid; public long T; }

/// <summary>Any content that can be liked, favourited and commented: kind ting, article, note (timeline fragment) or topic.</summary>
class Item
{
    public string Kind, Cid, Id, Title, Text, Radio, Channel, Group, Color, Img, Postsfrom, Fromid;
    public int Uid, Author, Cat, Like, View;
    public long T;
    public bool Rec, Lab;
}

/// <summary>Everything the servers know. The fields are filled from data.json; later calls change them.</summary>
class Store
{
    public List<User> Users;
    public List<Cat> Channels, ReadCategories;
    public List<Radio> Radios;
    public List<Group> Groups;
    public List<Album> Albums;
    public List<Item> Items;
    public List<Comment> Comments;
    public List<Draft> Drafts;
    public List<Notice> Notices;
    public JToken Write, Screen;
    [JsonProperty("rels")] List<JArray> seedRels; // [kind, uid, key]: follow (key = star uid), member (groupid), like, fav (contentid)
    [JsonIgnore] public List<Rel> Rels;
    [JsonIgnore] public readonly Dictionary<string, int> Sessions = new();
    [JsonIgnore] public readonly Dictionary<string, (string Type, byte[] Data)> Uploads = new();
    [JsonIgnore] public readonly Dictionary<string, long> Seen = new(); // "uid/kind" -> time the user last read that message box
    [JsonIgnore] public readonly Dictionary<string, string> Codes = new(), Tokens = new(); // OAuth codes and tokens of Weibo/Douban
    [JsonIgnore] public readonly HashSet<string> Posted = new();
    long last;
    int seq = 1000;

    public static Store Load(string path)
    {
        var s = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
        s.Rels = s.seedRels.Select(a => new Rel { Kind = (string)a[0], Uid = (int)a[1], Key = (string)a[2] }).ToList();
        s.last = s.Items.Max(i => i.T);
        foreach (var u in s.Users) u.Icon ??= Routes.Img("u" + u.Uid);
        return s;
    }

    /// <summary>Unix seconds, strictly increasing so that lists sorted by time keep their order.</summary>
    public long Now() => last = Math.Max(last + 1, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    public string NewId(string prefix) => prefix + ++seq;

    public User User(int uid) => Users.Find(u => u.Uid == uid);
    public Item Find(string cid) => Items.Find(i => i.Cid == cid);
    public bool Has(string kind, int uid, string key) => Rels.Exists(r => r.Kind == kind && r.Uid == uid && r.Key == key);
    public int Count(string kind, string key) => Rels.Count(r => r.Kind == kind && r.Key == key);
    public IEnumerable<string> Keys(string kind, int uid) => Rels.Where(r => r.Kind == kind && r.Uid == uid).OrderByDescending(r => r.T).Select(r => r.Key);

    /// <summary>Adds the relation; false if it was there already.</summary>
    public bool Link(string kind, int uid, string key)
    {
        if (Has(kind, uid, key)) return false;
        Rels.Add(new Rel { Kind = kind, Uid = uid, Key = key, T = Now() });
        return true;
    }

    /// <summary>Removes the relation; false if it was not there.</summary>
    public bool Unlink(string kind, int uid, string key) => Rels.RemoveAll(r => r.Kind == kind && r.Uid == uid && r.Key == key) > 0;

    public string Login(User u)
    {
        var token = Guid.NewGuid().ToString("N");
        Sessions[token] = u.Uid;
        return token;
    }

    /// <summary>Keeps an uploaded file and returns the URL it is served at.</summary>
    public string Upload((string Name, byte[] Data) f)
    {
        var ext = Path.GetExtension(f.Name ?? "").ToLowerInvariant();
        var name = NewId("f") + (ext is ".png" or ".bmp" or ".gif" ? ext : ".jpg");
        Uploads[name] = (ext switch { ".png" => "image/png", ".bmp" => "image/bmp", ".gif" => "image/gif", _ => "image/jpeg" }, f.Data);
        return $"{Routes.Static}/upload/{name}";
    }
}
