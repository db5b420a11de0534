using System;

namespace Pagene.Models {

    /// <summary>
    /// One post in a list of posts: its title, its date and the file it links to.
    /// </summary>
    public class BlogEntry {
        public string Title { get; set; }

        /// <summary>
        /// The file name of the post, without ".json"; the post's page is /posts/{FileName}.
        /// </summary>
        public string FileName { get; set; }

        public DateTime CreationDate { get; set; }
    }
}
