namespace Pagene.Models {

    /// <summary>
    /// What the tag list knows of a tag: where it leads and how many posts carry it.
    /// </summary>
    public class TagMeta {

        /// <summary>
        /// In the tag meta file, the tag's JSON file; as handed out by the loader, the tag's page.
        /// </summary>
        public string Url { get; set; }

        public int Count { get; set; }
    }
}
