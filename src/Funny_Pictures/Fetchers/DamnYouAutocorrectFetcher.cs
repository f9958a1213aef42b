/*
 * Downloads one numbered listing page of a paged site per call and collects each post's image,
 * title and link as FunnyPicture items. GetMorePictures starts an asynchronous read of the page
 * numbered NextPage and advances the counter. OnGetPicturesCompleted parses the returned HTML,
 * builds the list and raises the pictures event with it, even when the list is empty. A download
 * that ends in an error raises no event at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using Android.App;
using HtmlAgilityPack;

namespace Funny_Pictures.Fetchers
{
	internal class DamnYouAutocorrectFetcher : PictureFetcher
	{
        #region Members

        internal Activity Context;
        public static readonly string DamnUrl = "http://damnyouautocorrect.com/page/{0}/";

        #endregion

        #region Methods

        public override void GetMorePictures()
        {
            // Analytics errors are swallowed so they never block the request.
            try
            {
                MyApp.Flurry.LogEvent("FetchDamnYouAutoCorrect");
            }
            catch (Exception)
            {
            }

            int pageToFetch = NextPage;
            if (MyApp.IsOnline(Context))
            {
                var r = new Random();
                var client = new WebClient();
                // Each request gets a user agent picked at random from UserAgents.
                client.Headers["user-agent"] = UserAgents[r.Next(0, UserAgents.Length)];
                client.OpenReadCompleted += OnGetPicturesCompleted;
                client.OpenReadAsync(new Uri(string.Format(DamnUrl, pageToFetch)));

                // NextPage advances as soon as the request starts, before its result is known, and
                // only when the device is online.
                NextPage++;
            }
        }

        protected void OnGetPicturesCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                MyApp.Flurry.EndTimedEvent("FetchDamnYouAutoCorrect");
            }
            catch (Exception)
            {
            }

            // On a failed download the method stops here without raising the event.
            if (e.Error != null)
                return;

            var result = new List<FunnyPicture>();

            var doc = new HtmlDocument();
            // The stream is closed after parsing, then the sending WebClient is disposed.
            using (var stream = e.Result)
                doc.Load(stream);
            ((WebClient)sender).Dispose();

            string thumbSrc = null;
            string imgSrc = null;
            string title = null;
            string link = null;

            // Posts are the divs whose class contains "type-post", compared in lower case.
            IEnumerable<HtmlNode> postNodes = doc.DocumentNode.Descendants("div")
                .Where(x => (x.Attributes.Contains("class") && x.Attributes["class"].Value.ToLower().Contains("type-post")));

            foreach (var post in postNodes)
            {
                // Each post starts empty, so nothing is carried over from the post before.
                thumbSrc = imgSrc = title = link = null;
                // Element only looks at direct children, so an h2 nested deeper inside the post
                // leaves title and link null.
                HtmlNode header = post.Element("h2");
                if (header != null)
                {
                    // The header text is trimmed and then HTML-decoded, so entities such as &amp;
                    // show as plain characters.
                    title = HttpUtility.HtmlDecode(header.InnerText.Trim());
                    // The href of the heading's first direct anchor child becomes the picture's
                    // ImageLocation.
                    link = header.Element("a").Attributes["href"].Value;
                }

                HtmlNode img = post.Descendants("img").FirstOrDefault();
                if (img != null && img.Attributes["src"] != null)
                {
                    // Only the first img of the post is read, and it serves as both full image and
                    // thumbnail.
                    imgSrc = thumbSrc = img.Attributes["src"].Value;
                }

                // Unlike the other image fetchers, GIFs are not filtered out here. A post without
                // an image is skipped.
                if (imgSrc != null)
                    result.Add(new FunnyPicture(Context) { ImageUrl = imgSrc, ThumbnailUrl = thumbSrc, Title = title, ImageLocation = link });
            }

            RaisePictureDownloadedEvent(this, new PicturesDownloadedEventArgs { Pictures = result });
        }

        #endregion
    }
}
