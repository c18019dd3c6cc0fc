using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// The built site (src/, after dotnet build) copied to a temp folder and started there with start.sh
// on free ports, with a fresh database; ending start.sh's process group ends both servers.
public sealed class Site : IDisposable
{
	public readonly string Root;
	public readonly string Url;
	readonly Process process;

	public Site()
	{
		string repo = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(repo, "start.sh")))
			repo = Path.GetDirectoryName(repo);
		Root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
		Copy(Path.Combine(repo, "src"), Root);
		var listeners = new[] { new TcpListener(IPAddress.Loopback, 0), new TcpListener(IPAddress.Loopback, 0) };
		foreach (var listener in listeners)
			listener.Start();
		int port = ((IPEndPoint)listeners[0].LocalEndpoint).Port, fcgiPort = ((IPEndPoint)listeners[1].LocalEndpoint).Port;
		foreach (var listener in listeners)
			listener.Stop();
		var start = new ProcessStartInfo("setsid", new[] { "bash", Path.Combine(repo, "start.sh") });
		start.Environment["SITE"] = Root;
		start.Environment["PORT"] = port.ToString();
		start.Environment["FCGI_PORT"] = fcgiPort.ToString();
		process = Process.Start(start);
		Url = "http://127.0.0.1:" + port + "/";
		using var client = new HttpClient();
		for (int i = 0; i < 120; i++)
		{
			try
			{
				if (client.GetAsync(Url + "dayrep.aspx").Result.StatusCode == HttpStatusCode.OK)
					return;
			}
			catch (AggregateException)
			{
			}
			Thread.Sleep(500);
		}
		Dispose();
		throw new TimeoutException("start.sh did not serve " + Url);
	}

	static void Copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from))
			if (!file.EndsWith(".mdb"))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		foreach (string dir in Directory.GetDirectories(from))
			if (Path.GetFileName(dir) != "obj")
				Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
	}

	// Rows that no page of the site adds go straight into the database.
	public void Sql(string sql)
	{
		Process.Start("sqlite3", new[] { Path.Combine(Root, "dns.mdb"), sql }).WaitForExit();
	}

	public void Dispose()
	{
		Process.Start("kill", new[] { "-TERM", "--", "-" + process.Id }).WaitForExit();
		process.WaitForExit(10000);
		Directory.Delete(Root, true);
	}
}

// A visitor with a session cookie, who posts a page's form back as a browser does.
public sealed class Browser
{
	readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
	readonly string url;
	public string Page = "";

	public Browser(Site site)
	{
		url = site.Url;
	}

	public HttpResponseMessage Get(string page)
	{
		return Read(client.GetAsync(url + page).Result);
	}

	// Posts the form of the page last read, with its hidden fields and the given ones.
	public HttpResponseMessage Post(string page, params (string Name, string Value)[] fields)
	{
		var data = new Dictionary<string, string>();
		foreach (Match hidden in Regex.Matches(Page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
			data[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
		foreach (var field in fields)
			data[field.Name] = field.Value;
		return Read(client.PostAsync(url + page, new FormUrlEncodedContent(data)).Result);
	}

	// Presses the first submit button whose name starts with prefix and whose caption is text.
	public HttpResponseMessage Click(string page, string prefix, string text, params (string Name, string Value)[] fields)
	{
		string name = Regex.Match(Page, "<input type=\"submit\" name=\"(" + Regex.Escape(prefix) + "[^\"]*)\" value=\"" + text + "\"").Groups[1].Value;
		Assert.NotEqual("", name);
		var all = new List<(string, string)>(fields) { (name, text) };
		return Post(page, all.ToArray());
	}

	HttpResponseMessage Read(HttpResponseMessage response)
	{
		Page = response.Content.ReadAsStringAsync().Result;
		return response;
	}
}
