/*
 * Keeps one section's list of funny pictures and adds pages to it from a fetcher chosen by domain.
 * Init picks that fetcher, hooks its download event so new pictures are merged into the list on
 * the UI thread, and builds the fetch-more command, which runs the download on a thread-pool
 * worker. Busy keeps the command from starting a second fetch until the download handler clears
 * it. Pictures is loaded lazily from the section's cache file, and the adapter is bound to that
 * same collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Funny_Pictures.Fetchers;

namespace Funny_Pictures
{
    public class MainViewModel : INotifyPropertyChanged
    {
        private DelegateCommand fetchMoreDataCommand;
        private FunnyPictureAdapter adapter;
        private ObservableCollection<FunnyPicture> pictures;
        /// <summary>
        /// Init reassigns this, so it always names the fetcher whose results are still wanted.
        /// </summary>
        internal PictureFetcher Fetcher;
        private bool busy;
        private Activity context;

        public DomainType Section { get; set; }

        public MainViewModel(string domain, DomainType section, Activity c)
        {
            Init(domain, section, c);
        }

        private void Init(string domain, DomainType section, Activity c)
        {
            context = c;
            Section = section;

            Fetcher = PictureFetcher.GetFetcherFor(domain, c);
            // The handler may run off the UI thread, so the list, the adapter and the flags are
            // changed only inside RunOnUiThread.
            Fetcher.OnPicturesDownloaded += new PictureFetcher.PicturesDownloadedEventHandler((s, e) =>
           {
               c.RunOnUiThread(() =>
               {
                   // Late results of a fetcher that LoadNewDomain replaced are dropped.
                   if (s != Fetcher)
                       return;
                   foreach (var picture in e.Pictures)
                   {
                       // Pictures already in the list are skipped by the collection's equality
                       // check, so overlapping pages add nothing twice.
                       if (!Pictures.Contains(picture))
                           Pictures.Add(picture);
                   }
                   Adapter.NotifyDataSetChanged();
                   ArePhotosLoaded = true;
                   // Clearing Busy here lets the fetch-more command start the next page.
                   Busy = false;
               });
           });

            Fetcher.UseStoredNextPage();

            fetchMoreDataCommand = new DelegateCommand(() =>
            {
                // Busy is set before the work is queued, so a second trigger during a download
                // returns here.
                if (busy || !MyApp.IsOnline(context))
                    return;
                Busy = true;
                System.Threading.ThreadPool.QueueUserWorkItem((param) =>
                {
                    // Results reach the list only through the OnPicturesDownloaded handler above,
                    // which moves back to the UI thread.
                    Fetcher.GetMorePictures();
                    Fetcher.SaveNextPage();
                });
            });
        }

        internal void LoadNewDomain(string domain)
        {
            Init(domain, Section, context);
            // The list is cleared after Init, so the sender check already drops late results from
            // the old fetcher. Resetting ArePhotosLoaded lets LoadData fetch the new domain's
            // first page.
            Pictures.Clear();
            ArePhotosLoaded = false;
        }

        #region Properties

        public FunnyPictureAdapter Adapter
        {
            get
            {
                // Creating the adapter reads Pictures and the command. The constructor runs Init
                // first, so the command already exists here.
                lock (this)
                    if (adapter == null)
                        adapter = new FunnyPictureAdapter(context, Pictures, fetchMoreDataCommand);
                return adapter;
            }
        }

        public ObservableCollection<FunnyPicture> Pictures
        {
            get
            {
                // Any section other than Newest uses the classics cache file.
                string file = (Section == DomainType.Newest) ? MyApp.CACHED_NEWEST_STREAM : MyApp.CACHED_CLASSICS_STREAM;

                // Only the first read touches storage. Later reads return the same instance that
                // the adapter holds.
                if (pictures == null)
                    if (MyApp.IsolatedStorage.FileExists(file))
                        pictures = new ObservableCollection<FunnyPicture>(IsolatedStorageCacheManager<List<FunnyPicture>>.Retrieve(file));
                    else
                        pictures = new ObservableCollection<FunnyPicture>();
                return pictures; 
            }
            set
            {
                string file = (Section == DomainType.Newest) ? MyApp.CACHED_NEWEST_STREAM : MyApp.CACHED_CLASSICS_STREAM;
                pictures = value;
                // Only assignment writes the cache. Adding to the collection or clearing it in
                // place stores nothing.
                IsolatedStorageCacheManager<List<FunnyPicture>>.Store(file, new List<FunnyPicture>(pictures));
            }
        }

        public ICommand FetchMoreDataCommand
        {
            get
            {
                return fetchMoreDataCommand;
            }
        }

        public bool ArePhotosLoaded { get; internal set; }
        public bool Busy
        {
            get
            {
                return busy;
            }
            set
            {
                if (busy == value)
                    return;
                busy = value;
                NotifyPropertyChanged("Busy");
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public static int GetIndexOfItemAfter(string item, string[] items)
        {
            int next = items.ToList().IndexOf(item);
            // For items {a,b,c}, b gives 2 and c wraps to 0. An item not in the array gives
            // IndexOf -1, so the result is 0.
            next = next == items.Length - 1 ? 0 : next + 1;
            return next;
        }

        public void LoadData()
        {
            // Runs until the first download completes, or again after LoadNewDomain resets the
            // flag. Unlike the command, it calls the fetcher on the caller's thread and leaves
            // Busy unchanged.
            if (!ArePhotosLoaded)
            {
                Log.Info(context.GetString(Resource.String.app_logcat_tag), "Loading pictures from  " + Fetcher.Domain);
                Fetcher.GetMorePictures();
                Fetcher.SaveNextPage();
            }
        }
    }
}
