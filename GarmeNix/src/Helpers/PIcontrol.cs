using Acr.UserDialogs;

namespace GarmeNix.Helpers
{
    /// <summary>
    /// The busy indicator shown over the app while a screen loads.
    /// </summary>
    public static class PIcontrol
    {
        public static void IsBusy(bool busy)
        {
            if (busy)
                UserDialogs.Instance.ShowLoading();
            else
                UserDialogs.Instance.HideLoading();
        }
    }
}
