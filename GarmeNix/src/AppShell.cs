using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarmeNix
{
    public static class AppShell
    {
        /// <summary>Shows a message with an OK button over the current page.</summary>
        public static Task ShowOkMessageAsync(string title, string message) =>
            Application.Current.MainPage.DisplayAlert(title, message, Translate.Ok);
    }
}
