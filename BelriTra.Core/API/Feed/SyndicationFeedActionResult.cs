/*
 * Writes a SyndicationFeed to the MVC response as XML. Subclasses choose the formatter, and
 * ExecuteResult sets the RSS content type and then streams the formatted feed.
 */
using System.Web;
using System.Web.Mvc;
using System.ServiceModel.Syndication;
using System.Xml;

namespace BelriTra.Core.API.Feed
{
  public abstract class SyndicationFeedActionResult : ActionResult
  {
    protected SyndicationFeedActionResult(SyndicationFeed feed)
    {
        this.Feed = feed;
    }

    public SyndicationFeed Feed { get; private set; }

    protected abstract SyndicationFeedFormatter SyndicationFeedFormatter { get; }

    public override void ExecuteResult(ControllerContext context)
    {
        context.HttpContext.Response.ContentType = "application/rss+xml";

        // Disposing the writer at the end of the using block flushes the buffered XML into the
        // response output.
        using (XmlWriter writer = XmlWriter.Create(context.HttpContext.Response.Output))
        {
            SyndicationFeedFormatter.WriteTo(writer);
        }
    }
  }
}
