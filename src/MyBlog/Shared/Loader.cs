using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MyBlog {

    /// <summary>
    /// Shown while a page loads its data.
    /// </summary>
    public class Loader : ComponentBase {
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.AddMarkupContent(0, "<p>Loading...</p>\r\n");
        }
    }
}
