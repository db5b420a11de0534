/*
 * Renders the blog pages with bUnit against the real DataLoader, whose HttpClient goes through
 * FileHandler, so each request reads a data file from the test output folder. Each test waits for
 * the page's asynchronous load, then checks links, text and markup: post lists, a post's sanitized
 * body and tags, tag order, a tag's posts, and the texts for a missing post and a bad tag index.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using Ganss.Xss;
using Microsoft.Extensions.DependencyInjection;
using MyBlog;
using MyBlog.Pages;
using Xunit;

namespace MyBlog.Tests {

    /// <summary>
    /// Renders the real pages through the real DataLoader over the app's data files.
    /// </summary>
    public class ViewerTests : BunitContext {

        /// <summary>
        /// These are singletons, so one DataLoader serves every component a test renders, and the
        /// tag meta loaded once is reused. The base address gives relative paths such as
        /// data/tags.json a host for FileHandler to strip off.
        /// </summary>
        public ViewerTests() {
            Services.AddSingleton(new HttpClient(new FileHandler()) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddSingleton<DataLoader>();
            Services.AddSingleton(new HtmlSanitizer());
        }

        [Fact]
        public void ListsRecentPosts() {
            var cut = Render<Posts>();
            // Pages fetch their data after the first render, so the assertion is retried until the
            // loaded list appears.
            cut.WaitForAssertion(() => Assert.Equal(
                new[] { "/posts/blazor-start", "/posts/markdown-notes", "/posts/hello-world" },
                cut.FindAll("li a").Select(a => a.GetAttribute("href"))));
            Assert.Contains("2024-02-10", cut.Markup);
        }

        [Fact]
        public void ShowsPostAsSanitizedHtmlWithEditedNoteAndTags() {
            var cut = Render<PostContent>(p => p.Add(x => x.PostFileName, "markdown-notes"));
            // TagLabel draws nothing until the tag meta has loaded, so the test waits on its links
            // rather than trusting the first render.
            cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".post-tags a").Count));
            Assert.Equal("Notes on Markdown", cut.Find("h1").TextContent);
            Assert.Equal("What Markdown gives", cut.Find("h2").TextContent);
            Assert.Equal(3, cut.FindAll("li").Count);
            Assert.Empty(cut.FindAll("script"));
            Assert.StartsWith("(Edited ", cut.Find(".date span").TextContent);
            Assert.Equal("/tags/2", cut.Find(".post-tags a").GetAttribute("href"));

            // A post never changed has no edited note.
            var unedited = Render<PostContent>(p => p.Add(x => x.PostFileName, "hello-world"));
            unedited.WaitForAssertion(() => Assert.Equal("Hello, World", unedited.Find("h1").TextContent));
            Assert.Empty(unedited.FindAll(".date span"));
        }

        [Fact]
        public void MissingPostShowsErrorText() {
            // GetFromJsonAsync throws on the 404 from FileHandler, and the page shows its error
            // text instead.
            var cut = Render<PostContent>(p => p.Add(x => x.PostFileName, "no-such-post"));
            cut.WaitForAssertion(() => Assert.Contains("The post does not exist", cut.Markup));
        }

        [Fact]
        public void ListsTagsMostUsedFirst() {
            var cut = Render<Tags>();
            cut.WaitForAssertion(() => Assert.Equal(
                new[] { "dotnet (3)", "life (2)", "markdown (1)" },
                cut.FindAll("p.tag-list").Select(p => p.TextContent)));
            // Sorting is by post count, but each link keeps the tag's position in tags.json:
            // dotnet is listed first, yet its page is /tags/2.
            Assert.Equal("/tags/2", cut.Find("p.tag-list a").GetAttribute("href"));
        }

        [Fact]
        public void ListsPostsOfTag() {
            // Index 1 is the second entry of tags.json, here the life tag.
            var cut = Render<TagContent>(p => p.Add(x => x.TagIndex, 1));
            cut.WaitForAssertion(() => Assert.Equal("From [ life ] Tag", cut.Find("h1").TextContent));
            Assert.Equal(
                new[] { "/posts/blazor-start", "/posts/hello-world" },
                cut.FindAll("li a").Select(a => a.GetAttribute("href")));
        }

        [Fact]
        public void WrongTagIndexSaysSo() {
            // 9 lies past the tag list, so GetTagItem returns a TagInfo with an empty Tag without
            // fetching anything.
            var cut = Render<TagContent>(p => p.Add(x => x.TagIndex, 9));
            cut.WaitForAssertion(() => Assert.Contains("Wrong tag index.", cut.Markup));
        }

        /// <summary>
        /// Serves the data files copied beside the tests, and 404 for any other path.
        /// </summary>
        private class FileHandler : HttpMessageHandler {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token) {
                // The slash is trimmed because Path.Combine would treat a rooted path as absolute
                // and drop the base directory. For example, /data/tags.json maps to data/tags.json
                // beside the test binaries.
                var file = Path.Combine(AppContext.BaseDirectory, request.RequestUri.AbsolutePath.TrimStart('/'));
                return Task.FromResult(File.Exists(file)
                    ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(File.ReadAllText(file), Encoding.UTF8, "application/json") }
                    : new HttpResponseMessage(HttpStatusCode.NotFound));
            }
        }
    }
}
