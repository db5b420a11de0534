using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Pagene.Models;

namespace MyBlog {

    /// <summary>
    /// Shows tag names, each as a link to the tag's page.
    /// </summary>
    public class TagLabel : ComponentBase {

        [Parameter]
        public IEnumerable<string> Tags { get; set; }

        /// <summary>
        /// The tag meta, which holds each tag's page; null until loaded.
        /// </summary>
        private IReadOnlyDictionary<string, TagMeta> _meta;

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            if (_meta == null) {
                return;
            }
            foreach (var tag in this.Tags) {
                builder.OpenElement(0, "a");
                builder.AddAttribute(1, "href", _meta.GetValueOrDefault(tag)?.Url);
                builder.AddContent(2, tag);
                builder.CloseElement();
                builder.AddContent(3, " ");
            }
        }

        protected override async Task OnInitializedAsync() {
            _meta = await this.Loader.LoadTagMeta();
        }

        [Inject]
        private DataLoader Loader { get; set; }
    }
}
