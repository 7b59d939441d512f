/*
 * Supplies the RSS 2.0 formatter to the base feed result, which writes the wrapped feed to the
 * HTTP response.
 */
using System.Web;
using System.ServiceModel.Syndication;

namespace BelriTra.Core.API.Feed
{
  public class RssSyndicationFeedActionResult : SyndicationFeedActionResult
  {
    public RssSyndicationFeedActionResult(SyndicationFeed feed) : base(feed) { }

    protected override SyndicationFeedFormatter SyndicationFeedFormatter
    {
      get { return new Rss20FeedFormatter(this.Feed); }
    }
  }
}
