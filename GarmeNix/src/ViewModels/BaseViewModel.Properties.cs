using System.Collections.Generic;
using GarmeNix.Themes;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public abstract partial class BaseViewModel
    {
        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs; true when it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Applies the theme to the app; Default hands the choice back to the device's setting.
        /// </summary>
        protected void ChangeTheme(Theme theme)
        {
            Application.Current.UserAppTheme = theme == Theme.Dark ? OSAppTheme.Dark : theme == Theme.Light ? OSAppTheme.Light : OSAppTheme.Unspecified;
        }
    }
}
