using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class BlogPagesTests
	{
		/// <summary>
		/// A new blog (signed in) with one essay category; gives the BlogID.
		/// </summary>
		static int NewBlog(Browser browser, string name = null)
		{
			var blogID = browser.Register(name ?? "b" + Guid.NewGuid().ToString("N").Substring(0, 10));
			browser.AddEssayCategory("日记");
			return blogID;
		}

		static int EssayID(Browser browser, int blogID, string subject)
		{
			browser.Get("/Blog/Blog.aspx?BlogID=" + blogID);
			return int.Parse(Regex.Match(browser.Html, "essayID=(\\d+)[^<]*>" + subject + "<").Groups[1].Value);
		}

		[Fact]
		public void ViewingAnEssayCountsAViewAndTakesAComment()
		{
			var browser = new Browser();
			var blogID = NewBlog(browser);
			browser.AddEssay("看雨", "<p>雨天</p>");
			var essayID = EssayID(browser, blogID, "看雨");
			var visitor = new Browser();
			visitor.Get("/Blog/View.aspx?BlogID=" + blogID + "&essayID=" + essayID);
			Assert.Contains("<p>雨天</p>", visitor.Html);
			Assert.Contains("阅读(<span id=\"lbl_view\">0</span>)", visitor.Html);
			visitor.Get("/Blog/View.aspx?BlogID=" + blogID + "&essayID=" + essayID);
			Assert.Contains("阅读(<span id=\"lbl_view\">1</span>)", visitor.Html);

			visitor.Post(("subject", "re:看雨"), ("username", "路人"), ("url", "http://example.com/"), ("content", "写得好"), ("addButton", "提交"));
			Assert.Contains("写得好", visitor.Html);
			Assert.Contains("<a href=\"http://example.com/\" target=\"_blank\">路人</a>", visitor.Html);
			Assert.Contains("评论(<span id=\"lbl_feedback\">1</span>)", visitor.Html);
			Assert.Contains("阅读(<span id=\"lbl_view\">2</span>)", visitor.Html);
		}
	}
}
