/*
 * Platform contract for sharing image bytes; Page1 calls VerificaPermissoes while constructing.
 */
namespace CalraNex
{
    public interface IShare
    {
        void Share(byte[] imagem);

        void VerificaPermissoes();
    }
}
