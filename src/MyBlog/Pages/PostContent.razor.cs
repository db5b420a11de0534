using System;
using System.Net.Http;
using System.Threading.Tasks;
using Ganss.Xss;
using Markdig;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Pagene.Models;

namespace MyBlog.Pages {

    /// <summary>
    /// An component for rendering a post.
    /// </summary>
    [Route("/posts/{PostFileName}")]
    public class PostContent : ComponentBase {

        /// <summary>
        /// The file name of the post to display.
        /// </summary>
        [Parameter]
        public string PostFileName { get; set; }

        /// <summary>
        /// The information of blog post, loaded by the component.
        /// </summary>
        private BlogItem _postInfo;

        private bool _isError;

        /// <summary>
        /// Renders the post, or a loader or error message while it is unavailable.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            // _postInfo stays null both while loading and after a failed load, so _isError decides
            // between the error text and the loader.
            if (_postInfo == null) {
                if (_isError) {
                    builder.AddContent(0, "        ");
                    builder.AddMarkupContent(1, "<p>The post does not exist: maybe it's deleted, or can be something else?</p>\r\n");
                } else {
                    builder.AddContent(2, "        ");
                    builder.OpenComponent<Loader>(3);
                    builder.CloseComponent();
                    builder.AddMarkupContent(4, "\r\n");
                }
                // Stop here so that nothing below reads members of a null _postInfo.
                return;
            }

            // Each Add/Open call uses a fixed sequence number tied to its place in the code, never
            // a runtime count, so the renderer can diff one render against the next.
            builder.AddContent(5, "    ");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "post-content");
            builder.AddMarkupContent(8, "\r\n        ");

            builder.OpenElement(9, "h1");
            builder.AddAttribute(10, "class", "post-title");
            builder.AddContent(11, _postInfo.Title);
            builder.CloseElement();
            builder.AddMarkupContent(12, "\r\n        ");

            builder.OpenElement(13, "p");
            builder.AddAttribute(14, "class", "date");
            builder.AddMarkupContent(15, "\r\n            ");
            builder.AddContent(16, _postInfo.CreationDate);
            builder.AddMarkupContent(17, "\r\n");
            // The "(Edited …)" span is shown only when the two dates differ, so a post that was
            // never changed shows just its creation date.
            if (_postInfo.CreationDate != _postInfo.ModificationDate) {
                builder.AddContent(18, "                ");
                builder.OpenElement(19, "span");
                builder.AddContent(20, "(Edited ");
                builder.AddContent(21, _postInfo.ModificationDate);
                builder.AddContent(22, ")");
                builder.CloseElement();
                builder.AddMarkupContent(23, "\r\n");
            }
            builder.AddContent(24, "        ");
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n        ");

            builder.OpenElement(26, "div");
            builder.AddMarkupContent(27, "\r\n            ");
            // The Markdown is turned into HTML first and sanitized after, because MarkupString
            // puts the string into the page as raw markup with no further escaping.
            var html = Sanitizer.Sanitize(Markdown.ToHtml(_postInfo.Content));
            builder.AddContent(28, new MarkupString(html));
            builder.AddMarkupContent(29, "\r\n        ");
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n\r\n        ");

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "post-tags");
            builder.AddMarkupContent(33, "\r\n            ");
            builder.OpenComponent<TagLabel>(34);
            builder.AddAttribute(35, "Tags", _postInfo.Tags);
            builder.CloseComponent();
            builder.AddMarkupContent(36, "\r\n        ");
            builder.CloseElement();
            builder.AddMarkupContent(37, "\r\n    ");

            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n");
        }

        /// <summary>
        /// Initializes component by invoking <see cref="DataLoader.GetPost(string)"/>.
        /// </summary>
        protected override async Task OnParametersSetAsync() {
            _isError = false;
            try {
                // OnParametersSetAsync runs again whenever PostFileName changes, so moving between
                // posts through the same route reloads the post.
                _postInfo = await this.Loader.GetPost(this.PostFileName);
            } catch (HttpRequestException) {
                // Only HttpRequestException is turned into the error message; any other exception
                // from GetPost propagates out of the lifecycle method. The post shown before is
                // dropped, so the error text takes its place.
                _postInfo = null;
                _isError = true;
            }
        }

        [Inject]
        private HtmlSanitizer Sanitizer { get; set; }

        [Inject]
        private DataLoader Loader { get; set; }
    }
}
