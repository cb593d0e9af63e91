/*
 * Empty Forms view; Page1 inserts one at the top of painelCabecalho.
 */
using Xamarin.Forms;

namespace CalraNex
{
    public class MyBanner : View
    {
        public MyBanner(){}
    }
}
