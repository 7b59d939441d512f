/*
 * Builds Gravatar avatar URLs. The e-mail address is trimmed and lowercased, its MD5 hash is
 * written as hex, and the hash goes into the gravatar.com avatar URL with a size. Gravatar wraps
 * that URL in an img tag.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web;


namespace BelriTra.Core.Helpers.Web
{
    public static class GravatarHelper
    {
        /* Html Helper For get Gravatars */

        public static MvcHtmlString Gravatar(this HtmlHelper helper, string emailAddress, int size = 80)
        {            
            // The URL contains no spaces or quotes, so the unquoted src holds. MvcHtmlString keeps
            // Razor from encoding the tag.
            return new MvcHtmlString("<img src=" + GravatarUrl(helper,emailAddress,size) + " />");
        }

        public static String GravatarUrl(this HtmlHelper helper, string emailAddress, int size = 80)
        {
            // Sizes outside 1–512 fall back to 80, so 600 gives 80.
            if (size < 1 || size > 512)
            {
                size = 80;
            }

            
            // A null address throws here.
            emailAddress = emailAddress.Trim().ToLower();

            var hash = GetMD5Hash(emailAddress);

            return string.Format("http://www.gravatar.com/avatar/{0}?s={1}", hash, size);
        }

        private static string GetMD5Hash(string input)
        {
            var x = new MD5CryptoServiceProvider();
            var bs = Encoding.UTF8.GetBytes(input);
            bs = x.ComputeHash(bs);
            var s = new StringBuilder();
            foreach (var b in bs)
            {
                // "x2" writes each of the 16 hash bytes as two lowercase hex digits, giving 32
                // characters.
                s.Append(b.ToString("x2").ToLower());
            }
            var hash = s.ToString();

            return hash;
        }

    }
}
