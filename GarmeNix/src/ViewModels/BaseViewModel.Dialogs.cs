using Acr.UserDialogs;

namespace GarmeNix.ViewModels
{
    public abstract partial class BaseViewModel
    {
        /// <summary>
        /// The dialogs (alerts, prompts, toasts, loading) a view model shows.
        /// </summary>
        protected UserDialogs Dialogs => UserDialogs.Instance;
    }
}
