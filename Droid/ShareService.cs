using System.IO;
using Android;
using CalraNex.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(ShareService))]
namespace CalraNex.Droid
{
    /// <summary>
    /// Writes the image to a file and hands it to the phone's share sheet, which throws when no app
    /// can take it.
    /// </summary>
    public class ShareService : IShare
    {
        public void Share(byte[] imagem)
        {
            var arquivo = Path.Combine(Path.GetTempPath(), "CalraNex.png");
            File.WriteAllBytes(arquivo, imagem);
            Phone.Share(arquivo);
        }

        public void VerificaPermissoes()
        {
            Phone.RequestPermissions("android.permission.WRITE_EXTERNAL_STORAGE");
        }
    }
}
