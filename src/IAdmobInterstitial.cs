/*
 * Platform contract with one Show call taking an ad unit string.
 */
namespace CalraNex
{
    public interface IAdmobInterstitial
    {
        void Show(string adUnit);
    }
}
