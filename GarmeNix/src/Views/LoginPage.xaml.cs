/*
 * Code-behind for the login screen. The XAML supplies the layout, and the focus, tap and selection
 * handlers here have empty bodies. The only logic is in OnAppearing, which clears the shared
 * Constants.reloadPage flag before deferring to the base class. Both constructors do nothing but
 * load the XAML. AutofillEffect is a routing effect whose Type can only be written, for example
 * from XAML, and is stored in a private field.
 */
using System;
using System.ComponentModel;
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.XForms.ComboBox.SelectionChangedEventArgs;

namespace GarmeNix.Views
{
    [DesignTimeVisible(false)]
    
    public partial class LoginPage : ContentPage
    {
        public double Screenheight;
        public LoginPage()
        {
            InitializeComponent();
        }
        public LoginPage(bool witherror)
        {
            InitializeComponent();
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            // reloadPage is static state shared through Constants. It is reset on each appearance,
            // so a later appearance sees false unless other code sets it to true again.
            if (Constants.reloadPage == true)
            {
                Constants.reloadPage = false;
            }

            base.OnAppearing();
        }

        private void Entry_Focused(object sender, FocusEventArgs e)
        {

        }

        public async void FillData()
        {
        }

        private void Label_Focused(object sender, FocusEventArgs e)
        {
        }

        private void Label_Focused_1(object sender, FocusEventArgs e)
        {
        }

        private void ServerName_Focused(object sender, FocusEventArgs e)
        {
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }
    }

    /// <summary>
    /// Routing effect resolved by the name "GarmeNix.AutofillEffect"; the platform effect must be
    /// exported under that group and name or it never attaches.
    /// </summary>
    public class AutofillEffect : RoutingEffect
    {
        private AutofillContentType type;

        public AutofillEffect() : base("GarmeNix." + nameof(AutofillEffect))
        {
        }

        /// <summary>
        /// Type has a setter but no getter. The assigned value goes into the type field, and
        /// nothing in this class reads it back.
        /// </summary>
        public AutofillContentType Type
        {
            set { type = value; }
        }
    }
}
