/*
 * Platform photo contract: Page1 calls RetornaCaminhoPicker and gets the pick back through
 * ImageSelected.
 */
using System;

namespace CalraNex
{
    public interface IPhoto
    {
        event EventHandler<ImageSourceEventArgs> ImageSelected;

        String ShouldTakePicture(string nomeArquivo);

        bool FileExists(string arquivo);

        String RetornaCaminhoArquivos();

        void RetornaCaminhoPicker();
    }
}
