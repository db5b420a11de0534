using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Pagene.Models;

namespace MyBlog.Pages {

    /// <summary>
    /// Component for listing available blog tags.
    /// </summary>
    [Route("/tags")]
    public class Tags : ComponentBase {

        /// <summary>
        /// A <see cref="KeyValuePair{TKey,TValue}"/> containing the tag name and meta representing it.
        /// </summary>
        private IOrderedEnumerable<KeyValuePair<string, TagMeta>> _tags;

        /// <summary>
        /// Renders each tag as a link with its post count, or a loader while tags load.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.AddMarkupContent(0, "<h1>Tags</h1>\r\n\r\n");
            // While the tags load, only the heading and the loader are shown.
            if (this._tags == null) {
                builder.AddContent(11, "        ");
                builder.OpenComponent<Loader>(12);
                builder.CloseComponent();
                builder.AddMarkupContent(13, "\r\n");
                return;
            }

            // Every loop pass reuses sequence numbers 1 to 10. The loader branch uses 11 to 13 so
            // its numbers never collide with the list's.
            foreach (var tag in this._tags) {
                builder.AddContent(1, "            ");
                builder.OpenElement(2, "p");
                builder.AddAttribute(3, "class", "tag-list");
                builder.OpenElement(4, "a");
                builder.AddAttribute(5, "href", tag.Value.Url);
                builder.AddContent(6, tag.Key);
                builder.CloseElement();
                builder.AddContent(7, " (");
                builder.AddContent(8, tag.Value.Count);
                builder.AddContent(9, ")");
                builder.CloseElement();
                builder.AddMarkupContent(10, "\r\n");
            }
        }

        /// <summary>
        /// Initializes component by invoking <see cref="DataLoader.LoadTagMeta"/>.
        /// </summary>
        protected override async Task OnInitializedAsync() {
            var metaFile = await this.Loader.LoadTagMeta();
            // OrderByDescending is lazy, so the sort runs again each time _tags is enumerated
            // during a render. Because the sort is stable, tags with equal counts keep the order
            // they had in the meta data. For example, counts 2, 5, 2 are listed as 5, 2, 2.
            this._tags = metaFile.OrderByDescending(data => data.Value.Count);
        }

        [Inject]
        private DataLoader Loader { get; set; }
    }
}
