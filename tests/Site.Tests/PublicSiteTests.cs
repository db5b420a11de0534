/*
 * Exercises the site's public pages through Browser sessions: the home page lists, the header
 * search with its pager, the essay view, and the top lists by views and by comments. Each test
 * creates its own bloggers with unique names through NewBlogger. Other tests share the same
 * database, so assertions key on those names, or on counts read before and after the test adds
 * data.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
	/// <summary>
	/// Tests in one xUnit collection share the SiteFixture-started site and never run in parallel
	/// with each other.
	/// </summary>
	[Collection("site")]
	public class PublicSiteTests
	{
		/// <summary>
		/// Registers a blogger with one essay category, signed in on the browser given.
		/// </summary>
		static (string Name, int BlogID) NewBlogger(Browser browser)
		{
			var name = Browser.NewName();
			var blogID = browser.Register(name);
			// AddEssay posts into the blog's first essay category, so a blog needs one before it
			// can take essays.
			browser.AddEssayCategory("日记");
			return (name, blogID);
		}

		/// <summary>
		/// Reads the number in the span after a label cell; for "随笔：&lt;/td&gt;&lt;td&gt;&lt;span
		/// …&gt;12&lt;/span&gt;" it gives 12. If the label is absent, the group is empty and
		/// int.Parse throws.
		/// </summary>
		static int Count(string html, string label) =>
			int.Parse(Regex.Match(html, label + "：</td><td><span[^>]*>(\\d+)</span>").Groups[1].Value);

		[Fact]
		public void HomeListsTheNewestEssaysWithTheirBloggersAndTheCounts()
		{
			// Taken before anything is added, so the totals below are checked as increases.
			var before = new Browser().Get("/");
			var first = new Browser();
			var second = new Browser();
			var (firstName, firstID) = NewBlogger(first);
			var (secondName, secondID) = NewBlogger(second);
			first.AddEssay("首页一 " + firstName, "<p>甲</p>");
			first.AddEssay("首页二 " + firstName, "<p>乙</p>");
			second.AddEssay("首页三 " + secondName, "<p>丙</p>");

			var html = new Browser().Get("/");
			Assert.Matches("首页三 " + secondName + "</a>\\s*<a href=\"/Blog/Blog.aspx\\?BlogID=" + secondID + "\">" + secondName + "</a>", html);
			Assert.Matches("首页二 " + firstName + "</a>\\s*<a href=\"/Blog/Blog.aspx\\?BlogID=" + firstID + "\">" + firstName + "</a>", html);
			// Newest first: the last essay added must come before the earlier ones.
			Assert.True(html.IndexOf("首页三 ") < html.IndexOf("首页二 ") && html.IndexOf("首页二 ") < html.IndexOf("首页一 "));
			Assert.DoesNotContain("暂无随笔", html);
			// Two new bloggers and three new essays.
			Assert.Equal(Count(before, "博客") + 2, Count(html, "博客"));
			Assert.Equal(Count(before, "随笔") + 3, Count(html, "随笔"));

			// The top-blog list is ranked by essay count.
			var counts = Regex.Matches(html, "</a> \\((\\d+)\\)").Select(m => int.Parse(m.Groups[1].Value)).ToList();
			// The counts must already be in non-increasing order.
			Assert.Equal(counts.OrderByDescending(c => c), counts);
			// Register gives each blog the subject name + " blog", and the first blogger has two
			// essays.
			Assert.Contains("BlogID=" + firstID + "\">" + firstName + " blog</a> (2)", html);
		}

		[Fact]
		public void SearchFromTheHeaderFindsSubjectsAndContentsOfEveryBlogAndPages()
		{
			// The random suffix means only this test's essays can match.
			var key = "雨+" + Guid.NewGuid().ToString("N").Substring(0, 6);
			var first = new Browser();
			var second = new Browser();
			NewBlogger(first);
			NewBlogger(second);
			first.AddEssay("标题有" + key, "<p>无</p>");
			// With these ten content matches and one subject match, a search finds exactly 11
			// essays.
			for (var i = 1; i <= 10; i++)
				second.AddEssay("第" + i + "篇", "<p>内容有" + key + "</p>");

			var browser = new Browser();
			browser.Get("/");
			// The header search control's posted field names; pressing the button leads to the
			// result page.
			var html = browser.Post(("header$search$tbx_key", key), ("header$search$btn_search", "搜索"));
			Assert.Contains("/Main/Result.aspx", browser.Url.ToString());
			Assert.Contains("共有11 项查询结果。", html);
			Assert.Contains("共2页，当前为第1页", html);
			Assert.Contains("第10篇", html);
			// The subject match was added first, so it is the oldest and lands on page 2.
			Assert.DoesNotContain("标题有" + key, html);

			// The same postback the pager's page-2 link makes.
			html = browser.PostBack("pager", "2");
			Assert.Contains("共2页，当前为第2页", html);
			Assert.Contains("标题有" + key, html);
			Assert.DoesNotContain("第10篇", html);

			// Posts from the result page itself; the extra character gives a key no essay
			// contains.
			html = browser.Post(("header$search$tbx_key", key + "无"), ("header$search$btn_search", "搜索"));
			Assert.Contains("共有0 项查询结果。", html);
		}

		/// <summary>
		/// Gives an empty string when the home page does not list the subject.
		/// </summary>
		static string EssayID(Browser browser, string subject) =>
			Regex.Match(browser.Get("/"), "essayID=(\\d+)\">" + subject + "<").Groups[1].Value;

		[Fact]
		public void ViewShowsTheEssay()
		{
			var browser = new Browser();
			var (name, _) = NewBlogger(browser);
			browser.AddEssay("看 " + name, "<p>正文 " + name + "</p>");
			var essayID = EssayID(browser, "看 " + name);

			var html = browser.Get("/Main/View.aspx?essayID=" + essayID);
			Assert.Contains("<h3>看 " + name + "</h3>", html);
			Assert.Contains("<p>正文 " + name + "</p>", html);
		}

		[Fact]
		public void RankingsByViewsAndByComments()
		{
			var browser = new Browser();
			var (name, blogID) = NewBlogger(browser);
			browser.AddEssay("多看 " + name, "<p>甲</p>");
			browser.AddEssay("多评 " + name, "<p>乙</p>");
			var read = "/Blog/View.aspx?BlogID=" + blogID + "&essayID=" + EssayID(browser, "多看 " + name);
			var talked = "/Blog/View.aspx?BlogID=" + blogID + "&essayID=" + EssayID(browser, "多评 " + name);
			// Site total taken before the visitor's three comments.
			var comments = Count(browser.Get("/"), "评论");
			var visitor = new Browser();
			visitor.Get(read);
			visitor.Get(read);
			visitor.Get(read);
			// The comment form is on the current page, the read essay, so it gets one comment
			// after three views.
			visitor.Post(("subject", "re"), ("username", "访客"), ("url", "http://example.com"), ("content", "好"), ("addButton", "提交"));
			visitor.Get(talked);
			visitor.Post(("subject", "re"), ("username", "访客"), ("url", "http://example.com"), ("content", "一"), ("addButton", "提交"));
			visitor.Post(("subject", "re"), ("username", "访客"), ("url", "http://example.com"), ("content", "二"), ("addButton", "提交"));

			var html = visitor.Get("/Main/TopList.aspx");
			Assert.Contains("阅读排行", html);
			// The read essay shows 3 views and 1 comment, and ranks above the other essay, which
			// was viewed once.
			Assert.Matches("多看 " + name + "</a>[^<]*<a[^>]*>" + name + "</a>\\s*阅读\\(3\\) 评论\\(1\\)", html);
			Assert.True(html.IndexOf("多看 " + name) < html.IndexOf("多评 " + name));
			// One comment on the read essay plus two on the other.
			Assert.Equal(comments + 3, Count(html, "评论"));

			// id=1 selects the ranking by comments, where 2 comments beat 1.
			html = visitor.Get("/Main/TopList.aspx?id=1");
			Assert.Contains("评论排行", html);
			Assert.Matches("多评 " + name + "</a>[^<]*<a[^>]*>" + name + "</a>\\s*阅读\\(1\\) 评论\\(2\\)", html);
			Assert.True(html.IndexOf("多评 " + name) < html.IndexOf("多看 " + name));
		}
	}
}
