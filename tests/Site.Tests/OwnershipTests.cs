/*
 * Checks that one blogger can neither remove nor edit another blog's essays, links, pictures,
 * categories or comments. It also checks that a remove link lacking the session's Key removes
 * nothing. The owner creates one entry of each kind. A second signed-in blogger then requests each
 * remove and edit URL and must land on /Error.aspx, after which the owner's lists must be
 * unchanged.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class OwnershipTests
	{
		const string Admin = "/Blog/Admin/";

		/// <summary>
		/// Takes the first key=number in the page, so each lookup relies on the owner having a
		/// single entry of that kind.
		/// </summary>
		static string Id(string html, string key) => Regex.Match(html, key + "=(\\d+)").Groups[1].Value;

		[Fact]
		public void AnotherBlogsEntriesAreNeitherChangedNorRemoved()
		{
			var owner = new Browser();
			var (blogID, album, _) = LinkPictureAdminTests.NewAlbum(owner);
			LinkPictureAdminTests.Upload(owner, album, "小猫", "cat.png");
			owner.AddEssayCategory("日记");
			owner.AddEssay("原文", "<p>原文</p>");
			owner.Get(Admin + "Href/Category/Add.aspx");
			owner.Post(("name", "朋友"), ("description", "朋友"), ("addButton", "添加"));
			owner.Get(Admin + "Href/Add.aspx");
			owner.Post(("name", "例子"), ("url", "example.com"), ("addButton", "添加"));
			var essay = Id(owner.Get(Admin + "Essay/Essay.aspx"), "EssayID");
			// The same essay list page is searched for the category id of its only essay.
			var essayCategory = Id(owner.Html, "CategoryID");
			var href = Id(owner.Get(Admin + "Href/Href.aspx"), "HrefID");
			var hrefCategory = Id(owner.Html, "CategoryID");
			var picture = Id(owner.Get(Admin + "Picture/Picture.aspx"), "PictureID");
			var visitor = new Browser();
			visitor.Get($"/Blog/View.aspx?BlogID={blogID}&essayID={essay}");
			// A visitor's comment supplies the FeedBackID used in the remove attempt below.
			visitor.Post(("subject", "一条评论"), ("username", "路人"), ("url", "http://example.com/"), ("content", "一条评论"), ("addButton", "提交"));
			var feedBack = Id(owner.Get(Admin + "FeedBack/FeedBack.aspx"), "FeedBackID");

			var other = new Browser();
			other.Register(Browser.NewName());
			other.AddEssayCategory("别家");
			// The other blogger's own Key is read from a remove link on its category list and
			// appended to each remove URL. That way a refusal comes from ownership rather than
			// from a missing Key.
			var key = Regex.Match(other.Get(Admin + "Essay/Category/Category.aspx"), "Key=(\\w+)").Groups[1].Value;
			foreach (var remove in new[] { "Essay/Remove.aspx?EssayID=" + essay, "Essay/Category/Remove.aspx?CategoryID=" + essayCategory,
				"Href/Remove.aspx?HrefID=" + href, "Href/Category/Remove.aspx?CategoryID=" + hrefCategory, "Picture/Remove.aspx?PictureID=" + picture,
				"Picture/Category/Remove.aspx?CategoryID=" + album, "FeedBack/Remove.aspx?FeedBackID=" + feedBack })
			{
				other.Get(Admin + remove + "&Key=" + key);
				Assert.Equal("/Error.aspx", other.Url.AbsolutePath);
			}
			foreach (var edit in new[] { "Essay/Edit.aspx?EssayID=" + essay, "Href/Edit.aspx?HrefID=" + href, "Picture/Edit.aspx?PictureID=" + picture })
			{
				other.Get(Admin + edit);
				// One post carries the fields of all three edit forms: subject and content for
				// essays and pictures, name and url for links.
				other.Post(("subject", "他人改"), ("content", "他人改"), ("name", "他人改"), ("url", "example.org"), ("editButton", "修改"));
				Assert.Equal("/Error.aspx", other.Url.AbsolutePath);
			}
			foreach (var category in new[] { "Essay/Category/Edit.aspx?CategoryID=" + essayCategory, "Href/Category/Edit.aspx?CategoryID=" + hrefCategory,
				"Picture/Category/Edit.aspx?CategoryID=" + album })
			{
				other.Get(Admin + category);
				other.Post(("name", "他人改"), ("description", "他人改"), ("editButton", "修改"));
				Assert.Equal("/Error.aspx", other.Url.AbsolutePath);
			}

			foreach (var (list, text) in new[] { ("Essay/Essay.aspx", "原文 |"), ("Essay/Category/Category.aspx", "日记"), ("Href/Href.aspx", "例子"),
				("Href/Category/Category.aspx", "朋友"), ("Picture/Picture.aspx", "小猫"), ("Picture/Category/Category.aspx", "旅行"), ("FeedBack/FeedBack.aspx", "一条评论") })
			{
				// The owner's lists must still show each original entry and none of the "他人改"
				// text.
				Assert.Contains(text, owner.Get(Admin + list));
				Assert.DoesNotContain("他人改", owner.Html);
			}
		}

		[Fact]
		public void ARemoveLinkWithoutTheSessionsKeyRemovesNothing()
		{
			var browser = new Browser();
			browser.Register(Browser.NewName());
			ArticleAdminTests.AddCategory(browser, "文集");
			ArticleAdminTests.AddArticle(browser, "长文");
			var article = Id(browser.Get(Admin + "Article/Article.aspx"), "ArticleID");
			// There is no Key in this URL, so the request must land on /Error.aspx and the article
			// must stay listed.
			browser.Get(Admin + "Article/Remove.aspx?ArticleID=" + article);
			Assert.Equal("/Error.aspx", browser.Url.AbsolutePath);
			Assert.Contains("长文", browser.Get(Admin + "Article/Article.aspx"));
		}
	}
}
