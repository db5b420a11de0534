/*
 * Renders a Router over this assembly's routable components. A matched route is drawn by RouteView
 * from its RouteData, and an unmatched one becomes a plain "Not found." paragraph. The sequence
 * numbers are fixed per source position, which lets the renderer diff one tree against the next.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace MyBlog {

    /// <summary>
    /// The root component: routes to the pages of this assembly.
    /// </summary>
    public class App : ComponentBase {
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenComponent<Router>(0);
            builder.AddAttribute(1, "AppAssembly", typeof(App).Assembly);
            builder.AddAttribute(2, "Found", (RenderFragment<RouteData>)(routeData => found => {
                found.OpenComponent<RouteView>(3);
                found.AddAttribute(4, "RouteData", routeData);
                found.CloseComponent();
            }));
            builder.AddAttribute(5, "NotFound", (RenderFragment)(notFound => notFound.AddMarkupContent(6, "<p>Not found.</p>")));
            builder.CloseComponent();
        }
    }
}
