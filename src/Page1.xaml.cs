/*
 * Page with nine image slots that the user fills with photos, plus a header banner, a
 * screenshot-share handler and a help link. Tapping a slot stores that slot's name in fotoTapeada
 * and asks the IPhoto service to open a picker. The service later raises ImageSelected, and its
 * handler shrinks the bitmap to at most 640 pixels per side, encodes it as JPEG and shows it in
 * the slot named by fotoTapeada. That field is the only link between tap and result, so a second
 * tap before the pick returns changes which slot receives it.
 */
using System;
using System.Linq;
using System.IO;
using Xamarin.Forms;

namespace CalraNex
{
    public partial class Page1 : ContentPage
    {
        /// <summary>
        /// Resolved once in the constructor; its ImageSelected event delivers picked photos to this
        /// page.
        /// </summary>
        IPhoto servicoPhoto;
        /// <summary>
        /// Name of the slot awaiting a photo; when it matches no case, a picked image is dropped by
        /// the default branch.
        /// </summary>
        string fotoTapeada="";
        string enderecoAnuncio = "http://play.google.com/store/apps/dev?id=DEVELOPER_ID";
        int contadorAnuncios = 0;

        public Page1()
        {
            // Must run first: it creates the named images and painelCabecalho that the following
            // lines reference.
            InitializeComponent();

            // Each image gets its own recognizer, and the handlers differ only in the slot name
            // they record.
            var tapGestureHelp = new TapGestureRecognizer();
            tapGestureHelp.Tapped += imageHelp_Tapped;
            imageHelp.GestureRecognizers.Add(tapGestureHelp);

            var tapGestureCasaco = new TapGestureRecognizer();
            tapGestureCasaco.Tapped += imageCasaco_Tapped;
            imageCasaco.GestureRecognizers.Add(tapGestureCasaco);

            var tapGestureCamisa = new TapGestureRecognizer();
            tapGestureCamisa.Tapped += imageCamisa_Tapped;
            imageCamisa.GestureRecognizers.Add(tapGestureCamisa);

            var tapGestureGravata = new TapGestureRecognizer();
            tapGestureGravata.Tapped += imageGravata_Tapped;
            imageGravata.GestureRecognizers.Add(tapGestureGravata);

            var tapGestureCalcaSaiaVestido = new TapGestureRecognizer();
            tapGestureCalcaSaiaVestido.Tapped += imageCalcaSaiaVestido_Tapped;
            imageCalcaSaiaVestido.GestureRecognizers.Add(tapGestureCalcaSaiaVestido);

            var tapGestureSutia = new TapGestureRecognizer();
            tapGestureSutia.Tapped += imageSutia_Tapped;
            imageSutia.GestureRecognizers.Add(tapGestureSutia);

            var tapGestureCinto = new TapGestureRecognizer();
            tapGestureCinto.Tapped += imageCinto_Tapped;
            imageCinto.GestureRecognizers.Add(tapGestureCinto);

            var tapGestureRoupaDeBaixo = new TapGestureRecognizer();
            tapGestureRoupaDeBaixo.Tapped += imageRoupaDeBaixo_Tapped;
            imageRoupaDeBaixo.GestureRecognizers.Add(tapGestureRoupaDeBaixo);

            var tapGestureSapatos = new TapGestureRecognizer();
            tapGestureSapatos.Tapped += imageSapatos_Tapped;
            imageSapatos.GestureRecognizers.Add(tapGestureSapatos);

            var tapGestureMeias = new TapGestureRecognizer();
            tapGestureMeias.Tapped += imageMeias_Tapped;
            imageMeias.GestureRecognizers.Add(tapGestureMeias);


            // Attached once here, so each selection the service raises reaches
            // ServicoPhoto_ImageSelected.
            servicoPhoto = DependencyService.Get<IPhoto>();
            servicoPhoto.ImageSelected += ServicoPhoto_ImageSelected;

            // Index 0 places the banner ahead of whatever the XAML already put in painelCabecalho.
            MyBanner barra = new MyBanner();
            painelCabecalho.Children.Insert(0, barra);

            // Runs during construction, before this page makes any photo or share request.
            DependencyService.Get<IShare>().VerificaPermissoes();
 
        }

 

        /// <summary>
        /// Shared pattern of all slot handlers: record the target slot, then open the picker; the
        /// result arrives later through ImageSelected.
        /// </summary>
        private void imageCasaco_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageCasaco";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private void imageCamisa_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageCamisa";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private void imageGravata_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageGravata";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private void imageCalcaSaiaVestido_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageCalcaSaiaVestido";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private void imageSutia_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageSutia";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private void imageCinto_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageCinto";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private void imageRoupaDeBaixo_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageRoupaDeBaixo";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private void imageSapatos_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageSapatos";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private void imageMeias_Tapped(object sender, EventArgs e)
        {
            fotoTapeada = "imageMeias";
            servicoPhoto.RetornaCaminhoPicker();
        }

