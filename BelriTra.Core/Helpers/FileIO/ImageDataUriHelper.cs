using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;


namespace BelriTra.Core.Helpers.FileIO
{
    public static class ImageDataUriHelper
    {
        /// <summary>
        /// Emits an img tag, inlining the file as a base64 data URI unless the browser is IE 8 or
        /// older.
        /// </summary>
        public static string DrawImage(this HtmlHelper helper, string imageUrl, string alt)
        {
            //Check if browser can handle base64 images
            bool option = CanBrowserHandleDataUris();
            if (option == true)
            {
                //Get image type by getting image Extension
                string type = Path.GetExtension(imageUrl);
                if (type != null)
                {
                    // "logo.png" gives "png", used as the MIME subtype image/png.
                    type = type.Replace(".", "");
                }
                //Convert image to base64 string
                imageUrl = ConvertImageToBase64String(imageUrl);
                return String.Format(@"<img alt=""{0}"" src=""data:image/{1};base64,{2}"" />", alt, type, imageUrl);
            }
            //Return normal image instead of base64 string
            return String.Format(@"<img alt=""{0}"" src=""{1}"" />", alt, imageUrl);
        }

        private static string ConvertImageToBase64String(string imageUrl)
        {
            // imageUrl must be a path MapPath accepts, e.g. "~/Content/logo.png".
            string imgPath = HttpContext.Current.Server.MapPath(imageUrl);
            //Open the image
            using (Image image = Image.FromFile(imgPath))
            //Convert it in to memorystream to get raw bytes
            using (MemoryStream m = new MemoryStream())
            {
                // RawFormat re-encodes in the image's original format rather than a fixed one.
                image.Save(m, image.RawFormat);
                //Get bytes
                byte[] imageBytes = m.ToArray();
                //Finally convert it to Base64 string
                string base64String = Convert.ToBase64String(imageBytes);
                return base64String;
            }
        }

        /// <summary>
        /// Non-IE browsers keep -1 and always get data URIs.
        /// </summary>
        private static bool CanBrowserHandleDataUris()
        {
            //Set default browser version to -1
            float browserVersion = -1;
            HttpRequest request = HttpContext.Current.Request;
            HttpBrowserCapabilities browser = request.Browser;
            //Check if browser is Internet Explorer
            if (browser.Browser == "IE")
            {
                //If it is ie then get the version of ie
                //as ie 8 does not support base64 images :(
                //Instead of that show normal images
                browserVersion = (float)(browser.MajorVersion + browser.MinorVersion);
            }
            //If no ie detected or ie version more than 8
            //Then we can show base64 image.
            if (browserVersion > 8 || browserVersion == -1)
            {
                return true;
            }
            return false;
        }
    }
}
