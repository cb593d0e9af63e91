using System.IO;
using System.Threading.Tasks;
using Android;
using Android.Graphics;
using CalraNex.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(ScreenshotService))]
namespace CalraNex.Droid
{
    /// <summary>
    /// Takes the phone's screen capture and gives it as PNG bytes.
    /// </summary>
    public class ScreenshotService : IScreenshotManager
    {
        public async Task<byte[]> CaptureAsync()
        {
            var tela = Phone.CaptureScreen();
            using (var ms = new MemoryStream())
            {
                await tela.CompressAsync(Bitmap.CompressFormat.Png, 100, ms);
                return ms.ToArray();
            }
        }
    }
}