        private async void ServicoPhoto_ImageSelected(object sender, ImageSourceEventArgs e)
        {
            // An empty Path skips all work and leaves fotoTapeada set, so the slot stays armed for
            // the next pick.
            if (e.Path != "")
            {
                var bitmap = e.Bitmap;
                int srcWidth = bitmap.Width;
                int srcHeight = bitmap.Height;
                int newWidth = srcWidth;
                int newHeight = srcHeight;
                // Images within 640x640 keep their size but are still re-encoded below; only
                // larger ones are scaled down.
                if (srcWidth > 640 || srcHeight > 640)
                {
                    var ratio = srcWidth / 640.0;
                    var ratioY = srcHeight / 640.0;
                    // The divisor is the larger ratio, not rounded, so the larger side comes out at
                    // 640: 2000x1000 gives divisor 3.125, result 640x320.
                    var maxRatio = ratio;
                    if (ratio < ratioY) maxRatio = ratioY;
                    // Casting truncates: 1000x3000 gives ratios 1.5625 and 4.6875, divides by
                    // 4.6875 to 213.33x640, and ends as 213x640.
                    newWidth = (int)(srcWidth / maxRatio);
                    newHeight = (int)(srcHeight / maxRatio);
                }
                // The false argument turns off filtering during scaling; the call also runs when
                // the size is unchanged.
                var scaledBitmap = Android.Graphics.Bitmap.CreateScaledBitmap(bitmap, newWidth, newHeight, false);
                using (var ms = new MemoryStream())
                {
                    // Quality 50 on the 0-100 JPEG scale gives a smaller byte array, which the
                    // slot then keeps in memory.
                    await scaledBitmap.CompressAsync(Android.Graphics.Bitmap.CompressFormat.Jpeg, 50, ms);
                    // ToArray copies the bytes out, so the array stays usable after the using
                    // block disposes ms.
                    byte[] imageByteArray = ms.ToArray();


                    // fotoTapeada is read after the await, so a tap made while compressing decides
                    // which slot gets the image.
                    switch (fotoTapeada)
                    {
                        case "imageCasaco":
                            // The factory creates a new MemoryStream on each call, because a
                            // stream that has been read cannot be read again; every case uses this
                            // form.
                            imageCasaco.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            // Clearing the name disarms the slot, so a later pick without a new
                            // tap falls to the default branch.
                            fotoTapeada = "";
                            break;
                        case "imageCamisa":
                            imageCamisa.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            fotoTapeada = "";
                            break;
                        case "imageGravata":
                            imageGravata.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            fotoTapeada = "";
                            break;
                        case "imageCalcaSaiaVestido":
                            imageCalcaSaiaVestido.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            fotoTapeada = "";
                            break;
                        case "imageSutia":
                            imageSutia.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            fotoTapeada = "";
                            break;
                        case "imageCinto":
                            imageCinto.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            fotoTapeada = "";
                            break;
                        case "imageRoupaDeBaixo":
                            imageRoupaDeBaixo.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            fotoTapeada = "";
                            break;
                        case "imageSapatos":
                            imageSapatos.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            fotoTapeada = "";
                            break;
                        case "imageMeias":
                            imageMeias.Source = ImageSource.FromStream(() => new MemoryStream(imageByteArray));
                            fotoTapeada = "";
                            break;
                        // An empty or unknown slot name discards the encoded image.
                        default:
                            break;
                    }
                }
            }

        }



        /// <summary>
        /// The capture runs outside the try, so only failures from Share show the alert, and a
        /// capture failure is not caught here.
        /// </summary>
        async void appBarButtonPost_Click(object sender, EventArgs e)
        {
            var screenshotManager = DependencyService.Get<IScreenshotManager>();
            byte[] bytes = await screenshotManager.CaptureAsync();
            try
            {
                DependencyService.Get<IShare>().Share(bytes);
            }
            catch (Exception)
            {
                // Any exception from Share, whatever its cause, produces this same message.
                await DisplayAlert("Alert", "There is no App to Send", "Ok");
            }

        }



        private void imageHelp_Tapped(object sender, EventArgs e)
        {
            // The URI is handed to the device to open; this code does not check whether that
            // succeeds.
            Device.OpenUri(new Uri("http://help.example/personalstylist"));
        }


    }
}
