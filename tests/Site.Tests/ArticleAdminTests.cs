/*
 * Drives the blog's article admin pages through a signed-in Browser. Article categories and
 * articles are added, edited, viewed and removed, and each step is checked by the message or
 * markup on the returned page. AddCategory and AddArticle each load the add form before posting to
 * it, and other test classes reuse them.
 */
using System;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class ArticleAdminTests
	{
		const string Admin = "/Blog/Admin/Article/";

		internal static string AddCategory(Browser browser, string name)
		{
			browser.Get(Admin + "Category/Add.aspx");
			// The description is posted with the same text as the name, so the duplicate-name
			// check below depends on the name alone.
			return browser.Post(("name", name), ("description", name), ("addButton", "添加"));
		}

		internal static string AddArticle(Browser browser, string subject)
		{
			browser.Get(Admin + "Add.aspx");
			return browser.Post(("subject", subject), ("content", "<p>" + subject + "</p>"), ("addButton", "添加"));
		}

		[Fact]
		public void ArticlesAndTheirCategoriesAreManaged()
		{
			var browser = new Browser();
			browser.Register(Browser.NewName());
			browser.Get(Admin + "Article.aspx");
			Assert.Contains("当前没有任何分类", browser.Click("添加文章"));
			Assert.Contains("href=\"/Blog/Admin/Article/Category/Add.aspx\"", browser.Html);

			Assert.Contains("文章分类添加成功", AddCategory(browser, "文集"));
			// A second category with the same name is refused with the failure message.
			Assert.Contains("文章分类添加失败", AddCategory(browser, "文集"));
			// The article list page links its categories, so EssayAdminTests.CategoryId works on
			// it.
			var category = EssayAdminTests.CategoryId(browser.Get(Admin + "Article.aspx"), "文集");
			browser.Get(Admin + "Category/Edit.aspx?CategoryID=" + category);
			Assert.Contains("文章分类修改成功", browser.Post(("name", "选集"), ("description", "d"), ("editButton", "修改")));

			// The blog has no essay category: adding an article needs only an article category.
			Assert.Contains("文章添加成功", AddArticle(browser, "长文"));
			AddArticle(browser, "短文");
			var list = browser.Get(Admin + "Article.aspx");
			Assert.Contains("长文 | 选集 |", list);
			// IdAfter takes the first ArticleID link after the "长文 |" row text, so the id belongs
			// to that row and not to 短文.
			var id = EssayAdminTests.IdAfter(list, "长文 |", "ArticleID");
			Assert.Contains("<p>长文</p>", browser.Get(Admin + "View.aspx?ArticleID=" + id));

			browser.Get(Admin + "Edit.aspx?ArticleID=" + id);
			// The edit form must preselect the renamed category's option.
			Assert.Contains("selected=\"selected\" value=\"" + category + "\"", browser.Html);
			Assert.Contains("文章修改成功", browser.Post(("subject", "改过"), ("content", "<p>新的</p>"), ("editButton", "修改")));
			Assert.Contains("<p>新的</p>", browser.Get(Admin + "View.aspx?ArticleID=" + id));

			Assert.Contains("文章删除成功", browser.Remove(Admin + "Remove.aspx?ArticleID=" + id));
			Assert.DoesNotContain("改过", browser.Get(Admin + "Article.aspx"));
			Assert.Contains("短文 |", browser.Html);

			// Removing the category also removes 短文, which was still filed under it.
			Assert.Contains("文章分类删除成功", browser.Remove(Admin + "Category/Remove.aspx?CategoryID=" + category));
			Assert.DoesNotContain("短文", browser.Get(Admin + "Article.aspx"));
		}
	}
}
