using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Pagene.Models;

namespace MyBlog.Pages {

    /// <summary>
    /// The page for listing blog posts in summary result.
    /// </summary>
    [Route("/posts")]
    public class Posts : ComponentBase {

        /// <summary>
        /// The cached copy of the recent posts.
        /// </summary>
        private IReadOnlyList<BlogEntry> _posts;

        /// <summary>
        /// Renders the heading and the list of recent posts, or a loader while they load.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.AddMarkupContent(0, "<h1>Recent Posts</h1>\r\n\r\n");
            // _posts is null until OnInitializedAsync finishes, so the first render always shows
            // the loader.
            if (this._posts != null) {
                builder.AddContent(1, "        ");
                builder.OpenComponent<ItemList>(2);
                builder.AddAttribute(3, "ListData", this._posts);
                builder.CloseComponent();
                builder.AddMarkupContent(4, "\r\n");
            } else {
                builder.AddContent(5, "        ");
                builder.OpenComponent<Loader>(6);
                builder.CloseComponent();
                builder.AddMarkupContent(7, "\r\n");
            }
        }

        /// <summary>
        /// Initializes page by invoking <see cref="DataLoader.GetRecentPosts"/>.
        /// </summary>
        protected override async Task OnInitializedAsync() {
            // OnInitializedAsync runs once per component instance, so the list is fetched once and
            // stays cached until the page is left.
            this._posts = await this.Loader.GetRecentPosts();
        }

        [Inject]
        private DataLoader Loader { get; set; }
    }
}
