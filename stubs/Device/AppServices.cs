// Stands in for the phone's platform code behind the app's DependencyService interfaces.
using Xamarin.Forms;

namespace Handset
{
    static class AppServices
    {
        public static void Register()
        {
        }
    }
}
