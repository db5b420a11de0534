/*
 * Exercises the essay admin pages of a newly registered blog. Essay categories are added, renamed
 * and removed. Essays are added under a chosen category, then listed, viewed, edited, paged and
 * removed. Removing a category is checked against the home page counters. IdAfter and CategoryId
 * pull ids out of returned list pages and are shared with other test classes. AddEssay loads the
 * add form and then posts to it with a category id.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class EssayAdminTests
	{
		const string Admin = "/Blog/Admin/Essay/";

		static Browser NewBlogger()
		{
			var browser = new Browser();
			browser.Register(Browser.NewName());
			return browser;
		}

		/// <summary>
		/// The id in the first link of the page's kind ("CategoryID", "EssayID", …) after the text.
		/// </summary>
		internal static string IdAfter(string html, string text, string key) =>
			Regex.Match(html, Regex.Escape(text) + "[\\s\\S]*?" + key + "=(\\d+)").Groups[1].Value;

		/// <summary>
		/// Wants the id right before '"&gt;' + name + '&lt;', the markup of a category link whose
		/// text is exactly the name. The name is escaped so that characters such as '(' match
		/// literally. An empty string comes back when no link matches.
		/// </summary>
		internal static string CategoryId(string html, string name) =>
			Regex.Match(html, "CategoryID=(\\d+)\">" + Regex.Escape(name) + "<").Groups[1].Value;

		static string AddEssay(Browser browser, string subject, string categoryID)
		{
			browser.Get(Admin + "Add.aspx");
			return browser.Post(("subject", subject), ("content", "<p>" + subject + "</p>"), ("categoryID", categoryID), ("addButton", "添加"));
		}

		[Fact]
		public void CategoriesAreAddedEditedAndRemovedAndADuplicateNameIsRefused()
		{
			var browser = NewBlogger();
			Assert.Contains("随笔分类添加成功", browser.AddEssayCategory("甲"));
			// A second category named 甲 is refused.
			Assert.Contains("随笔分类添加失败", browser.AddEssayCategory("甲"));
			browser.AddEssayCategory("乙");
			var id = CategoryId(browser.Get(Admin + "Essay.aspx"), "甲");

			browser.Get(Admin + "Category/Edit.aspx?CategoryID=" + id);
			Assert.Contains("value=\"甲\"", browser.Html);
			// Renaming 甲 to 乙, which already exists, fails, so the form is loaded again before the
			// next try.
			Assert.Contains("随笔分类修改失败", browser.Post(("name", "乙"), ("description", "d"), ("editButton", "修改")));
			browser.Get(Admin + "Category/Edit.aspx?CategoryID=" + id);
			Assert.Contains("随笔分类修改成功", browser.Post(("name", "丙"), ("description", "d"), ("editButton", "修改")));
			// The category list shows the name and description separated by " | ".
			Assert.Contains("丙 | d", browser.Get(Admin + "Category/Category.aspx"));

			Assert.Contains("随笔分类删除成功", browser.Remove(Admin + "Category/Remove.aspx?CategoryID=" + id));
			Assert.DoesNotContain("丙", browser.Get(Admin + "Category/Category.aspx"));
		}

		[Fact]
		public void AnEssayIsAddedListedViewedEditedAndRemoved()
		{
			var browser = NewBlogger();
			browser.AddEssayCategory("日记");
			browser.AddEssayCategory("游记");
			// 游记 is chosen over the first-added 日记, so the later checks show that the posted
			// category was kept.
			var category = CategoryId(browser.Get(Admin + "Essay.aspx"), "游记");
			Assert.Contains("随笔添加成功", AddEssay(browser, "第一篇", category));
			var list = browser.Get(Admin + "Essay.aspx");
			Assert.Contains("第一篇 | 游记 |", list);
			var id = IdAfter(list, "第一篇 |", "EssayID");
			Assert.Contains("<p>第一篇</p>", browser.Get(Admin + "View.aspx?EssayID=" + id));

			browser.Get(Admin + "Edit.aspx?EssayID=" + id);
			// The edit form preselects the essay's category.
			Assert.Contains("selected=\"selected\" value=\"" + category + "\"", browser.Html);
			Assert.Contains("随笔修改成功", browser.Post(("subject", "改过"), ("content", "<p>新的</p>"), ("editButton", "修改")));
			Assert.Contains("<p>新的</p>", browser.Get(Admin + "View.aspx?EssayID=" + id));

			Assert.Contains("随笔删除成功", browser.Remove(Admin + "Remove.aspx?EssayID=" + id));
			Assert.DoesNotContain("改过", browser.Get(Admin + "Essay.aspx"));
		}

		[Fact]
		public void TheListPagesAndFiltersByCategory()
		{
			var browser = NewBlogger();
			browser.AddEssayCategory("甲");
			browser.AddEssayCategory("乙");
			var list = browser.Get(Admin + "Essay.aspx");
			string a = CategoryId(list, "甲"), b = CategoryId(list, "乙");
			// This gives 12 essays: 甲1 to 甲11, then 乙1 last.
			for (var i = 1; i <= 11; i++) AddEssay(browser, "甲" + i, a);
			AddEssay(browser, "乙1", b);

			// The list spans 2 pages. Page 1 lacks 甲1 and page 2 lacks 甲3, which fits 10 per page,
			// newest first: page 1 holds 乙1 and 甲11 down to 甲3, and page 2 holds 甲2 and 甲1. The "
			// |" after each subject keeps 甲1 from matching 甲10 or 甲11.
			Assert.Contains("共2页", browser.Get(Admin + "Essay.aspx"));
			Assert.DoesNotContain("甲1 |", browser.Html);
			browser.PostBack("pager", "2");
			Assert.Contains("甲1 |", browser.Html);
			Assert.DoesNotContain("甲3 |", browser.Html);

			browser.Get(Admin + "Essay.aspx?CategoryID=" + b);
			Assert.Contains("乙1 |", browser.Html);
			// Without " |", this check also rules out 甲10 and 甲11, so no 甲 essay from the other
			// category slips into the filtered list.
			Assert.DoesNotContain("甲1", browser.Html);
		}

		[Fact]
		public void RemovingACategoryRemovesItsEssaysAndLowersTheEssayCount()
		{
			var browser = new Browser();
			var blogID = browser.Register(Browser.NewName());
			browser.AddEssayCategory("甲");
			browser.AddEssayCategory("乙");
			var list = browser.Get(Admin + "Essay.aspx");
			string a = CategoryId(list, "甲"), b = CategoryId(list, "乙");
			AddEssay(browser, "甲一", a);
			AddEssay(browser, "甲二", a);
			AddEssay(browser, "乙一", b);

			// Removing 甲 also removes both of its essays.
			Assert.Contains("随笔分类删除成功", browser.Remove(Admin + "Category/Remove.aspx?CategoryID=" + a));
			list = browser.Get(Admin + "Essay.aspx");
			Assert.DoesNotContain("甲", list);
			Assert.Contains("乙一 |", list);
			var home = browser.Get("/Blog/Blog.aspx?BlogID=" + blogID);
			// Three essays less the two removed leaves 1. No comments were posted, so the comment
			// count is 0.
			Assert.Contains("<span id=\"header_essayCount\">1</span>", home);
			Assert.Contains("<span id=\"header_feedBackCount\">0</span>", home);
		}

		[Fact]
		public void AddingAnEssayWithNoCategoryLeadsToAddingOne()
		{
			var browser = NewBlogger();
			browser.Get(Admin + "Essay.aspx");
			// With no essay category, the add-essay link leads to a notice with a link to the
			// category add form.
			Assert.Contains("当前没有任何分类", browser.Click("添加随笔"));
			Assert.Contains("href=\"/Blog/Admin/Essay/Category/Add.aspx\"", browser.Html);
		}
	}
}
