using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Pagene.Models;

namespace MyBlog {

    /// <summary>
    /// Reads the blog's JSON files under data/ from the app's own address.
    /// </summary>
    public class DataLoader {
        private readonly HttpClient _http;

        /// <summary>
        /// Tag name and meta, with each Url pointing at the tag's page.
        /// </summary>
        private Dictionary<string, TagMeta> _tagMeta;

        /// <summary>
        /// The tag files, in the order of the tag meta file; a tag's page is /tags/{index in this list}.
        /// </summary>
        private List<string> _urlMap;

        public DataLoader(HttpClient http) {
            _http = http;
        }

        public async Task<IReadOnlyList<BlogEntry>> GetRecentPosts() {
            return await _http.GetFromJsonAsync<List<BlogEntry>>("data/recent.json");
        }

        /// <summary>
        /// Loads a post; throws <see cref="HttpRequestException"/> when its file is not there.
        /// </summary>
        public Task<BlogItem> GetPost(string fileName) {
            return _http.GetFromJsonAsync<BlogItem>("data/posts/" + fileName + ".json");
        }

        /// <summary>
        /// Loads the tag meta once, and maps each tag to its page.
        /// </summary>
        public async Task<IReadOnlyDictionary<string, TagMeta>> LoadTagMeta() {
            if (_tagMeta == null) {
                var file = await _http.GetFromJsonAsync<Dictionary<string, TagMeta>>("data/tags.json");
                var urlMap = new List<string>();
                var tagMeta = new Dictionary<string, TagMeta>();
                foreach (var tag in file) {
                    tagMeta[tag.Key] = new TagMeta { Url = "/tags/" + urlMap.Count, Count = tag.Value.Count };
                    urlMap.Add(tag.Value.Url);
                }
                _urlMap = urlMap;
                _tagMeta = tagMeta;
            }
            return _tagMeta;
        }

        /// <summary>
        /// The name and meta of the tag at index, from the loaded tag meta; an empty pair when none matches.
        /// </summary>
        public KeyValuePair<string, TagMeta> GetTagMeta(int index) {
            return _tagMeta?.ElementAtOrDefault(index) ?? default;
        }

        /// <summary>
        /// Loads the tag at index, with an empty Tag when none matches.
        /// </summary>
        public async Task<TagInfo> GetTagItem(int index) {
            await LoadTagMeta();
            if (index < 0 || index >= _urlMap.Count) {
                return new TagInfo { Tag = "" };
            }
            return await _http.GetFromJsonAsync<TagInfo>(_urlMap[index]);
        }
    }
}
