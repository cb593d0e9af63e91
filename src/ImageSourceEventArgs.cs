using System;
using Android.Graphics;
using Xamarin.Forms;

namespace CalraNex
{
    /// <summary>
    /// Event data for a picked photo; Page1 reads Path and Bitmap, not ImageSource.
    /// </summary>
    public class ImageSourceEventArgs: EventArgs
    {
        public ImageSourceEventArgs (ImageSource imageSource, string path, Bitmap bitmap)
        {
            // Every value is set once here; the setters are private, so the object does not change
            // after creation.
            this.ImageSource = imageSource;
            this.Path = path;
            this.Bitmap = bitmap;
        }

        public ImageSource ImageSource { get; private set; }
        public string Path { get; private set; }

        public Bitmap Bitmap { get;private set; }
    }
}
