/*
 * Drives the Web Forms site through Browser sessions that register, log in, post forms and follow
 * redirects, checking the returned HTML and the final URL. SiteFixture.Sql reads the database
 * directly, which lets the tests check stored passwords. Each test registers its own accounts
 * under names from Browser.NewName.
 */
using System;
using Xunit;

namespace Site.Tests
{
	/// <summary>
	/// Tests in the "site" collection share its fixture, and xUnit runs them one at a time rather
	/// than in parallel with each other.
	/// </summary>
	[Collection("site")]
	public class AccountTests
	{
		[Fact]
		public void RegisterThenLogIn()
		{
			var name = Browser.NewName();
			var browser = new Browser();
			var blogID = browser.Register(name);
			// Register returns the new BlogID, and the success page links to that blog.
			Assert.Contains("博客注册成功", browser.Html);
			Assert.Contains("/Blog/Blog.aspx?BlogID=" + blogID, browser.Html);

			browser.Get("/Logout.aspx");
			browser.LogIn(name);
			Assert.Contains("登录成功", browser.Html);
			Assert.Contains("/Blog/Blog.aspx?BlogID=" + blogID, browser.Html);
		}

		[Fact]
		public void PasswordsAreStoredAsSaltedHashesAndChanged()
		{
			var name = Browser.NewName();
			var browser = new Browser();
			browser.Register(name);
			var other = Browser.NewName();
			new Browser().Register(other);
			// Both accounts were registered the same way. Different stored values, neither equal
			// to the plain "secret", show that the password is not stored as typed.
			var stored = (string)SiteFixture.Sql("select Password from Blog where Username = $0", name);
			Assert.NotEqual("secret", stored);
			Assert.NotEqual(stored, SiteFixture.Sql("select Password from Blog where Username = $0", other));

			browser.Get("/Blog/EditPass.aspx");
			// The change needs the old password and the new one twice. Afterwards only the new one
			// logs in.
			Assert.Contains("密码修改成功", browser.Post(("oldpassword", "secret"), ("password", "new"), ("password1", "new"), ("editButton", "修改")));
			Assert.Contains("登录失败", new Browser().LogIn(name, "secret"));
			Assert.Contains("登录成功", new Browser().LogIn(name, "new"));
		}

		[Fact]
		public void ARegistrationThatFailsValidationIsNotSaved()
		{
			var name = Browser.NewName();
			var browser = new Browser();
			browser.Get("/Register.aspx");
			// password and password1 differ, so validation keeps the form on /Register.aspx. The
			// failed login below shows that no account was made.
			browser.Post(("username", name), ("password", "a"), ("password1", "b"), ("name", "x"), ("email", "x@example.com"), ("RegButton", "注册"));
			Assert.Equal("/Register.aspx", browser.Url.AbsolutePath);
			Assert.Contains("登录失败", new Browser().LogIn(name, "a"));
		}

		[Fact]
		public void ATakenNameIsRefused()
		{
			var name = Browser.NewName();
			new Browser().Register(name);
			var browser = new Browser();
			browser.Get("/Register.aspx");
			browser.Post(("username", name), ("password", "x"), ("password1", "x"), ("name", "x"), ("email", "x@example.com"), ("RegButton", "注册"));
			Assert.Contains("博客注册失败", browser.Html);
			Assert.Contains("对不起，该帐号已被人占用", browser.Html);
		}

		[Fact]
		public void AWrongPasswordFails()
		{
			var name = Browser.NewName();
			new Browser().Register(name);
			var html = new Browser().LogIn(name, "wrong");
			Assert.Contains("登录失败", html);
			Assert.Contains("账户名或密码错误", html);
		}

		[Fact]
		public void TheAdministratorLogsInToTheSiteAdmin()
		{
			var html = new Browser().LogIn("admin", "admin");
			Assert.Contains("登录成功", html);
			Assert.Contains("/Admin/Blog.aspx", html);
		}

		[Fact]
		public void EnterMyBlogRoutesBySessionAndAct()
		{
			var browser = new Browser();
			browser.Get("/EnterMyBlog.aspx");
			Assert.Equal("/Login.aspx", browser.Url.AbsolutePath);

			var blogID = browser.Register(Browser.NewName());
			browser.AddEssayCategory("日记");
			browser.Get("/EnterMyBlog.aspx");
			// Logged in and with no Act, the blogger lands on their own blog page, chosen by
			// BlogID.
			Assert.Equal("/Blog/Blog.aspx?BlogID=" + blogID, browser.Url.PathAndQuery);
			browser.Get("/EnterMyBlog.aspx?Act=1");
			Assert.Equal("/Blog/Admin/Essay/Add.aspx", browser.Url.AbsolutePath);
			// No article category yet: the article add page itself sends the blogger on to add one.
			browser.Get("/EnterMyBlog.aspx?Act=2");
			Assert.Equal("/Error.aspx?flag=noArticleCategory", browser.Url.PathAndQuery);

			browser.Get("/Logout.aspx");
			browser.Get("/EnterMyBlog.aspx");
			// After logout the session no longer holds the blogger, so the request goes back to
			// Login.
			Assert.Equal("/Login.aspx", browser.Url.AbsolutePath);

			browser.LogIn("admin", "admin");
			browser.Get("/EnterMyBlog.aspx");
			// The administrator is routed to the site admin rather than to a blog.
			Assert.Equal("/Admin/Blog.aspx", browser.Url.AbsolutePath);
		}
	}
}
