/*
 * Two HtmlHelper extensions that emit raw markup for Google services: a site-verification meta tag
 * that carries the given key, and the asynchronous ga.js Analytics snippet for an account id. Both
 * return MvcHtmlString, so the view outputs the markup as is, with the key and account id
 * formatted into it unchanged.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace BelriTra.Core.Helpers.Web
{
    public static class Google
    {
        public static MvcHtmlString GoogleSiteVerificationMetaTag(this HtmlHelper helper, string key)
        {
          string metaTag = string.Format("<meta name=\"google-site-verification\" content=\"{0}\" />", key);
          return MvcHtmlString.Create(metaTag);
        }
      
        public static MvcHtmlString GoogleAnalyticsTrackingScript(this HtmlHelper helper, string accountId) {
          StringBuilder script = new StringBuilder("<script type=\"text/javascript\">");
          script.Append(Environment.NewLine);
          script.Append("var _gaq = _gaq || [];");
          script.Append(Environment.NewLine);
          // The _gaq queue first records the account id, which sits inside single quotes in the
          // script, and then a page view; ga.js runs these commands once it has loaded.
          script.Append(string.Format("_gaq.push(['_setAccount', '{0}']);", accountId));
          script.Append(Environment.NewLine);
          script.Append("_gaq.push(['_trackPageview']);");
          script.Append(Environment.NewLine);
          script.Append("(function() {");
          script.Append(Environment.NewLine);
          script.Append("var ga = document.createElement('script'); ga.type = 'text/javascript'; ga.async = true;");
          script.Append(Environment.NewLine);
          // The browser picks the host: a page served over https loads from the ssl host, and any
          // other page from the www host; the string continues on the next line.
          script.Append("ga.src = ('https:' == document.location.protocol ? 'https://ssl' : 'http://www') ");
          script.Append(Environment.NewLine);
          script.Append("+ '.google-analytics.com/ga.js';");
          script.Append(Environment.NewLine);
          // The script element is created with async set and placed before the first script on the
          // page, so ga.js loads asynchronously.
          script.Append("var s = document.getElementsByTagName('script')[0]; s.parentNode.insertBefore(ga, s);");
          script.Append(Environment.NewLine);
          script.Append("})();");
          script.Append(Environment.NewLine);
          script.Append("</script>");

          return MvcHtmlString.Create(script.ToString());
      }
    }
}
