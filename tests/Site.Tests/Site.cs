using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Site.Tests
{
	/// <summary>
	/// Starts the site with start-site.sh (SQL stand-in on a fresh database, Mono's FastCGI
	/// server, nginx) once for all site tests, and stops it after them.
	/// </summary>
	public class SiteFixture : IDisposable
	{
		public const string BaseUrl = "http://127.0.0.1:8080";
		public static readonly string Root = FindRoot();
		readonly Process process;
		public static readonly string Db = Path.Combine(Path.GetTempPath(), "myblog-test-" + Guid.NewGuid().ToString("N") + ".db");

		public SiteFixture()
		{
			var start = new ProcessStartInfo("bash", new[] { "start-site.sh", Db }) { WorkingDirectory = Root };
			start.Environment["NO_BUILD"] = "1";
			process = Process.Start(start);
			using var client = new HttpClient();
			for (var tries = 0; ; tries++)
			{
				try { client.GetAsync(BaseUrl + "/Success.aspx").Result.EnsureSuccessStatusCode(); return; }
				catch (Exception) when (tries < 300 && !process.HasExited) { Thread.Sleep(500); }
			}
		}

		static string FindRoot()
		{
			var dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "start-site.sh"))) dir = Path.GetDirectoryName(dir);
			return dir;
		}

		/// <summary>
		/// Runs SQL on the site's database file, for what no page sets or shows (an old date, a
		/// counter, a stored password); the values are $0, $1, ….
		/// </summary>
		public static object Sql(string sql, params object[] values)
		{
			using var connection = new SqliteConnection("Data Source=" + Db);
			connection.Open();
			using var command = connection.CreateCommand();
			command.CommandText = sql;
			for (var i = 0; i < values.Length; i++) command.Parameters.AddWithValue("$" + i, values[i]);
			return command.ExecuteScalar();
		}

		public void Dispose()
		{
			Process.Start("kill", process.Id.ToString()).WaitForExit();
			process.WaitForExit(20000);
			File.Delete(Db);
		}
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<SiteFixture> { }

	/// <summary>
	/// A browser's part: keeps the session cookie, follows redirects, and posts a page's form back
	/// with its hidden fields.
	/// </summary>
	public class Browser
	{
		readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };
		public string Html { get; private set; }
		public Uri Url { get; private set; }

		public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(SiteFixture.BaseUrl), path)));

		/// <summary>
		/// Posts the current page's form with its hidden fields and the given fields (a button's
		/// name with its caption to press it).
		/// </summary>
		public string Post(params (string Name, string Value)[] fields) => Post(null, fields);

		/// <summary>
		/// Same as Post, with a file for a file input (multipart form).
		/// </summary>
		public string Post((string Name, string FileName, byte[] Data)? file, params (string Name, string Value)[] fields)
		{
			var values = Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>").Select(m => m.Value)
				.ToDictionary(input => Attribute(input, "name"), input => Attribute(input, "value"));
			foreach (var (name, value) in fields) values[name] = value;
			HttpContent body = new FormUrlEncodedContent(values);
			if (file is var (fileField, fileName, data))
			{
				var multipart = new MultipartFormDataContent();
				foreach (var pair in values) multipart.Add(new StringContent(pair.Value), pair.Key);
				multipart.Add(new ByteArrayContent(data), fileField, fileName);
				body = multipart;
			}
			var action = WebUtility.HtmlDecode(Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action"));
			return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = body });
		}

		/// <summary>
		/// A user name no other test uses.
		/// </summary>
		public static string NewName() => "u" + Guid.NewGuid().ToString("N").Substring(0, 10);

		/// <summary>
		/// Registers a blogger (signed in after it) and gives the new BlogID.
		/// </summary>
		public int Register(string username, string password = "secret")
		{
			Get("/Register.aspx");
			Post(("username", username), ("password", password), ("password1", password), ("name", username),
				("email", username + "@example.com"), ("subject", username + " blog"), ("description", ""), ("RegButton", "注册"));
			return int.Parse(Regex.Match(Html, "BlogID=(\\d+)").Groups[1].Value);
		}

		public string LogIn(string username, string password = "secret")
		{
			Get("/Login.aspx");
			return Post(("username", username), ("password", password), ("loginButton", "登录"));
		}

		public string AddEssayCategory(string name)
		{
			Get("/Blog/Admin/Essay/Category/Add.aspx");
			return Post(("name", name), ("description", name + " 描述"), ("addButton", "添加"));
		}

		/// <summary>
		/// Adds an essay in the blog's first essay category.
		/// </summary>
		public string AddEssay(string subject, string content)
		{
			Get("/Blog/Admin/Essay/Add.aspx");
			return Post(("subject", subject), ("content", content), ("addButton", "添加"));
		}

		/// <summary>
		/// Follows the page's link with this caption, as a click on it does.
		/// </summary>
		public string Click(string caption)
		{
			var link = Regex.Match(Html, "<a href=\"[^\"]*\">" + Regex.Escape(caption) + "</a>", RegexOptions.IgnoreCase);
			Assert.True(link.Success, "no link " + caption + " on " + Url);
			return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url, Attribute(link.Value, "href"))));
		}

		/// <summary>
		/// Opens a remove page as a 删除 link on its list page does, with the key the list puts on
		/// its links.
		/// </summary>
		public string Remove(string path)
		{
			var folder = path.Substring(0, path.LastIndexOf('/'));
			Get(folder + folder.Substring(folder.LastIndexOf('/')) + ".aspx");
			return Get(path + "&Key=" + Regex.Match(Html, "Key=(\\w+)").Groups[1].Value);
		}

		/// <summary>
		/// What a link or button that calls __doPostBack does.
		/// </summary>
		public string PostBack(string target, string argument = "") => Post(("__EVENTTARGET", target), ("__EVENTARGUMENT", argument));

		string Send(HttpRequestMessage request)
		{
			var response = client.SendAsync(request).Result;
			Url = response.RequestMessage.RequestUri;
			Html = response.Content.ReadAsStringAsync().Result;
			Assert.True(response.IsSuccessStatusCode, Url + ": " + (int)response.StatusCode + "\n" + Html);
			return Html;
		}

		static string Attribute(string tag, string name) =>
			WebUtility.HtmlDecode(Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"").Groups[1].Value);
	}
}
