/*
 * Pulls one numbered listing page per call and turns each post's image, heading text and heading
 * link into a FunnyPicture. GetMorePictures starts an asynchronous download of the page numbered
 * NextPage and moves the counter on. OnGetPicturesCompleted parses the page, skips GIF images and
 * raises the pictures event with the remaining items. A failed download ends the handler before
 * any event is raised.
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
	internal class FailBlogFetcher : PictureFetcher
	{
        #region Members

        internal Activity Context;

        public static readonly string FailUrl = "http://failblog.org/page/{0}/";

        #endregion

        #region Methods

        public override void GetMorePictures()
        {
            try
            {
                // The analytics call is wrapped so that any exception from it is ignored.
                MyApp.Flurry.LogEvent("FetchFailBlog");
            }
            catch (Exception)
            {
            }

            int pageToFetch = NextPage;
            // Offline calls start nothing and keep NextPage, so the same page is requested on the
            // next call.
            if (MyApp.IsOnline(Context))
            {
                var r = new Random();
                var client = new WebClient();
                // A random entry of UserAgents is sent as the user agent; the upper bound of
                // Random.Next is exclusive, so the index stays in range.
                client.Headers["user-agent"] = UserAgents[r.Next(0, UserAgents.Length)];
                client.OpenReadCompleted += OnGetPicturesCompleted;
                client.OpenReadAsync(new Uri(string.Format(FailUrl, pageToFetch)));

                NextPage++;
            }
        }

        protected void OnGetPicturesCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                MyApp.Flurry.EndTimedEvent("FetchFailBlog");
            }
            catch (Exception)
            {
            }

            // A download error leaves listeners without an event for this page.
            if (e.Error != null)
                return;

            var result = new List<FunnyPicture>();

            var doc = new HtmlDocument();
            using (var stream = e.Result)
                doc.Load(stream);
            ((WebClient)sender).Dispose();

            string thumbSrc = null;
            string imgSrc = null;
            string title = null;
            string link = null;

            // Posts are divs whose id starts with "post-" in any case: an id of "Post-1234"
            // matches, "posts" does not.
            IEnumerable<HtmlNode> postNodes = doc.DocumentNode.Descendants("div")
                .Where(x => (x.Attributes.Contains("id") && x.Attributes["id"].Value.ToLower().StartsWith("post-")));

            foreach (var post in postNodes)
            {
                // A post without a header gets no title or link of the post before.
                title = link = null;
                // Descendants searches at any depth, so the first h2 anywhere inside the post
                // supplies title and link.
                HtmlNode header = post.Descendants("h2").FirstOrDefault();
                if (header != null)
                {
                    title = HttpUtility.HtmlDecode(header.InnerText.Trim());
                    link = header.Element("a").Attributes["href"].Value;
                }

                HtmlNode img = post.Descendants("img").FirstOrDefault();
                if (img != null && img.Attributes["src"] != null)
                {
                    // imgSrc is not reset per post, but it is always assigned here before it is
                    // read. The GIF check is case-sensitive, so ".GIF" files are kept.
                    imgSrc = thumbSrc = img.Attributes["src"].Value;
                    if (!imgSrc.EndsWith(".gif"))
                        result.Add(new FunnyPicture(Context) { ImageUrl = imgSrc, ThumbnailUrl = thumbSrc, Title = title, ImageLocation = link });
                }

            }

            RaisePictureDownloadedEvent(this, new PicturesDownloadedEventArgs { Pictures = result });
        }

        #endregion
    }
}
