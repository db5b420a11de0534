using System.Collections.Generic;

namespace Pagene.Models {

    /// <summary>
    /// A tag and the posts that carry it, as read from the tag's own JSON file.
    /// </summary>
    public class TagInfo {
        public string Tag { get; set; }

        public IEnumerable<BlogEntry> Posts { get; set; }
    }
}
