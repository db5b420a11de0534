using System;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class EssayAdminTests
	{
		[Fact]
		public void AddAnEssay()
		{
			var browser = new Browser();
			browser.Register("e" + Guid.NewGuid().ToString("N").Substring(0, 10));
			Assert.Contains("随笔分类添加成功", browser.AddEssayCategory("日记"));
			Assert.Contains("随笔添加成功", browser.AddEssay("第一篇", "<p>你好</p>"));
		}
	}
}
