/*
 * Holds one hyperlink string, set once by the constructor and returned unchanged by GetUrl.
 */
namespace Kwt {
    /// <summary>Store hyperlink.</summary>
    internal class Hyperlink {
        public Hyperlink(string pUrl) {
            url = pUrl;
        }
        public string GetUrl() {
            return url;
        }

        // fields

        private readonly string url;

    }
}
