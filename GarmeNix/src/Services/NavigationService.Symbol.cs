using System.Threading.Tasks;
using GarmeNix.Enums;
using GarmeNix.Responses;
using GarmeNix.Views.AddTradesPage;
using Xamarin.Forms;

namespace GarmeNix.Services
{
    public partial class NavigationService
    {
        /// <summary>
        /// Opens the page of the view model named, for the symbol given: the order page for the
        /// order view model. True once it is open; false for a view model with no page.
        /// </summary>
        public async Task<bool> NavigateToAsync<TViewModel>(object sender, MWSymbol symbol, NavigationType type)
        {
            Page page = typeof(TViewModel) == typeof(AddTradesViewModel) ? new AddTradePage(symbol) : null;
            if (page == null)
                return false;
            if (type == NavigationType.Modal)
                await App.NavigatePage.PushModalAsync(page);
            else
                await App.NavigatePage.PushAsync(page);
            return true;
        }
    }
}
