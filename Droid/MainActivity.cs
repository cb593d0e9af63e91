using Android;
using Xamarin.Forms;

namespace CalraNex.Droid
{
    /// <summary>
    /// The app's start: sets up the Forms platform, creates the App and shows its page on the phone.
    /// </summary>
    public static class MainActivity
    {
        public static App OnCreate()
        {
            Forms.Init();
            var app = new App();
            Phone.Show(app.MainPage);
            return app;
        }

        static void Main()
        {
            OnCreate();
            Phone.TakeTaps();
        }
    }
}
