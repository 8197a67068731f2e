// Stand-in of the app's servers for running on this machine: the proxy ports (absolute-form HTTP, CONNECT + TLS) and HTTP parsing.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace ApiServer;

/// <summary>Starts the stand-in servers on loopback, on the ports named by http_proxy and https_proxy.</summary>
public static class ApiServerHost
{
    static readonly object gate = new();
    static bool started;
    static X509Certificate2 cert;

    /// <summary>Loads data.json, writes the certificate to SSL_CERT_FILE (if set) and returns once both ports accept. A second call does nothing.</summary>
    public static void Start()
    {
        lock (gate)
        {
            if (started) return;
            Routes.Init(Path.Combine(AppContext.BaseDirectory, "data.json"));
            cert = MakeCert();
            var file = Environment.GetEnvironmentVariable("SSL_CERT_FILE");
            if (!string.IsNullOrEmpty(file))
            {
                if (Ours(file)) File.WriteAllText(file, cert.ExportCertificatePem());
                else Console.Error.WriteLine($"ApiServer: SSL_CERT_FILE={file} holds other certificates (a system bundle?); left alone, so TLS to the fake hosts will not validate");
            }
            Listen(Port("http_proxy", 18080));
            Listen(Port("https_proxy", 18443));
            started = true;
        }
    }

    // Only a missing or empty file, or one holding just an earlier certificate of ours, is (over)written.
    static bool Ours(string file)
    {
        if (!File.Exists(file)) return true;
        var pem = File.ReadAllText(file);
        return pem.Trim().Length == 0 || pem.Split("-----BEGIN").Length == 2 && X509Certificate2.CreateFromPem(pem).Subject == Subject;
    }

    const string Subject = "CN=Telrotec ApiServer stand-in";

    static int Port(string name, int fallback)
    {
        var v = Environment.GetEnvironmentVariable(name) ?? Environment.GetEnvironmentVariable(name.ToUpperInvariant());
        return Uri.TryCreate(v, UriKind.Absolute, out var u) ? u.Port : fallback;
    }

    // Self-signed, CA=true so that it is its own root, with a SAN entry for every fake HTTPS host.
    static X509Certificate2 MakeCert()
    {
        using var rsa = RSA.Create(2048);
        var req = new CertificateRequest(Subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var san = new SubjectAlternativeNameBuilder();
        foreach (var h in Routes.TlsHosts) san.AddDnsName(h);
        req.CertificateExtensions.Add(san.Build());
        req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.KeyCertSign, true));
        req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
        using var c = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
        return X509CertificateLoader.LoadPkcs12(c.Export(X509ContentType.Pfx), null);
    }

    static void Listen(int port)
    {
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Run(() =>
        {
            while (true)
                try { var c = l.AcceptTcpClient(); Run(() => Serve(c)); }
                catch (SocketException) { }
        });
    }

    static void Run(ThreadStart f) => new Thread(f) { IsBackground = true }.Start();

    // One connection: requests in absolute form (plain proxying) or, after CONNECT, origin-form requests inside TLS.
    static void Serve(TcpClient client)
    {
        using var c = client;
        try
        {
            Stream s = c.GetStream();
            var rd = new Reader(s);
            string tlsHost = null;
            for (Req r; (r = Req.Read(rd, s, tlsHost)) != null;)
            {
                if (r.Method == "CONNECT" && tlsHost == null)
                {
                    s.Write("HTTP/1.1 200 Connection Established\r\n\r\n"u8);
                    var ssl = new SslStream(s);
                    ssl.AuthenticateAsServer(cert);
                    (s, rd, tlsHost) = (ssl, new Reader(ssl), r.Host);
                    continue;
                }
                Routes.Handle(r).Write(s, r.KeepAlive, r.Method == "HEAD");
                if (!r.KeepAlive) break;
            }
        }
        catch (Exception) { } // the client went away or spoke something else
    }
}

/// <summary>Buffered reads of lines and byte counts from a connection.</summary>
sealed class Reader(Stream s)
{
    readonly byte[] buf = new byte[16384];
    int pos, len;

    bool Fill()
    {
        if (pos < len) return true;
        (pos, len) = (0, s.Read(buf, 0, buf.Length));
        return len > 0;
    }

    public string Line()
    {
        var ms = new MemoryStream();
        while (Fill())
        {
            var b = buf[pos++];
            if (b == '\n') return Encoding.UTF8.GetString(ms.ToArray()).TrimEnd('\r');
            ms.WriteByte(b);
        }
        return ms.Length > 0 ? Encoding.UTF8.GetString(ms.ToArray()) : null;
    }

    public byte[] Bytes(int n)
    {
        var r = new byte[n];
        for (int i = 0, k; i < n; i += k, pos += k)
        {
            if (!Fill()) throw new EndOfStreamException();
            k = Math.Min(n - i, len - pos);
            Buffer.BlockCopy(buf, pos, r, i, k);
        }
        return r;
    }
}

/// <summary>A request: host, path, form fields (query, urlencoded or multipart body) and uploaded files.</summary>
sealed class Req
{
    public string Method, Host, Path;
    public bool KeepAlive;
    public readonly Dictionary<string, string> Headers = new(StringComparer.OrdinalIgnoreCase), Form = new();
    public readonly Dictionary<string, (string Name, byte[] Data)> Files = new();

    public string this[string key] => Form.TryGetValue(key, out var v) ? v : null;
    public string H(string key) => Headers.TryGetValue(key, out var v) ? v : null;

