/*
 * Stack layout whose visibility follows the on-screen keyboard service's status, which is checked
 * once at construction.
 */
using System;
using Xamarin.Forms;
using GarmeNix.Helpers;

namespace GarmeNix.CustomControls
{
    public class KeyboardView : StackLayout
    {
        public KeyboardView()
        {
            var serviceProvider = (IOnScreenKeyboardAvilability)DependencyService.Get<IOnScreenKeyboardService>();
            if (serviceProvider != null)
            {
                // The view hides when no service is registered or the status is None.
                // KeyboardShown keeps the default visibility, and any other status throws
                // ArgumentOutOfRangeException.
                switch (serviceProvider.IsOnScreenKeyboardVisible())
                {
                    case OnScreenKeyboardServiceStatus.None:
                        IsVisible = false;
                        break;
                    case OnScreenKeyboardServiceStatus.KeyboardShown:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
                IsVisible = false;
        }
    }
}
