using System;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class FlyoutPage1
    {
        /// <summary>
        /// The menu list, which the flyout page holds.
        /// </summary>
        Syncfusion.ListView.XForms.SfListView MenuListView => flyoutPage.MenuListView;
    }

    public partial class FlyoutPage1Flyout
    {
        /// <summary>
        /// The menu button opens the flyout when it is closed and closes it when it is open.
        /// </summary>
        void ToggleFlyout()
        {
            if (Parent is FlyoutPage1 flyoutPage)
                flyoutPage.IsPresented = !flyoutPage.IsPresented;
        }

        /// <summary>
        /// The header's users button opens the users saved on this phone.
        /// </summary>
        void UsersClicked(object sender, EventArgs e) => App.NavigatePage.PushAsync(new Views.UsersPage());

        /// <summary>
        /// Once in its flyout page, the header names the holder of the account the session holds.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (VFXClientSession.SelectedAccount != null)
                SetUsername(VFXClientSession.SelectedAccount);
        }
    }

    /// <summary>
    /// The page the flyout's logo and company name open over the app; the first commit holds no
    /// content for it.
    /// </summary>
    public partial class FlyoutPage2 : ContentPage
    {
    }
}
