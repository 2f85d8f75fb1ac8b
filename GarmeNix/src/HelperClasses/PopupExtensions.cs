using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarmeNix.HelperClasses
{
    public static class PopupExtensions
    {
        /// <summary>Shows the page as a popup over the current one (a modal page here).</summary>
        public static Task PushPopupAsync(this INavigation navigation, Page page) => navigation.PushModalAsync(page);
    }
}
