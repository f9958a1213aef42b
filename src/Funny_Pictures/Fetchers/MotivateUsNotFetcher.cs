/*
 * Fetches one page of a ranked poster list per call and turns each post's image, title and link
 * into a FunnyPicture. GetMorePictures starts an asynchronous download of page NextPage and moves
 * the counter on, wrapping back to 0 after LastPage, so the pages are visited in a cycle.
 * OnGetPicturesCompleted parses the page, drops posts whose title is in Blocked, makes relative
 * paths absolute with BaseUrl and raises the pictures event.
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
	internal class MotivateUsNotFetcher : PictureFetcher
	{
        #region Members

        internal Activity Context;

        public static readonly string BaseUrl = "http://www.motivateusnot.com";
        public static readonly string PopularDemotivatorsUrl = "http://www.motivateusnot.com/best-demotivational-posters/{0}";

        /// <summary>
        /// Titles are matched after trimming and HTML-decoding, exactly and with case, so "the
        /// lamp" would not be blocked.
        /// </summary>
        public static readonly string[] Blocked = { "Blasphemy", "The lamp" };

        #endregion

        #region Methods

        /// <summary>
        /// The last page number the paging counter reaches before it wraps back to 0.
        /// </summary>
        protected override int LastPage
        {
            get { return 49; }
        }

        public override void GetMorePictures()
        {
            try
            {
                MyApp.Flurry.LogEvent("FetchMotivateUsNot");
            }
            catch (Exception)
            {
            }

            int pageToFetch = NextPage;
            if (MyApp.IsOnline(Context))
            {
                var r = new Random();
                var client = new WebClient();
                client.Headers["user-agent"] = UserAgents[r.Next(0, UserAgents.Length)];
                client.OpenReadCompleted += OnGetPicturesCompleted;
                client.OpenReadAsync(new Uri(string.Format(PopularDemotivatorsUrl, pageToFetch)));

                // Worked example: fetching page 48 sets NextPage to 49, and fetching page 49 gives
                // 50 > 49, so NextPage becomes 0.
                NextPage = (pageToFetch + 1 > LastPage) ? 0 : pageToFetch + 1;
            }
        }

        protected void OnGetPicturesCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                MyApp.Flurry.EndTimedEvent("FetchMotivateUsNot");
            }
            catch (Exception)
            {
            }

            // On a download error no event is raised for this page.
            if (e.Error != null)
                return;

            var result = new List<FunnyPicture>();

            var doc = new HtmlDocument();
            using (var stream = e.Result)
                doc.Load(stream);
            ((WebClient)sender).Dispose();

            // Only divs whose id is exactly "post" after lowercasing count, so "Post" matches but
            // "post-1" does not.
            IEnumerable<HtmlNode> postNodes = doc.DocumentNode.Descendants("div")
                .Where(x => (x.Attributes.Contains("id") && x.Attributes["id"].Value.ToLower().Equals("post")));

            foreach (var post in postNodes)
            {
                // These are declared inside the loop, so each post starts with no values from the
                // one before.
                string thumbSrc = null;
                string imgSrc = null;
                string title = null;
                string link = null;

                // Without a direct h2 child the link stays null, and BaseUrl + null gives just
                // BaseUrl as ImageLocation.
                HtmlNode header = post.Element("h2");
                if (header != null)
                {
                    title = HttpUtility.HtmlDecode(header.InnerText.Trim());
                    link = header.Element("a").Attributes["href"].Value;

                    // A blocked post is dropped even if it has an image; a post without a heading
                    // can never be blocked.
                    if (Blocked.Contains(title))
                        continue;
                }

                HtmlNode img = post.Descendants("img").FirstOrDefault();
                if (img != null && img.Attributes["src"] != null)
                {
                    // The src is taken as a path on the site: "/img/a.jpg" becomes BaseUrl
                    // followed by "/img/a.jpg".
                    imgSrc = thumbSrc = BaseUrl + img.Attributes["src"].Value;
                }

                // The post link is also relative and gets the same prefix. A post without an
                // image is skipped.
                if (imgSrc != null)
                    result.Add(new FunnyPicture(Context) { ImageUrl = imgSrc, ThumbnailUrl = thumbSrc, Title = title, ImageLocation = BaseUrl + link });
            }

            RaisePictureDownloadedEvent(this, new PicturesDownloadedEventArgs { Pictures = result });
        }

        #endregion
    }
}
