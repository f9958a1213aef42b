/*
 * Fetches one numbered page of a blog per call and keeps its non-GIF images that are served from
 * the media host the filter names. GetMorePictures starts an asynchronous download of the page
 * numbered NextPage and advances the counter. OnGetPicturesCompleted runs the response through
 * MyApp.Decompress before parsing, then gathers the images without duplicates and raises the
 * pictures event. A failed download raises no event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using HtmlAgilityPack;

namespace Funny_Pictures.Fetchers
{
	internal class NikNakFetcher : PictureFetcher
	{
		#region Members

        internal Activity Context;
        public static readonly string NikNakUrl = "http://picture-blog.example/page/{0}";

		#endregion

		#region Methods

        public override void GetMorePictures()
        {
            try
            {
                MyApp.Flurry.LogEvent("FetchNikNak");
            }
            catch (Exception)
            {
            }

            int pageToFetch = NextPage;
            // Offline calls start nothing and leave NextPage as it is.
            if (MyApp.IsOnline(Context))
            {
                var r = new Random();
                var client = new WebClient();
                // A user agent is chosen at random from UserAgents for each request.
                client.Headers["user-agent"] = UserAgents[r.Next(0, UserAgents.Length)];
                client.OpenReadCompleted += OnGetPicturesCompleted;
                client.OpenReadAsync(new Uri(string.Format(NikNakUrl, pageToFetch)));

                // NextPage moves on once the request is started, before the download has finished.
                NextPage++;
            }
        }

        protected void OnGetPicturesCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                MyApp.Flurry.EndTimedEvent("FetchNikNak");
            }
            catch (Exception)
            {
            }

            // An error stops the handler here, before the event is raised.
            if (e.Error != null)
                return;

            var result = new List<FunnyPicture>();

            var doc = new HtmlDocument();
            // The body passes through MyApp.Decompress before HtmlDocument reads it; the nested
            // usings dispose the decompressing stream first, then the response stream.
            using (var stream = e.Result)
            using (var decompressed = MyApp.Decompress(stream))
                doc.Load(decompressed);
            ((WebClient)sender).Dispose();

            string thumbSrc = null;
            string imgSrc = null;

            // StartsWith("post") matches classes such as "post", "posts" or "post-body", so a
            // wrapper and the post inside it can both be visited and yield the same image.
            IEnumerable<HtmlNode> postNodes = doc.DocumentNode.Descendants("div")
                .Where(x => (x.Attributes.Contains("class") && x.Attributes["class"].Value.ToLower().StartsWith("post")));

            foreach (var post in postNodes)
            {
                // Only the first img of each matched div is used, as both image and thumbnail.
                HtmlNode img = post.Descendants("img").FirstOrDefault();
                if (img != null && img.Attributes["src"] != null)
                {
                    imgSrc = thumbSrc = img.Attributes["src"].Value;
                    // The image is not a GIF, it is served from media.tumblr.com, and it is not
                    // already taken from a matched container around the post.
                    if (!imgSrc.EndsWith(".gif") && imgSrc.Contains("media.tumblr.com") && !result.Any(p => p.ImageUrl == imgSrc))
                        result.Add(new FunnyPicture(Context) { ImageUrl = imgSrc, ThumbnailUrl = thumbSrc, Title = string.Empty });
                }
            }

            // The event is raised even when no image passed the filters, with an empty list.
            RaisePictureDownloadedEvent(this, new PicturesDownloadedEventArgs { Pictures = result });
        }

		#endregion
    }
}
