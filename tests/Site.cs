using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// A temporary copy of the built site, served by host/start.sh on free loopback ports.
public sealed class Site : IDisposable
{
    public readonly string Root;
    public readonly Uri Base;
    readonly Process host;

    public Site()
    {
        var repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "InformationInquiringSystem.csproj"))) repo = Path.GetDirectoryName(repo);
        Root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
        Copy(Path.Combine(repo, "web"), Root);
        File.Copy(Path.Combine(repo, "tests", "site", "ticket.aspx"), Path.Combine(Root, "ticket.aspx"));
        int port = FreePort(), fcgi = FreePort();
        Base = new Uri($"http://127.0.0.1:{port}/");
        var start = new ProcessStartInfo("bash", $"\"{repo}/host/start.sh\" {port} \"{Root}\"") { RedirectStandardOutput = true };
        start.Environment["FCGI_PORT"] = fcgi.ToString();
        host = Process.Start(start);
        using var http = new HttpClient();
        for (int i = 0; ; i++)
        {
            try { if (http.GetAsync(new Uri(Base, "Default.aspx")).Result.StatusCode == HttpStatusCode.OK) break; }
            catch (AggregateException) when (i < 120) { }
            Thread.Sleep(500);
        }
    }

    // Runs a statement on the copy's database with the sqlite3 tool; rows come back one a line, columns split by '|'.
    public string Sql(string sql, string db = "App_Data/InformationInquiringSystem.mdb")
    {
        var p = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(Root, db), sql }) { RedirectStandardOutput = true });
        var rows = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return rows.Trim();
    }

    // A browser-like client; with a user name it first gets the forms ticket from the fixture's page.
    public Client Client(string user = null, string role = null, bool follow = true)
    {
        var c = new Client(Base, follow);
        if (user != null) c.Get($"ticket.aspx?user={user}&role={role}");
        return c;
    }

    public void Dispose()
    {
        host.Kill(true);
        host.WaitForExit();
        Directory.Delete(Root, true);
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

public record Page(HttpStatusCode Status, string Html, Uri Url, Uri Location);

public sealed class Client
{
    readonly HttpClient http;

    public Client(Uri baseUri, bool follow)
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = follow }) { BaseAddress = baseUri };
    }

    public Page Get(string url) => Read(http.GetAsync(url).Result);

    // Posts the page's form back as a browser would: its hidden and text fields, selected options and
    // checked boxes, the given fields over them; a button by its name, a link button through __EVENTTARGET;
    // a file as (field, file name, content).
    public Page Post(Page page, string button = null, Dictionary<string, string> fields = null, string target = null,
        (string field, string name, byte[] data) file = default)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(page.Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
        {
            string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
            if (name == null || type == "submit" || type == "image" || type == "file" || type == "button") continue;
            if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, @"\bchecked\b")) continue;
            form[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(page.Html, @"<select\b[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[1].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase).Select(o => o.Value).ToList();
            var chosen = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) form[Attr(m.Value, "name")] = Attr(chosen, "value");
        }
        foreach (Match m in Regex.Matches(page.Html, @"<textarea\b[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            form[Attr(m.Value, "name")] = WebUtility.HtmlDecode(m.Groups[1].Value).TrimStart('\n');
        form["__EVENTTARGET"] = target ?? "";
        form["__EVENTARGUMENT"] = "";
        if (button != null) form[button] = "x";
        foreach (var f in fields ?? new()) if (f.Value == null) form.Remove(f.Key); else form[f.Key] = f.Value;
        var content = new MultipartFormDataContent();
        foreach (var f in form) content.Add(new StringContent(f.Value), f.Key);
        if (file.field != null) content.Add(new ByteArrayContent(file.data), file.field, file.name);
        return Read(http.PostAsync(page.Url, content).Result);
    }

    static Page Read(HttpResponseMessage r) =>
        new Page(r.StatusCode, r.Content.ReadAsStringAsync().Result, r.RequestMessage.RequestUri, r.Headers.Location);

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, $@"\b{name}\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
        return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
    }
}
