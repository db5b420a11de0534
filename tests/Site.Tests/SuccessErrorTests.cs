/*
 * Checks that the Success and Error pages choose their message from the flag in the query string,
 * and that Error shows the opStr text HTML-encoded instead of rendering it.
 */
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class SuccessErrorTests
	{
		[Fact]
		public void ErrorPageShowsTheFlagAndEncodesTheMessage()
		{
			var html = new Browser().Get("/Error.aspx?flag=register&opStr=%3Cb%3Ex%3C/b%3E");
			Assert.Contains("博客注册失败", html);
			Assert.Contains("&lt;b&gt;x&lt;/b&gt;", html);
		}

		[Fact]
		public void SuccessPageLinksBackToTheEssayList()
		{
			var html = new Browser().Get("/Success.aspx?flag=delessay");
			Assert.Contains("随笔删除成功", html);
			Assert.Contains("href=\"/Blog/Admin/Essay/Essay.aspx\"", html);
		}
	}
}
