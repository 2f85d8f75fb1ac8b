using System.Threading.Tasks;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class FlyoutPage1
    {
        /// <summary>
        /// Opens a screen in the detail by its name, for the item it acts on: "Mail" opens a new
        /// mail in reply to the given mail's sender.
        /// </summary>
        public async Task NavigatePage(string name, object item)
        {
            if (name == "Mail" && item is Mail mail)
                await Detail.Navigation.PushAsync(new SendMailPage(mail.From, "RE: " + mail.Subject));
            IsPresented = false;
        }
    }
}
