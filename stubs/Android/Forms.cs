// Stand-in for the Forms Android platform (Xamarin.Forms.Platform.Android): Forms.Init gives
// Xamarin.Forms the platform services it needs. Members that no job reaches throw NotSupportedException.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResourcesProvider());
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public string RuntimePlatform => "Android";

            /// <summary>
            /// Always Light here, where Android follows the phone's dark-theme setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            /// <summary>
            /// Runs the action at once on the calling thread, unlike Android, where it is posted to
            /// the main looper and runs later.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            // A view measures as its WidthRequest and HeightRequest.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(Math.Max(0, view.WidthRequest), Math.Max(0, view.HeightRequest)));

            // The phone's browser.
            public void OpenUriAction(Uri uri) => Console.WriteLine("open " + uri);

            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
            public Color GetNamedColor(string name) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
        }
    }
}
