/*
 * Fetches one numbered listing page of a photo blog per call and turns its photo posts into
 * FunnyPicture items. GetMorePictures starts an asynchronous download of the page numbered
 * NextPage. OnGetPicturesCompleted runs when that download finishes, parses the HTML and raises
 * the pictures event with what it found. NextPage is the only state carried between calls, so
 * repeated calls walk through the pages in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using HtmlAgilityPack;

namespace Funny_Pictures.Fetchers
{
	internal class DamnFunnyFetcher : PictureFetcher
	{
		#region Members

        internal Activity Context;
        public static readonly string DamnFunnyUrl = "http://damnfunny.tumblr.com/page/{0}";

		#endregion

		#region Methods

        public override void GetMorePictures()
        {
            // Any exception from the analytics call is swallowed, so it cannot stop a fetch.
            try
            {
                MyApp.Flurry.LogEvent("FetchDamnFunny");
            }
            catch (Exception)
            {
            }

            int pageToFetch = NextPage;
            if (MyApp.IsOnline(Context))
            {
                var r = new Random();
                var client = new WebClient();
                // Random.Next excludes its upper bound, so the index always falls inside
                // UserAgents.
                client.Headers["user-agent"] = UserAgents[r.Next(0, UserAgents.Length)];
                client.OpenReadCompleted += OnGetPicturesCompleted;
                client.OpenReadAsync(new Uri(string.Format(DamnFunnyUrl, pageToFetch)));

                // The page only advances when a request is started; an offline call leaves
                // NextPage unchanged, so the same page is tried next time.
                NextPage++;
            }
        }

        protected void OnGetPicturesCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                MyApp.Flurry.EndTimedEvent("FetchDamnFunny");
            }
            catch (Exception)
            {
            }

            // A failed download returns before the event is raised, so listeners get nothing for
            // that page.
            if (e.Error != null)
                return;

            var result = new List<FunnyPicture>();

            var doc = new HtmlDocument();
            // The using block closes the response stream once it is parsed; the client that raised
            // this event is disposed afterwards.
            using (var stream = e.Result)
                doc.Load(stream);
            ((WebClient)sender).Dispose();

            string thumbSrc = null;
            string imgSrc = null;

            // The class match ignores case and looks for a substring, so a class list like "post
            // Post-Photo wide" still matches.
            IEnumerable<HtmlNode> postNodes = doc.DocumentNode.Descendants("div")
                .Where(x => (x.Attributes.Contains("class") && x.Attributes["class"].Value.ToLower().Contains("post-photo")));

            foreach (var post in postNodes)
            {
                HtmlNode img = post.Descendants("img").FirstOrDefault();
                if (img != null && img.Attributes["src"] != null)
                {
                    imgSrc = thumbSrc = img.Attributes["src"].Value;
                    // Image and thumbnail share one URL, and only the first img of a post is used.
                    // The GIF check is case-sensitive, so a name ending in ".GIF" is kept.
                    if (!imgSrc.EndsWith(".gif"))
                        result.Add(new FunnyPicture(Context) { ImageUrl = imgSrc, ThumbnailUrl = thumbSrc, Title = string.Empty });
                }
            }

            RaisePictureDownloadedEvent(this, new PicturesDownloadedEventArgs { Pictures = result });
        }

		#endregion
    }
}
