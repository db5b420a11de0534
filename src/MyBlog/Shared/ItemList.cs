/*
 * Renders ListData as one ul. Each post becomes an li that holds a link to /posts/{FileName}
 * showing its title, followed by a space and its creation date.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Pagene.Models;

namespace MyBlog {

    /// <summary>
    /// Lists posts, each as a link to its page with its date.
    /// </summary>
    public class ItemList : ComponentBase {

        [Parameter]
        public IEnumerable<BlogEntry> ListData { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "ul");
            // ListData must be set before rendering, because foreach on a null list throws instead
            // of drawing an empty ul.
            foreach (var post in this.ListData) {
                builder.OpenElement(1, "li");
                builder.OpenElement(2, "a");
                builder.AddAttribute(3, "href", "/posts/" + post.FileName);
                builder.AddContent(4, post.Title);
                builder.CloseElement();
                builder.AddContent(5, " ");
                // The custom pattern gives a four-digit year and a zero-padded month and day in
                // that order, whatever the culture's usual date order.
                builder.AddContent(6, post.CreationDate.ToString("yyyy-MM-dd"));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
