/*
 * Checks the public blog pages and the account pages as visitors and bloggers see them. It covers
 * the home page with its day groups, counters, calendar and side lists, the paged category and
 * month lists, essay and article views with their comments, search, HTML encoding of typed names
 * and refused account edits. NewBlog registers a fresh blogger and files each given essay under a
 * single essay category. Id and Count pull ids and match counts out of the returned HTML with
 * regular expressions. Some tests write to the database through SiteFixture.Sql to set times or
 * counts that the pages cannot set.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class BlogPagesTests
	{
		/// <summary>
		/// A new blog (its blogger signed in) with one essay category and the given essays; gives the BlogID.
		/// </summary>
		static int NewBlog(Browser browser, params string[] essays)
		{
			var blogID = browser.Register(Browser.NewName());
			browser.AddEssayCategory("日记");
			foreach (var subject in essays) browser.AddEssay(subject, "<p>" + subject + " 正文</p>");
			return blogID;
		}

		/// <summary>
		/// Finds the number after key= in the link whose text is exactly the subject. The pattern
		/// wants the closing quote, then any attribute text without '&lt;', then '&gt;' + subject +
		/// '&lt;'. For key "essayID" and subject "看雨", the text essayID=12"&gt;看雨&lt; gives "12".
		/// </summary>
		static string Id(string html, string key, string subject) =>
			Regex.Match(html, key + "=(\\d+)\"[^<]*>" + subject + "<").Groups[1].Value;

		static int Count(string html, string pattern) => Regex.Matches(html, pattern).Count;

		[Fact]
		public void TheBlogHomeGroupsEssaysByDayWithTheSideControls()
		{
			// Essays store the time they are added, so both fall on today.
			var browser = new Browser();
			var blogID = NewBlog(browser, "早上", "晚上");
			browser.Get("/Blog/Admin/Href/Category/Add.aspx");
			browser.Post(("name", "朋友"), ("description", "朋友"), ("addButton", "添加"));
			browser.Get("/Blog/Admin/Href/Add.aspx");
			browser.Post(("name", "例子"), ("url", "example.com"), ("addButton", "添加"));
			browser.Get("/Blog/Admin/Picture/Category/Add.aspx");
			browser.Post(("name", "旅行"), ("description", "旅行"), ("addButton", "添加"));
			var now = DateTime.Now;
			var html = new Browser().Get("/Blog/Blog.aspx?BlogID=" + blogID);
			// Two essays on one day must yield exactly one day heading link, built from today's
			// date with &amp; between the query parts.
			Assert.Equal(1, Count(html, "_times_\\d+\" href=\"Essay.aspx\\?BlogID=" + blogID + "&amp;year=" + now.Year + "&amp;month=" + now.Month + "&amp;day=" + now.Day + "\">" + now.ToString("yyyy-MM-dd") + "<"));
			// Newlines are turned into spaces so that '.' can reach across lines. Either order of
			// the two subjects after the day group is accepted.
			Assert.Matches("_times_.*早上.*晚上|_times_.*晚上.*早上", html.Replace("\n", " "));
			Assert.Contains("<span id=\"header_essayCount\">2</span>", html);
			Assert.Contains("<a href=\"/Login.aspx\">登录</a>", html);
			// The calendar's day link is written with a bare & and no quotes, ending in a space,
			// unlike the day heading above.
			Assert.Contains("<a href=Essay.aspx?BlogID=" + blogID + "&year=" + now.Year + "&month=" + now.Month + "&day=" + now.Day + " ", html);
			Assert.Matches("CategoryID=\\d+\">日记&nbsp;\\(2\\)</a>", html);
			Assert.Contains("Essay.aspx?BlogID=" + blogID + "&Doc=" + now.ToString("yyyy-MM") + "\">" + now.Year + "年" + now.Month + "月", html);
			// Of the side lists this test fills, only article categories got no entry.
			Assert.Contains("暂无分类", html);
			Assert.Matches("<b>朋友</b>\\s*<table[^>]*>\\s*<tr>\\s*<td><a href=\"http://example.com\" target=\"_blank\">例子</a>", html);
			// The album shows a count of 0 because no picture was uploaded to it.
			Assert.Matches("Photo.aspx\\?BlogID=" + blogID + "&CategoryID=\\d+\">旅行&nbsp;\\(0\\)</a>", html);
		}

		[Fact]
		public void NamesAreShownAsTheTextTyped()
		{
			var browser = new Browser();
			var name = Browser.NewName();
			browser.Get("/Register.aspx");
			browser.Post(("username", name), ("password", "secret"), ("password1", "secret"), ("name", "名 & 号"), ("email", name + "@example.com"),
				("subject", "题 & 目"), ("description", "述 & 说"), ("RegButton", "注册"));
			var blogID = int.Parse(Regex.Match(browser.Html, "BlogID=(\\d+)").Groups[1].Value);
			browser.AddEssayCategory("分 & 类");
			browser.Get("/Blog/Admin/Picture/Category/Add.aspx");
			browser.Post(("name", "相 & 册"), ("description", "相册"), ("addButton", "添加"));
			browser.Get("/Blog/Admin/Href/Category/Add.aspx");
			browser.Post(("name", "友 & 邻"), ("description", "友邻"), ("addButton", "添加"));
			browser.Get("/Blog/Admin/Href/Add.aspx");
			browser.Post(("name", "例子"), ("url", "example.com"), ("addButton", "添加"));
			var hrefID = Regex.Match(browser.Get("/Blog/Admin/Href/Href.aspx"), "HrefID=(\\d+)").Groups[1].Value;
			SiteFixture.Sql("update Blog set EssayCount = 1000 where BlogID = $0", blogID);

			// The pages are read by index below: 0 is the blog home, 1 the site root, 2 the link
			// add form, 3 the picture list, 4 the site admin's blog list (read by a second browser
			// signed in as admin) and 5 the link edit form.
			var pages = new[] { "/Blog/Blog.aspx?BlogID=" + blogID, "/", "/Blog/Admin/Href/Add.aspx", "/Blog/Admin/Picture/Picture.aspx" }
				.Select(page => browser.Get(page)).ToList();
			var admin = new Browser();
			admin.LogIn("admin", "admin");
			pages.Add(admin.Get("/Admin/Blog.aspx"));
			pages.Add(browser.Get("/Blog/Admin/Href/Edit.aspx?HrefID=" + hrefID));
			// Each text must appear only in HTML-encoded form. With "&amp;" it must be present,
			// and the raw form must be absent. The raw form cannot hide inside the encoded one,
			// because "amp;" follows the '&' there.
			foreach (var (page, text) in new[] { (0, "题 & 目"), (0, "述 & 说"), (0, "分 & 类"), (0, "相 & 册"), (0, "友 & 邻"), (1, "题 & 目"),
				(2, "友 & 邻"), (2, "题 & 目"), (3, "相 & 册"), (4, "名 & 号"), (5, "友 & 邻") })
			{
				Assert.Contains(text.Replace("&", "&amp;"), pages[page]);
				Assert.DoesNotContain(text, pages[page]);
			}
		}

		[Fact]
		public void TheCalendarLinksTheEssayDaysOfTheMonthShown()
		{
			var browser = new Browser();
			var blogID = NewBlog(browser, "新年");
			// Essays take the time they are added: this one moves to January 2027, and 32 more on
			// two days of it come back in no order of day.
			SiteFixture.Sql("update Essay set [Time] = '2027-01-05 08:00:00' where BlogID = $0", blogID);
			for (var i = 0; i < 32; i++)
				SiteFixture.Sql("insert into Essay([Subject],Content,[Time],[View],FeedBack,CategoryID,BlogID) values('日','日',$0,0,0,0,$1)",
					i % 2 == 0 ? "2027-01-10 08:00:00" : "2027-01-20 08:00:00", blogID);
			browser.Get("/Blog/Blog.aspx?BlogID=" + blogID);
			// The ASP.NET Calendar postback argument "V" followed by a day count from 2000-01-01
			// moves the calendar to that month. From 2000-01-01 to 2027-01-01 there are 27 × 365 +
			// 7 leap days = 9862 days, so the argument is "V9862".
			browser.PostBack("calendar$entryCal", "V" + (new DateTime(2027, 1, 1) - new DateTime(2000, 1, 1)).Days);
			// Day 5 comes from the moved essay, and days 10 and 20 from 16 inserted essays each.
			// Every link ends with a space, as in the calendar markup.
			foreach (var day in new[] { 5, 10, 20 })
				Assert.Contains("Essay.aspx?BlogID=" + blogID + "&year=2027&month=1&day=" + day + " ", browser.Html);
		}

		[Fact]
		public void TheMonthListsCountThisBlogsEntriesOnly()
		{
			var other = new Browser();
			NewBlog(other, "别家一", "别家二");
			ArticleAdminTests.AddCategory(other, "别家");
			ArticleAdminTests.AddArticle(other, "别家文章");
			var browser = new Browser();
			var blogID = NewBlog(browser, "本家");
			ArticleAdminTests.AddCategory(browser, "本家");
			ArticleAdminTests.AddArticle(browser, "本家文章");
			// Each blog owns one essay and one article this month, so both its essay and its
			// article month lists must read (1). The other blog's two essays must not be counted.
			var month = DateTime.Now.ToString("yyyy-MM") + "\">" + DateTime.Now.Year + "年" + DateTime.Now.Month + "月&nbsp;(1)";
			var html = new Browser().Get("/Blog/Blog.aspx?BlogID=" + blogID);
			Assert.Contains("Essay.aspx?BlogID=" + blogID + "&Doc=" + month, html);
			Assert.Contains("Default.aspx?BlogID=" + blogID + "&Doc=" + month, html);
		}

		[Fact]
		public void CategoryAndMonthListsArePaged()
		{
			var browser = new Browser();
			var subjects = new string[11];
			for (var i = 0; i < subjects.Length; i++) subjects[i] = "篇" + i;
			var blogID = NewBlog(browser, subjects);
			var home = browser.Get("/Blog/Blog.aspx?BlogID=" + blogID);
			// The same paging check runs for the first category link and for the first month link
			// on the home page.
			foreach (var link in new[] { "CategoryID=\\d+", "Doc=[\\d-]+" })
			{
				var page = browser.Get("/Blog/" + Regex.Match(home, "Essay.aspx\\?BlogID=" + blogID + "&" + link).Value);
				// With 11 essays, the first page holds 10. The last added, 篇10, is there and the
				// first added, 篇0, is not. Page 2 holds only 篇0.
				Assert.Equal(10, Count(page, "essayID=\\d+\">篇"));
				Assert.Contains(">篇10<", page);
				Assert.DoesNotContain(">篇0<", page);
				page = browser.PostBack("pager", "2");
				Assert.Equal(1, Count(page, "essayID=\\d+\">篇"));
				Assert.Contains(">篇0<", page);
			}
		}

		[Fact]
		public void ViewingAnEssayCountsAViewAndTakesAComment()
		{
			var browser = new Browser();
			var blogID = NewBlog(browser, "看雨");
			// The essay id is read from the essay's link on the blog home page.
			var view = "/Blog/View.aspx?BlogID=" + blogID + "&essayID=" + Id(browser.Get("/Blog/Blog.aspx?BlogID=" + blogID), "essayID", "看雨");
			var visitor = new Browser();
			Assert.Contains("<p>看雨 正文</p>", visitor.Get(view));
			Assert.Contains("阅读(<span id=\"lbl_view\">0</span>)", visitor.Html);
			// The count shown lags by one visit: the first read shows 0, the second 1, and the
			// comment postback below shows 2.
			Assert.Contains("阅读(<span id=\"lbl_view\">1</span>)", visitor.Get(view));

			visitor.Post(("subject", "re:看雨"), ("username", "路人"), ("url", "http://example.com/"), ("content", "写得好"), ("addButton", "提交"));
			Assert.Contains("写得好", visitor.Html);
			Assert.Contains("<a href=\"http://example.com/\" target=\"_blank\">路人</a>", visitor.Html);
			Assert.Contains("评论(<span id=\"lbl_feedback\">1</span>)", visitor.Html);
			// The comment also raises the blog-wide comment counter in the header.
			Assert.Contains("<span id=\"header_feedBackCount\">1</span>", visitor.Html);
			Assert.Contains("阅读(<span id=\"lbl_view\">2</span>)", visitor.Html);

			// Only an http(s) address becomes a link.
			visitor.Get(view);
			visitor.Post(("subject", "re"), ("username", "坏人"), ("url", "javascript:alert(1)"), ("content", "嗯"), ("addButton", "提交"));
			Assert.Contains("嗯", visitor.Html);
			Assert.DoesNotContain("javascript:alert", visitor.Html);
		}

		[Fact]
		public void ACommentWithAnEmptyRequiredFieldIsNotPosted()
		{
			var browser = new Browser();
			var blogID = NewBlog(browser, "空");
			browser.Get("/Blog/View.aspx?BlogID=" + blogID + "&essayID=" + Id(browser.Get("/Blog/Blog.aspx?BlogID=" + blogID), "essayID", "空"));
			// The username is left empty, so the required-field message is expected instead of a
			// posted comment.
			browser.Post(("subject", "re"), ("username", ""), ("url", "http://example.com/"), ("content", "无名"), ("addButton", "提交"));
			Assert.Contains("请输入姓名", browser.Html);
			// Reloading the same URL shows the comment count still at 0 and no trace of the
			// content.
			Assert.Contains("评论(<span id=\"lbl_feedback\">0</span>)", browser.Get(browser.Url.PathAndQuery));
			Assert.DoesNotContain("无名", browser.Html);
		}

		[Fact]
		public void ViewingAnArticleCountsAViewAndTakesAComment()
		{
			var browser = new Browser();
			var blogID = browser.Register(Browser.NewName());
			ArticleAdminTests.AddCategory(browser, "技术");
			ArticleAdminTests.AddArticle(browser, "长文");
			var home = browser.Get("/Blog/Blog.aspx?BlogID=" + blogID);
			// The article list is reached through the first article category link (Default.aspx)
			// on the home page.
			var list = browser.Get("/Blog/" + Regex.Match(home, "Default.aspx\\?BlogID=" + blogID + "&CategoryID=\\d+").Value);

			var view = "/Blog/View1.aspx?BlogID=" + blogID + "&articleID=" + Id(list, "articleID", "长文");
			Assert.Contains("<p>长文</p>", browser.Get(view));
			// The second read shows 1 because the first read is already counted, the same lag as
			// with essays.
			Assert.Contains("阅读(<span id=\"lbl_view\">1</span>)", browser.Get(view));
			browser.Post(("subject", "re:长文"), ("username", "读者"), ("url", "http://example.com/"), ("content", "受教了"), ("addButton", "提交"));
			Assert.Contains("受教了", browser.Html);
			Assert.Contains("评论(<span id=\"lbl_feedback\">1</span>)", browser.Html);
		}

		[Fact]
		public void SearchListsAndCountsThisBlogsMatchesOnly()
		{
			// Another blog's essay also contains 雨, and it must be neither listed nor counted.
			NewBlog(new Browser(), "别家 大雨");
			var browser = new Browser();
			var blogID = NewBlog(browser, "大雨", "晴天", "小雨");
			browser.Get("/Blog/Blog.aspx?BlogID=" + blogID);
			browser.Post(("search$key", "雨"), ("search$searchbutton", "搜索"));
			// Of the three essays, only 大雨 and 小雨 match, so both the total and the number of essay
			// links are 2.
			Assert.Contains("共有2 项查询结果", browser.Html);
			Assert.Equal(2, Count(browser.Html, "essayID=\\d+\">"));
			Assert.Contains(">大雨<", browser.Html);
			Assert.DoesNotContain("晴天", browser.Html);
		}

		[Fact]
		public void AnAccountEditToATakenNameIsRefused()
		{
			var taken = Browser.NewName();
			new Browser().Register(taken);
			var browser = new Browser();
			browser.Register(Browser.NewName());
			// These clicks follow links from the registration result page to the account edit
			// form.
			browser.Click("请点击这里返回我的首页");
			browser.Click("管理");
			browser.Click("修改账户信息");
			// The username is set to the one already registered by the first browser.
			browser.Post(("username", taken), ("name", "x"), ("email", "x@example.com"), ("entryNum", "10"), ("editButton", "修改"));
			Assert.Contains("账户信息修改失败", browser.Html);
			Assert.Contains("该帐户已被占用", browser.Html);
		}

		[Fact]
		public void APasswordChangeWithAWrongOldPasswordFails()
		{
			var browser = new Browser();
			browser.Register(Browser.NewName());
			browser.Get("/Blog/Admin/Default.aspx");
			browser.Click("修改密码");
			browser.Post(("oldpassword", "wrong"), ("password", "new"), ("password1", "new"), ("editButton", "修改"));
			Assert.Contains("旧密码错误", browser.Html);
		}
	}
}
