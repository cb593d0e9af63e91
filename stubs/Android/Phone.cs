// Stand-in for the phone (there is no Android here), on the console: its screen, touch screen,
// gallery, permission and alert dialogs, share sheet and screen capture.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Graphics;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android
{
    public static class Phone
    {
        static Page page;

        /// <summary>
        /// Shows a page: enables the platform on it and every element under it, as renderers do,
        /// answers its alerts, and prints the screen.
        /// </summary>
        public static void Show(Page shown)
        {
            page = shown;
            page.IsPlatformEnabled = true;
            foreach (var element in page.Descendants().OfType<VisualElement>())
                element.IsPlatformEnabled = true;
            // The alert dialog answers with its cancel button.
            MessagingCenter.Subscribe<Page, AlertArguments>(page, "Xamarin.SendAlert", (sender, alert) =>
            {
                Console.WriteLine($"Alert: {alert.Title}: {alert.Message} [{alert.Cancel}]");
                alert.SetResult(false);
            }, page);
            PrintScreen();
        }

        /// <summary>
        /// The touch screen: each line typed names the view to tap, until input ends.
        /// </summary>
        public static void TakeTaps()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                Tap(line.Trim());
        }

        public static void Tap(string name)
        {
            var view = page.Descendants().OfType<View>().FirstOrDefault(v => v.StyleId == name);
            if (view is Button button)
                ((IButtonController)button).SendClicked();
            else if (view != null)
                foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    gesture.SendTapped(view);
            else
                Console.WriteLine("no view named " + name);
            PrintScreen();
        }

        static void PrintScreen()
        {
            foreach (var view in page.Descendants().OfType<View>().Where(v => !(v is Layout)))
            {
                var photo = view is Image image ? Photo(image) : null;
                var shows = view is Image ? (photo == null ? " empty" : $" photo {photo.Width}x{photo.Height}") : "";
                Console.WriteLine($"{view.GetType().Name} {view.StyleId}{shows}".TrimEnd());
            }
        }

        // Reads the source's stream straight from its factory: GetStreamAsync would wait on the
        // caller's SynchronizationContext, which a blocked caller never frees.
        static SKBitmap Photo(Image image) =>
            image.Source is StreamImageSource source ? SKBitmap.Decode(source.Stream(CancellationToken.None).Result) : null;

        /// <summary>
        /// The gallery: offers only image files that exist; an empty answer (or the end of input)
        /// cancels and gives "".
        /// </summary>
        public static string PickPhoto()
        {
            while (true)
            {
                Console.WriteLine("photo path (empty cancels):");
                var path = Console.ReadLine()?.Trim();
                if (string.IsNullOrEmpty(path))
                    return "";
                using (var codec = File.Exists(path) ? SKCodec.Create(path) : null)
                    if (codec != null)
                        return path;
            }
        }

        /// <summary>
        /// The permission dialog grants what is asked.
        /// </summary>
        public static void RequestPermissions(params string[] permissions)
        {
            Console.WriteLine("permission granted: " + string.Join(", ", permissions));
        }

        /// <summary>
        /// The share sheet: its one receiving app is the folder that CALRANEX_SHARE_DIR names; with
        /// none, no app takes the file and it throws, as Android does.
        /// </summary>
        public static void Share(string file)
        {
            var folder = Environment.GetEnvironmentVariable("CALRANEX_SHARE_DIR");
            if (string.IsNullOrEmpty(folder))
                throw new InvalidOperationException("No Activity found to handle the share");
            var target = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(file));
            File.Copy(file, target, true);
            Console.WriteLine("shared " + target);
        }

        /// <summary>
        /// The screen capture: the page laid out at 480x800 on white, each Image that holds a photo
        /// drawn into its bounds.
        /// </summary>
        public static Bitmap CaptureScreen()
        {
            page.Layout(new Rectangle(0, 0, 480, 800));
            var screen = new SKBitmap(480, 800);
            using (var canvas = new SKCanvas(screen))
            {
                canvas.Clear(SKColors.White);
                foreach (var image in page.Descendants().OfType<Image>())
                {
                    var photo = Photo(image);
                    if (photo == null)
                        continue;
                    var bounds = image.Bounds;
                    for (var parent = image.Parent as VisualElement; parent != null; parent = parent.Parent as VisualElement)
                        bounds = bounds.Offset(parent.X, parent.Y);
                    canvas.DrawBitmap(photo, SKRect.Create((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height));
                }
            }
            return new Bitmap(screen);
        }
    }
}
