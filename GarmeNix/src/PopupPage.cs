using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// A message with a title and an OK action, shown over the main page.
    /// </summary>
    public class PopupPage
    {
        string pageName, message;
        Action okAction;

        public void SetPageName(string name) => pageName = name;

        public void SetHeight(double height) { }

        public void SetExtraMessageSize(double size) { }

        public void SetMessage(string text) => message = text;

        public void SetOkAction(Action action) => okAction = action;

        public async Task DisplayAlert()
        {
            await Application.Current.MainPage.DisplayAlert(pageName, message, "OK");
            okAction?.Invoke();
        }
    }

    public static partial class Utils
    {
        /// <summary>
        /// Turns \uXXXX escapes into the characters they stand for.
        /// </summary>
        public static string StringToUnicode(string text) =>
            System.Text.RegularExpressions.Regex.Unescape(text ?? string.Empty);
    }
}
