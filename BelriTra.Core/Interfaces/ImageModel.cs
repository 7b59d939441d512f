/*
 * Holds an image's URL, title and link as plain strings.
 */
namespace BelriTra.Core.Interfaces
{
    public class ImageModel
    {
        public string Url { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
    }
}
