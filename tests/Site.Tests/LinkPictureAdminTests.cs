/*
 * Covers link and link category admin and the photo album pages. A picture upload is stored as
 * three PNG files in a per-blog, per-album folder under the site's src/Images/Pictures; it is then
 * shown, replaced, paged and removed. Non-image and missing uploads are refused. NewAlbum
 * registers a blogger, creates one album and returns its ids along with the folder where the files
 * are expected. Upload posts the bundled PNG bytes under a chosen file name, and Widths reads each
 * stored file's width straight from its bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Site.Tests
{
	[Collection("site")]
	public class LinkPictureAdminTests
	{
		// A grey 600x300 PNG: wider than ImageResizeWidth (500), so both copies are resized.
		internal static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAlgAAAEsCAAAAAA6VpJKAAACHElEQVR42u3SMQ0AAAzDsEIv9KKY9tgQoqRwIBJgLIyFscBYGAtjgbEwFsYCY2EsjAXGwlgYC4yFsTAWGAtjYSwwFsbCWGAsjIWxwFgYC2OBsTAWxgJjYSyMBcbCWBgLjIWxMBYYC2NhLDAWxsJYYCyMhbHAWBgLY4GxMBbGAmNhLIwFxsJYGAuMhbEwFhgLY2EsMBbGwlhgLIyFscBYGAtjgbEwFsYCY2EsjAXGwlgYC2OBsTAWxgJjYSyMBcbCWBgLjIWxMBYYC2NhLDAWxsJYYCyMhbHAWBgLY4GxMBbGAmNhLIwFxsJYGAuMhbEwFhgLY2EsMBbGwlhgLIyFscBYGAtjgbEwFsYCY2EsjAXGwlgYC4yFsTAWGAtjYSwwFsbCWGAsjIWxwFgYC2OBsTAWxgJjYSyMBcbCWBgLjIWxMBbGAmNhLIwFxsJYGAuMhbEwFhgLY2EsMBbGwlhgLIyFscBYGAtjgbEwFsYCY2EsjAXGwlgYC4yFsTAWGAtjYSwwFsbCWGAsjIWxwFgYC2OBsTAWxgJjYSyMBcbCWBgLjIWxMBYYC2NhLDAWxsJYYCyMhbHAWBgLY4GxMBbGAmNhLIwFxsJYGAuMhbEwFhgLY2EsjCUBxsJYGAuMhbEwFhgLY2EsMBbGwlhgLIyFscBYGAtjgbEwFsYCY2EsjAXGwlgYC4yFsTAWGAtjYSwwFsbCWGAsjIWxwFj8G9JTpJIE0cmmAAAAAElFTkSuQmCC");

		/// <summary>
		/// Gives the first number after key= anywhere in the page, or an empty string if there is
		/// none.
		/// </summary>
		static string Id(string html, string key) => Regex.Match(html, key + "=(\\d+)").Groups[1].Value;

		internal static string Upload(Browser b, string album, string subject, string fileName)
		{
			b.Get("/Blog/Admin/Picture/Add.aspx");
			// The file goes in the "image" field under the given name. The bytes are always the
			// same PNG, so calls differ only in the file name and its extension.
			return b.Post(("image", fileName, Png), ("subject", subject), ("categoryID", album), ("addButton", "添加"));
		}

		// Widths of the o_, t_, r_ files in an album's folder, read from the PNG header.
		static int[] Widths(string folder) => new[] { "o_", "t_", "r_" }.Select(prefix =>
			Directory.GetFiles(folder, prefix + "*.png").Select(f => File.ReadAllBytes(f)).Select(d => d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19]).Single()).ToArray();

		internal static (int BlogID, string Album, string Folder) NewAlbum(Browser b)
		{
			var blogID = b.Register(Browser.NewName());
			b.Get("/Blog/Admin/Default.aspx");
			b.Click("添加相册");
			Assert.Contains("相册添加成功", b.Post(("name", "旅行"), ("description", "旅行照片"), ("addButton", "添加")));
			var album = Id(b.Get("/Blog/Admin/Picture/Category/Category.aspx"), "CategoryID");
			// The expected folder is src/Images/Pictures/<BlogID>/<album id> under
			// SiteFixture.Root.
			return (blogID, album, Path.Combine(SiteFixture.Root, "src", "Images", "Pictures", blogID.ToString(), album));
		}

		[Fact]
		public void LinksAndLinkCategories()
		{
			var b = new Browser();
			b.Register(Browser.NewName());
			b.Get("/Blog/Admin/Href/Category/Add.aspx");
			Assert.Contains("链接分类添加成功", b.Post(("name", "朋友"), ("description", "朋友们"), ("addButton", "添加")));
			var category = Id(b.Get("/Blog/Admin/Href/Category/Category.aspx"), "CategoryID");
			b.Click("添加链接");
			Assert.Contains("链接添加成功", b.Post(("name", "例子"), ("url", "example.com"), ("categoryID", category), ("addButton", "添加")));
			Assert.Contains("http://example.com", b.Get("/Blog/Admin/Href/Href.aspx?CategoryID=" + category));

			// The HrefID is read from the link list just loaded.
			b.Get("/Blog/Admin/Href/Edit.aspx?HrefID=" + Id(b.Html, "HrefID"));
			Assert.Contains("链接修改成功", b.Post(("name", "例子二"), ("url", "example.org"), ("categoryID", category), ("editButton", "修改")));
			Assert.Contains("http://example.org", b.Get("/Blog/Admin/Href/Href.aspx"));

			b.Get("/Blog/Admin/Href/Category/Edit.aspx?CategoryID=" + category);
			Assert.Contains("链接分类修改成功", b.Post(("name", "好友"), ("description", "好友们"), ("editButton", "修改")));
			Assert.Contains("好友", b.Get("/Blog/Admin/Href/Category/Category.aspx"));

			Assert.Contains("链接删除成功", b.Remove("/Blog/Admin/Href/Remove.aspx?HrefID=" + Id(b.Get("/Blog/Admin/Href/Href.aspx"), "HrefID")));
			Assert.DoesNotContain("example.org", b.Get("/Blog/Admin/Href/Href.aspx"));
			Assert.Contains("链接分类删除成功", b.Remove("/Blog/Admin/Href/Category/Remove.aspx?CategoryID=" + category));
			Assert.DoesNotContain("好友", b.Get("/Blog/Admin/Href/Category/Category.aspx"));
		}

		[Fact]
		public void PictureIsUploadedShownEditedAndRemoved()
		{
			var b = new Browser();
			var (blogID, album, folder) = NewAlbum(b);
			Assert.True(Directory.Exists(folder), folder);

			Assert.Contains("照片添加成功", Upload(b, album, "小猫", "cat.png"));
			// Widths reads the big-endian width in bytes 16 to 19 of each PNG, the IHDR width
			// field. For example, 600 is 0x258, read as 2 << 8 | 0x58. Here the original copy
			// keeps 600, the thumbnail is 120 wide and the resized copy is 500. Single() fails if
			// a prefix matches no file or more than one.
			Assert.Equal(new[] { 600, 120, 500 }, Widths(folder));
			var thumb = Regex.Match(b.Get("/Blog/Admin/Picture/Picture.aspx"), "src=\"(/Images/Pictures/[^\"]*/t_[^\"]*)\"").Groups[1].Value;
			// The thumbnail's URL path, joined to src, must name the same file that sits in the
			// album folder.
			Assert.Equal(Path.Combine(folder, Path.GetFileName(thumb)), Path.Combine(SiteFixture.Root, "src") + thumb);
			var picture = Id(b.Html, "PictureID");
			Assert.Contains(thumb, b.Get($"/Blog/Photo.aspx?BlogID={blogID}&CategoryID={album}"));
			// The picture view page shows the resized r_ copy and the original o_ copy, whose
			// names match the thumbnail's apart from the prefix.
			Assert.Contains(thumb.Replace("/t_", "/r_"), b.Get($"/Blog/View2.aspx?BlogID={blogID}&PictureID={picture}"));
			Assert.Contains(thumb.Replace("/t_", "/o_"), b.Html);

			Thread.Sleep(1100); // the files are named by the second
			b.Get("/Blog/Admin/Picture/Edit.aspx?PictureID=" + picture);
			// Editing with a new file replaces all three copies: there is still one of each, and
			// the old thumbnail name is gone.
			Assert.Contains("照片修改成功", b.Post(("image", "cat2.png", Png), ("subject", "大猫"), ("editButton", "修改")));
			Assert.Equal(new[] { 600, 120, 500 }, Widths(folder));
			Assert.DoesNotContain(Path.GetFileName(thumb), Directory.GetFiles(folder).Select(Path.GetFileName));

			Assert.Contains("照片删除成功", b.Remove("/Blog/Admin/Picture/Remove.aspx?PictureID=" + picture));
			// Removing the picture leaves the album folder empty.
			Assert.Empty(Directory.GetFiles(folder));
		}

		[Fact]
		public void OtherFileTypesAreRefused()
		{
			var b = new Browser();
			var (_, album, folder) = NewAlbum(b);
			// A .txt name is refused and nothing is written to the folder.
			Assert.DoesNotContain("照片添加成功", Upload(b, album, "文本", "notes.txt"));
			Assert.Empty(Directory.GetFiles(folder));
			Assert.DoesNotContain("PictureID=", b.Get("/Blog/Admin/Picture/Picture.aspx"));

			// nor is a picture added with no file
			b.Get("/Blog/Admin/Picture/Add.aspx");
			Assert.DoesNotContain("照片添加成功", b.Post(("subject", "空"), ("categoryID", album), ("addButton", "添加")));
			Assert.DoesNotContain("PictureID=", b.Get("/Blog/Admin/Picture/Picture.aspx"));
		}

		[Fact]
		public void PagerCountsPicturesAndAlbumRemovalTakesThem()
		{
			var b = new Browser();
			var (_, album, folder) = NewAlbum(b);
			// There are 9 uploads. With 2 pages and one picture on page 2, the first page holds 8.
			for (var i = 0; i < 9; i++) Upload(b, album, "图" + i, "p.png");
			Assert.Contains("共2页", b.Get("/Blog/Admin/Picture/Picture.aspx"));
			b.PostBack("pager", "2");
			Assert.Single(Regex.Matches(b.Html, "View.aspx\\?PictureID="));

			Assert.Contains("相册删除成功", b.Remove("/Blog/Admin/Picture/Category/Remove.aspx?CategoryID=" + album));
			// Removing the album deletes its folder along with the pictures.
			Assert.False(Directory.Exists(folder));
			Assert.DoesNotContain("PictureID=", b.Get("/Blog/Admin/Picture/Picture.aspx"));
		}
	}
}
