/*
 * Android side of IPhoto, registered with Xamarin.Forms' DependencyService by the assembly
 * attribute so shared code can reach it through DependencyService.Get. RetornaCaminhoPicker asks
 * the phone's gallery for a path and raises ImageSelected with the image source, the path and the
 * decoded bitmap, while the other members only build or check paths under the Pictures folder.
 */
using System;
using System.IO;
using Android;
using Android.Graphics;
using CalraNex.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(PhotoService))]
namespace CalraNex.Droid
{
    /// <summary>
    /// Picks a photo from the phone's gallery and hands it to ImageSelected; a cancelled pick gives
    /// an empty Path.
    /// </summary>
    public class PhotoService : IPhoto
    {
        public event EventHandler<ImageSourceEventArgs> ImageSelected;

        public void RetornaCaminhoPicker()
        {
            string caminho = Phone.PickPhoto();
            // A cancelled pick still raises the event, with a null source and bitmap, so a
            // listener learns the pick ended.
            if (caminho == "")
                ImageSelected?.Invoke(this, new ImageSourceEventArgs(null, "", null));
            else
                ImageSelected?.Invoke(this, new ImageSourceEventArgs(ImageSource.FromFile(caminho), caminho, BitmapFactory.DecodeFile(caminho)));
        }

        public bool FileExists(string arquivo)
        {
            return File.Exists(arquivo);
        }

        public String RetornaCaminhoArquivos()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        public String ShouldTakePicture(string nomeArquivo)
        {
            return System.IO.Path.Combine(RetornaCaminhoArquivos(), nomeArquivo);
        }
    }
}
