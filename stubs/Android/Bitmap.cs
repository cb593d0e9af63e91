// Stand-in for Mono.Android's Android.Graphics.Bitmap and BitmapFactory: the members the app calls,
// with the decoding, scaling and encoding done for real by SkiaSharp.
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace Android.Graphics
{
    public class Bitmap
    {
        public enum CompressFormat { Jpeg, Png }

        internal readonly SKBitmap Pixels;

        internal Bitmap(SKBitmap pixels)
        {
            Pixels = pixels;
        }

        public int Width => Pixels.Width;
        public int Height => Pixels.Height;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var sampling = new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest);
            return new Bitmap(src.Pixels.Resize(new SKImageInfo(dstWidth, dstHeight), sampling));
        }

        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream)
        {
            var encoded = format == CompressFormat.Jpeg ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png;
            // Here the encoding finishes before the task is returned, unlike Xamarin.Android's
            // CompressAsync, which compresses on another thread.
            return Task.FromResult(Pixels.Encode(stream, encoded, quality));
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeFile(string pathName)
        {
            var pixels = SKBitmap.Decode(pathName);
            return pixels == null ? null : new Bitmap(pixels);
        }
    }
}
