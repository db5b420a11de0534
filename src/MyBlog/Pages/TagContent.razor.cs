using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Pagene.Models;

namespace MyBlog.Pages {

    /// <summary>
    /// Component for rendering the content that belongs to certain tag.
    /// </summary>
    [Route("/tags/{TagIndex:int}")]
    public class TagContent : ComponentBase {

        /// <summary>
        /// Index number to UrlMap of certain tag. 
        /// </summary>
        [Parameter]
        public int TagIndex { get; set; }

        /// <summary>
        /// Cached copy of the information of the current tag.
        /// </summary>
        private TagInfo _tagInfo;

        /// <summary>
        /// Renders the tag heading and its posts, or a loader while they load.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            // _tagInfo is null until the first load completes.
            if (_tagInfo == null) {
                builder.AddContent(0, "    ");
                builder.OpenComponent<Loader>(1);
                builder.CloseComponent();
                builder.AddMarkupContent(2, "\r\n");
                return;
            }

            builder.AddContent(3, "    ");
            builder.OpenElement(4, "h1");
            builder.AddContent(5, "From [ ");
            // The heading looks up the tag name through GetTagMeta on every render, separately
            // from _tagInfo, and it is written before the index check below.
            builder.AddContent(6, this.Loader.GetTagMeta(this.TagIndex).Key);
            builder.AddContent(7, " ] Tag");
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n");

            // An empty or null Tag is treated as an index that matches no tag.
            if (string.IsNullOrEmpty(_tagInfo.Tag)) {
                builder.AddContent(9, "        ");
                builder.AddMarkupContent(10, "<p>Wrong tag index.</p>\r\n");
                return;
            }

            builder.AddContent(11, "        ");
            builder.OpenComponent<ItemList>(12);
            builder.AddAttribute(13, "ListData", _tagInfo.Posts);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n");
        }

        /// <summary>
        /// Initializes component by invoking <see cref="DataLoader.GetTagItem"/>.
        /// </summary>
        protected override async Task OnParametersSetAsync() {
            // The route only accepts an int, and OnParametersSetAsync reloads when TagIndex
            // changes, so following links between tags refreshes the list.
            _tagInfo = await this.Loader.GetTagItem(this.TagIndex);
        }

        [Inject]
        private DataLoader Loader { get; set; }
    }
}
