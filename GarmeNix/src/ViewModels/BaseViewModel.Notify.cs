/*
 * Adds a change-notification helper and an alert showing an exception's message.
 */
using System;
using Acr.UserDialogs;

namespace GarmeNix.ViewModels
{
    public abstract partial class BaseViewModel
    {
        /// <summary>
        /// With no argument, the calling member's name becomes the property name.
        /// </summary>
        protected void OnNotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "") => OnPropertyChanged(propertyName);

        /// <summary>
        /// Tells the user what went wrong.
        /// </summary>
        protected void ShowExcption(Exception ex) => UserDialogs.Instance.Alert(ex.Message, "Error");
    }
}
