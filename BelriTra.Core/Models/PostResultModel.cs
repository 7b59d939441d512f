/*
 * Carries a post's success text, error text and error-list flag.
 */
namespace BelriTra.Core.Models
{
    public class PostResultModel
    {
        public string Success { get; set; }

        public string Error { get; set; }

        public bool ShowErrorList { get; set; }

    }
}
