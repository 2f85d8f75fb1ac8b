using Xamarin.Forms;

namespace GarmeNix.Services
{
    public class ThemeServices
    {
        /// <summary>Loads the chosen theme's dictionary again.</summary>
        public void UpdateTheme() => App.Instance.SetAppTheme(Application.Current.UserAppTheme);
    }
}
