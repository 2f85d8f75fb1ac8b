/*
 * Date picker that starts at the current date and is coloured by the application's TextColor
 * resource.
 */
using System;
using Xamarin.Forms;
namespace GarmeNix.CustomControls
{
    public class BorderlessDatePicker : DatePicker
    {
        public BorderlessDatePicker()
        {
            Date = DateTime.Now;
            TextColor = (Color)Application.Current.Resources["TextColor"];
        }
    }
}
