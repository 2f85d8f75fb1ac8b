using System.Threading.Tasks;

namespace GarmeNix
{
    public partial class MainPage
    {
        /// <summary>
        /// The tabs stop following prices once the home page is left; each tab's view model asks
        /// the session again when it appears.
        /// </summary>
        Task StreamClose()
        {
            Xamarin.Forms.MessagingCenter.Send(this, "StreamClose");
            return Task.CompletedTask;
        }
    }
}
