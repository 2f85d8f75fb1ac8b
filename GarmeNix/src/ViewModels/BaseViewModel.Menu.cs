/*
 * Adds a menu-shown flag and a shortcut to the running Application.
 */
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public abstract partial class BaseViewModel
    {
        public bool IsMenuShown { get; set; }

        protected Application Current => Application.Current;
    }
}
