// Stand-in for Xamarin.Forms' Android platform: Forms.Init installs the platform services,
// FormsAppCompatActivity loads the Application and does what Android's renderers do for the
// pages' lifecycle (Appearing, Disappearing) and the app's (SendSleep, SendResume). Also
// FFImageLoading's CachedImageRenderer.Init. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Activity activity, Bundle bundle)
        {
            // The activity and bundle are ignored here, whereas Xamarin.Forms' Init keeps the
            // activity as the Forms context.
            Device.PlatformServices = new Platform.Android.PlatformServices();
            Device.Info = new Platform.Android.PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<Platform.Android.SystemResources>();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        Application application;
        readonly HashSet<NavigationPage> watched = new HashSet<NavigationPage>();

        protected void LoadApplication(Application application)
        {
            this.application = application;
            application.PropertyChanging += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Hide(application.MainPage);
            };
            application.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Show(application.MainPage);
            };
            Show(application.MainPage);
        }

        protected override void OnPause()
        {
            base.OnPause();
            application?.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            application?.SendResume();
        }

        void Show(Page page)
        {
            if (page is MasterDetailPage masterDetail)
            {
                Watch(masterDetail);
                Show(masterDetail.Detail);
                return;
            }
            if (page is NavigationPage navigation && watched.Add(navigation))
            {
                navigation.Pushed += (s, e) =>
                {
                    var stack = navigation.Navigation.NavigationStack;
                    Hide(stack[stack.Count - 2]);
                    Show(e.Page);
                };
                navigation.Popped += (s, e) =>
                {
                    Hide(e.Page);
                    Show(navigation.CurrentPage);
                };
            }
            page.SendAppearing();
            Phone.Log("page shown: " + ((page as NavigationPage)?.CurrentPage ?? page).GetType().Name);
        }

        static void Hide(Page page)
        {
            if (page is MasterDetailPage masterDetail)
                page = masterDetail.Detail;
            page?.SendDisappearing();
        }

        void Watch(MasterDetailPage masterDetail)
        {
            masterDetail.PropertyChanging += (s, e) =>
            {
                if (e.PropertyName == nameof(MasterDetailPage.Detail))
                    Hide(masterDetail.Detail);
            };
            masterDetail.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(MasterDetailPage.Detail))
                    Show(masterDetail.Detail);
            };
        }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Phone.IsMainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here, whereas Android reports the phone's current light or dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Phone.Post(action);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        /// <summary>
        /// Always Color.Default here, whereas Xamarin.Forms on Android looks the name up among
        /// Android's system colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public void OpenUriAction(Uri uri) => Phone.Open(uri);

        /// <summary>
        /// Every view measures as zero here, whereas on Android the native view is measured.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => new ImageStore();
        /// <summary>
        /// Device.StartTimer therefore throws here, whereas Xamarin.Forms schedules the callback on
        /// the main thread.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
    }

    /// <summary>
    /// The app's files, where UriImageSource makes its cache folder; no image is downloaded, so no
    /// file is read or written.
    /// </summary>
    class ImageStore : IIsolatedStorageFile
    {
        static string Folder(string path) => Path.Combine(Path.GetDirectoryName(Phone.DatabasesFolder), "files", path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Folder(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Folder(path)));
        public Task<bool> GetFileExistsAsync(string path) => throw new NotSupportedException();
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
    }

    class PhoneInfo : DeviceInfo
    {
        /// <summary>
        /// A fixed screen here, whereas Android reports the device's real one.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// Empty here, so there are no system styles, whereas Xamarin.Forms on Android supplies
        /// entries such as the Device.Styles text styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}

namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        /// <summary>
        /// Nothing to set up: the stand-in's CachedImage draws nothing.
        /// </summary>
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}
