using System.Collections.Generic;
using GarmeNix.Responses;
using Syncfusion.XForms.ComboBox;

namespace GarmeNix.Views
{
    public partial class CreateDemoPage
    {
        /// <summary>
        /// The countries whose accounts take a deposit.
        /// </summary>
        static readonly List<string> FCAList = new List<string> { "United Kingdom (GB)" };

        Server selectedServer;

        SfComboBox SelectedCountry;

        /// <summary>
        /// Cleared once the demo account is made and the page is done with.
        /// </summary>
        public bool IsActive { get; set; } = true;

        public CreateDemoPage() : this((Server)null)
        {
        }

        /// <summary>
        /// Bound to the demo form's view model, the page is the one it works on.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is ViewModels.CreateDemoViewModel viewModel)
                viewModel.pagereference = this;
        }
    }

    public static class LocationGridPage
    {
        /// <summary>
        /// The server whose locations are shown, and whether they are shown again from the start.
        /// </summary>
        public static Server Server { get; private set; }

        public static void RefreshDataGridView(Server server, bool reload) => Server = server;
    }
}
