using System;
using System.Collections.Generic;

namespace Pagene.Models {

    /// <summary>
    /// A whole blog post, as read from its own JSON file.
    /// </summary>
    public class BlogItem {
        public string Title { get; set; }

        /// <summary>
        /// The body of the post, in Markdown.
        /// </summary>
        public string Content { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime ModificationDate { get; set; }

        /// <summary>
        /// The names of the tags of the post.
        /// </summary>
        public IEnumerable<string> Tags { get; set; }
    }
}