    public static Req Read(Reader rd, Stream s, string tlsHost)
    {
        string line;
        do line = rd.Line(); while (line == "");
        if (line == null) return null;
        var p = line.Split(' ');
        var r = new Req { Method = p[0].ToUpperInvariant() };
        for (string h; !string.IsNullOrEmpty(h = rd.Line());)
            if (h.IndexOf(':') is > 0 and var i) r.Headers[h[..i].Trim()] = h[(i + 1)..].Trim();
        var target = p.Length > 1 ? p[1] : "/";
        var conn = r.H("Connection") ?? r.H("Proxy-Connection");
        r.KeepAlive = p.Length > 2 && p[2] == "HTTP/1.1" ? !"close".Equals(conn, StringComparison.OrdinalIgnoreCase) : "keep-alive".Equals(conn, StringComparison.OrdinalIgnoreCase);
        if (r.Method == "CONNECT") { r.Host = target.Split(':')[0].ToLowerInvariant(); return r; }
        var host = tlsHost ?? r.H("Host");
        if (!target.StartsWith('/') && target.Contains("://"))
        {
            var a = target.IndexOf("://") + 3;
            var b = target.IndexOf('/', a) is >= 0 and var e ? e : target.Length;
            (host, target) = (target[a..b], b < target.Length ? target[b..] : "/");
        }
        r.Host = host?.Split(':')[0].ToLowerInvariant();
        var q = target.IndexOf('?');
        r.Path = q < 0 ? target : target[..q];
        if (q >= 0) ParseForm(target[(q + 1)..], r.Form);
        if (r.H("Expect")?.Contains("100-continue", StringComparison.OrdinalIgnoreCase) == true) s.Write("HTTP/1.1 100 Continue\r\n\r\n"u8);
        byte[] body;
        if (r.H("Transfer-Encoding")?.Contains("chunked", StringComparison.OrdinalIgnoreCase) == true)
        {
            var ms = new MemoryStream();
            for (int n; (n = Convert.ToInt32(rd.Line().Split(';')[0].Trim(), 16)) > 0; rd.Line()) ms.Write(rd.Bytes(n));
            while (rd.Line() is { Length: > 0 }) { } // trailers
            body = ms.ToArray();
        }
        else body = rd.Bytes(int.TryParse(r.H("Content-Length"), out var len) ? len : 0);
        var type = r.H("Content-Type") ?? "";
        if (type.Contains("multipart/form-data", StringComparison.OrdinalIgnoreCase)) ParseMultipart(body, Param(type, "boundary"), r);
        else if (body.Length > 0) ParseForm(Encoding.UTF8.GetString(body), r.Form);
        return r;
    }

    static void ParseForm(string s, Dictionary<string, string> form)
    {
        foreach (var kv in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var i = kv.IndexOf('=');
            form[WebUtility.UrlDecode(i < 0 ? kv : kv[..i])] = i < 0 ? "" : WebUtility.UrlDecode(kv[(i + 1)..]);
        }
    }

    static void ParseMultipart(byte[] body, string boundary, Req r)
    {
        if (string.IsNullOrEmpty(boundary)) return;
        var d = Encoding.ASCII.GetBytes("--" + boundary);
        var all = body.AsSpan();
        for (int i = all.IndexOf(d), next; i >= 0 && !all[(i += d.Length)..].StartsWith("--"u8); i = next)
        {
            if ((next = all[i..].IndexOf(d)) < 0) break;
            next += i;
            var part = all[i..next];
            var sep = part.IndexOf("\r\n\r\n"u8);
            if (sep < 0) continue;
            var data = part[(sep + 4)..];
            if (data.EndsWith("\r\n"u8)) data = data[..^2];
            var cd = Regex.Match(Encoding.UTF8.GetString(part[..sep]), @"(?im)^content-disposition:(.*)$").Groups[1].Value;
            string name = Param(cd, "name"), file = Param(cd, "filename");
            if (name == null) continue;
            if (file != null) r.Files[name] = (file, data.ToArray());
            else r.Form[name] = Encoding.UTF8.GetString(data);
        }
    }

    static string Param(string header, string key)
    {
        var m = Regex.Match(header, $@"(?:^|;)\s*{key}\s*=\s*(?:""([^""]*)""|([^;\s]*))", RegexOptions.IgnoreCase);
        return !m.Success ? null : m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
    }
}

/// <summary>A reply: status, content type, body, and Location for redirects.</summary>
sealed class Resp
{
    public int Status = 200;
    public string Type = "application/json; charset=utf-8", Location;
    public byte[] Body = [];

    public static Resp Json(object o, int status = 200) => new() { Status = status, Body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o)) };
    public static Resp Bytes(byte[] body, string type) => new() { Body = body, Type = type };

    public void Write(Stream s, bool keepAlive, bool head)
    {
        var reason = Status switch { 200 => "OK", 302 => "Found", 400 => "Bad Request", 404 => "Not Found", _ => "Error" };
        var h = $"HTTP/1.1 {Status} {reason}\r\nContent-Type: {Type}\r\nContent-Length: {Body.Length}\r\nConnection: {(keepAlive ? "keep-alive" : "close")}\r\n"
            + (Location == null ? "" : $"Location: {Location}\r\n") + "\r\n";
        s.Write(Encoding.ASCII.GetBytes(h));
        if (!head) s.Write(Body);
        s.Flush();
    }
}
