using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android;
using CalraNex.Droid;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace CalraNex.Tests
{
    // The app started as MainActivity starts it, on the stand-in phone: typed taps and gallery
    // answers go in through the console, and what the phone prints comes out through it.
    public class AppTests : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public AppTests()
        {
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CALRANEX_SHARE_DIR", null);
            Directory.Delete(folder, true);
        }

        string Photo(int width, int height)
        {
            var path = Path.Combine(folder, $"{width}x{height}.png");
            using (var bitmap = new SKBitmap(width, height))
            using (var file = File.Create(path))
            {
                bitmap.Erase(SKColors.Red);
                bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            }
            return path;
        }

        static void Type(string lines) => Console.SetIn(new StringReader(lines));

        static SKCodec Shown(Page1 page, string slot)
        {
            var source = page.FindByName<Image>(slot).Source as StreamImageSource;
            // A slot with no StreamImageSource gives null, which the tests count as showing
            // nothing.
            return source == null ? null : SKCodec.Create(source.Stream(CancellationToken.None).Result);
        }

        [Fact]
        public void StartOpensPage1WithTheBannerFirstInTheHeader()
        {
            var page = Assert.IsType<Page1>(MainActivity.OnCreate().MainPage);

            Assert.IsType<MyBanner>(page.FindByName<StackLayout>("painelCabecalho").Children[0]);
            Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("permission granted"));
            Assert.Contains("Image imageCasaco empty", output.ToString());
        }

        [Fact]
        public void PickedPhotoIsReducedToAtMost640AsJpeg()
        {
            var page = (Page1)MainActivity.OnCreate().MainPage;

            Type(Photo(1000, 500) + "\n");
            Phone.Tap("imageCasaco");
            Type(Photo(300, 200) + "\n");
            Phone.Tap("imageMeias");

            var casaco = Shown(page, "imageCasaco");
            Assert.Equal(SKEncodedImageFormat.Jpeg, casaco.EncodedFormat);
            // The 1000x500 photo must arrive as 640x320, with the longer side cut to 640 and the
            // 2:1 ratio kept, while the 300x200 photo is already within the limit and keeps its
            // size.
            Assert.Equal(new SKSizeI(640, 320), casaco.Info.Size);
            Assert.Equal(new SKSizeI(300, 200), Shown(page, "imageMeias").Info.Size);
        }

        [Fact]
        public void CancelledPickOrPhotoWithNoSlotWaitingChangesNothing()
        {
            var page = (Page1)MainActivity.OnCreate().MainPage;

            Type("\n");
            Phone.Tap("imageCamisa");
            Assert.Null(Shown(page, "imageCamisa"));

            // Two paths are queued: the tap uses the first one for imageCinto, and the direct
            // picker call then uses the second one with no slot waiting, so exactly one slot may
            // end up holding a photo.
            Type(Photo(300, 200) + "\n" + Photo(400, 100) + "\n");
            Phone.Tap("imageCinto");
            DependencyService.Get<IPhoto>().RetornaCaminhoPicker();
            Assert.Equal(new SKSizeI(300, 200), Shown(page, "imageCinto").Info.Size);
            Assert.Equal(1, new[] { "imageCasaco", "imageCamisa", "imageGravata", "imageCalcaSaiaVestido", "imageSutia",
                "imageCinto", "imageRoupaDeBaixo", "imageSapatos", "imageMeias" }.Count(slot => Shown(page, slot) != null));
        }

        [Fact]
        public void PostSharesTheScreenWithThePhotoInItsSlot()
        {
            Environment.SetEnvironmentVariable("CALRANEX_SHARE_DIR", folder);
            MainActivity.OnCreate();
            Type(Photo(300, 200) + "\n");
            Phone.Tap("imageCasaco");

            Phone.Tap("appBarButtonPost");

            using (var codec = SKCodec.Create(Path.Combine(folder, "CalraNex.png")))
            using (var screen = SKBitmap.Decode(codec))
            {
                Assert.Equal(SKEncodedImageFormat.Png, codec.EncodedFormat);
                Assert.Equal(new SKSizeI(480, 800), screen.Info.Size);
                // The bottom-right corner must stay the white background that the capture starts
                // from.
                Assert.Equal(SKColors.White, screen.GetPixel(470, 790));
                // At the 480x800 layout, the point (80,150) is expected to fall inside the
                // imageCasaco slot, so the red test photo must show there.
                var slot = screen.GetPixel(80, 150);
                Assert.True(slot.Red > 200 && slot.Green < 50 && slot.Blue < 50, slot.ToString());
            }
        }

        [Fact]
        public void PostWithNoAppToSendShowsTheAlert()
        {
            MainActivity.OnCreate();

            Phone.Tap("appBarButtonPost");

            Assert.Contains("Alert: Alert: There is no App to Send [Ok]", output.ToString());
        }

        [Fact]
        public void HelpIconOpensTheHelpPage()
        {
            MainActivity.OnCreate();

            Phone.Tap("imageHelp");

            Assert.Contains("open http://help.example/personalstylist", output.ToString());
        }
    }
}
