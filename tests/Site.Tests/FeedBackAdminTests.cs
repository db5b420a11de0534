/*
 * Posts comments on an essay as a visitor and checks them on the blogger's comment admin pages, on
 * the essay page and on the site admin's blog list. It also checks the counters after a removal
 * and the HTML encoding of typed text. Span reads the text of the element carrying a given id.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class FeedBackAdminTests
	{
		/// <summary>
		/// Captures the text between the element's opening tag and the next '&lt;', so an element
		/// with nested tags yields only the text before them.
		/// </summary>
		static string Span(string html, string id) => Regex.Match(html, "id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;

		[Fact]
		public void CommentsAreListedViewedAndRemovedWithTheirCounters()
		{
			var blogger = new Browser();
			var name = Browser.NewName();
			var blogID = blogger.Register(name);
			blogger.AddEssayCategory("读书");
			blogger.AddEssay("一本书", "<p>书评</p>");
			var essay = $"/Blog/View.aspx?BlogID={blogID}&essayID=" + Regex.Match(blogger.Get("/Blog/Admin/Essay/Essay.aspx"), "EssayID=(\\d+)").Groups[1].Value;

			var visitor = new Browser();
			foreach (var subject in new[] { "第一条评论", "第二条评论" })
			{
				// Each comment is posted from a fresh GET of the essay page.
				visitor.Get(essay);
				visitor.Post(("subject", subject), ("username", "路人"), ("url", "http://example.com"), ("content", subject + "内容"), ("addButton", "发表"));
			}
			Assert.Equal("2", Span(visitor.Get(essay), "lbl_feedback"));

			var list = blogger.Get("/Blog/Admin/FeedBack/FeedBack.aspx");
			Assert.Contains("第一条评论", list);
			Assert.Contains("读书", list);
			// The first comment's id is read from its View.aspx link in the admin list.
			var first = Regex.Match(list, "View.aspx\\?FeedBackID=(\\d+)\">第一条评论").Groups[1].Value;

			var view = blogger.Get("/Blog/Admin/FeedBack/View.aspx?FeedBackID=" + first);
			Assert.Contains("一本书", view);
			// The viewed comment is shown in red, and the essay's other comment is shown with it.
			Assert.Contains("<font color=red>第一条评论</font>", view);
			Assert.Contains("第二条评论内容", view);

			Assert.Contains("评论删除成功", blogger.Remove("/Blog/Admin/FeedBack/Remove.aspx?FeedBackID=" + first));
			Assert.DoesNotContain("第一条评论", blogger.Get("/Blog/Admin/FeedBack/FeedBack.aspx"));
			Assert.Equal("1", Span(visitor.Get(essay), "lbl_feedback"));

			var admin = new Browser();
			admin.LogIn("admin", "admin");
			// The row for this blog is taken up to its closing </tr>, and all whitespace is
			// removed before comparing, so only cell contents and their order matter. After the
			// removal the row reads the username, then 1, 0 and 1.
			var row = Regex.Match(admin.Get("/Admin/Blog.aspx"), "BlogID=" + blogID + "\"[\\s\\S]*?</tr>").Value;
			Assert.Contains($"<td>{name}</td><td>1</td><td>0</td><td>1</td>", Regex.Replace(row, "\\s", ""));
		}

		[Fact]
		public void CommentsAreShownAsTheTextTyped()
		{
			var blogger = new Browser();
			var blogID = blogger.Register(Browser.NewName());
			blogger.AddEssayCategory("读书");
			blogger.AddEssay("一本书", "<p>书评</p>");
			var essay = $"/Blog/View.aspx?BlogID={blogID}&essayID=" + Regex.Match(blogger.Get("/Blog/Admin/Essay/Essay.aspx"), "EssayID=(\\d+)").Groups[1].Value;
			var visitor = new Browser();
			visitor.Get(essay);
			visitor.Post(("subject", "好 & 坏"), ("username", "路 & 人"), ("url", "http://example.com/?a=1&b=2"), ("content", "内 & 容"), ("addButton", "发表"));

			var list = blogger.Get("/Blog/Admin/FeedBack/FeedBack.aspx");
			var view = blogger.Get("/Blog/Admin/FeedBack/View.aspx?FeedBackID=" + Regex.Match(list, "FeedBackID=(\\d+)").Groups[1].Value);
			var texts = new[] { "好 & 坏", "路 & 人", "?a=1&b=2", "内 & 容" };
			// The admin list is checked for the first 3 texts (subject, name and URL query) and
			// the admin view and the essay page for all 4. Each text must appear only with its &
			// encoded as &amp;.
			foreach (var (page, count) in new[] { (list, 3), (view, 4), (visitor.Get(essay), 4) })
				foreach (var text in texts.Take(count))
				{
					Assert.Contains(text.Replace("&", "&amp;"), page);
					Assert.DoesNotContain(text, page);
				}
		}
	}
}
