/*
 * Exercises the site administrator's pages: deleting a blog together with its essays, categories
 * and picture folder; keeping an ordinary blogger off the /Admin pages; and editing the
 * administrator's account and password. The administrator signs in as admin/admin. The password
 * test changes that password and then puts it back, so the other tests can still sign in.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class SiteAdminTests
	{
		[Fact]
		public void AdministratorDeletesABlogWithEverythingItOwns()
		{
			var blogger = new Browser();
			var name = Browser.NewName();
			var blogID = blogger.Register(name);
			blogger.AddEssayCategory("杂记");
			Assert.Contains("随笔添加成功", blogger.AddEssay("要删的随笔", "内容"));
			blogger.Click("请点击这里返回随笔管理");
			blogger.Click("添加链接分类");
			blogger.Post(("name", "友链"), ("description", "友链"), ("addButton", "添加"));
			// Registration creates a picture folder under src/Images/Pictures named by the BlogID.
			var folder = Path.Combine(SiteFixture.Root, "src", "Images", "Pictures", blogID.ToString());
			Assert.True(Directory.Exists(folder));

			var admin = new Browser();
			admin.LogIn("admin", "admin");
			// Takes the blog list's row from this blog's link up to the end of its row.
			var row = Regex.Match(admin.Get("/Admin/Blog.aspx"), "BlogID=" + blogID + "\"[\\s\\S]*?</tr>").Value;
			Assert.Contains(name, row);
			// The administrator's own account is not among the listed blogs.
			Assert.DoesNotContain(">admin<", admin.Html);
			// The quote before the postback target may be a literal quote or the encoded &#39;.
			// The target then runs up to the next quote or ampersand.
			var target = Regex.Match(row, "__doPostBack\\((?:'|&#39;)([^'&]+)").Groups[1].Value;
			Assert.Contains("博客删除成功", admin.PostBack(target));
			Assert.DoesNotContain("BlogID=" + blogID + "\"", admin.Get("/Admin/Blog.aspx"));
			Assert.False(Directory.Exists(folder));

			// the blogger's session still names the blog: its categories are gone
			Assert.DoesNotContain("要删的随笔", blogger.Get("/Blog/Admin/Essay/Essay.aspx"));
			// The add page no longer offers the deleted category.
			Assert.DoesNotContain("杂记", blogger.Get("/Blog/Admin/Essay/Add.aspx"));
			Assert.DoesNotContain("友链", blogger.Get("/Blog/Admin/Href/Category/Category.aspx"));
		}

		[Fact]
		public void OnlyTheAdministratorGetsTheSiteAdminPages()
		{
			var blogger = new Browser();
			blogger.Register(Browser.NewName());
			foreach (var page in new[] { "/Admin/Blog.aspx", "/Admin/EditInfo.aspx", "/Admin/EditPass.aspx" })
			{
				blogger.Get(page);
				// A signed-in blogger is sent to the login page instead.
				Assert.EndsWith("/Login.aspx", blogger.Url.AbsolutePath);
			}
		}

		[Fact]
		public void AdministratorEditsAccountAndPassword()
		{
			var admin = new Browser();
			admin.LogIn("admin", "admin");
			admin.Click("请点击这里返回管理首页");
			admin.Click("修改账户信息");
			Assert.Contains("value=\"admin\"", admin.Html);
			Assert.Contains("账户信息修改成功", admin.Post(("username", "admin"), ("name", "管理员"), ("email", "admin@example.com"),
				("subject", "站点管理"), ("description", "网站管理员"), ("editButton", "修改")));
			Assert.Contains("value=\"站点管理\"", admin.Get("/Admin/EditInfo.aspx"));

			admin.Get("/Admin/EditPass.aspx");
			admin.Post(("oldpassword", "wrong"), ("password", "x"), ("password1", "x"), ("editButton", "修改"));
			Assert.Contains("旧密码错误", admin.Html);
			// A wrong old password ends on the Error page.
			Assert.Contains("/Error.aspx", admin.Url.AbsolutePath);

			// changed, and back again in the same session
			foreach (var (old, password) in new[] { ("admin", "admin2"), ("admin2", "admin") })
			{
				admin.Get("/Admin/EditPass.aspx");
				Assert.Contains("账户信息修改成功", admin.Post(("oldpassword", old), ("password", password), ("password1", password), ("editButton", "修改")));
				// A separate session proves the password now in force.
				Assert.Contains("登录成功", new Browser().LogIn("admin", password));
			}
		}
	}
}
