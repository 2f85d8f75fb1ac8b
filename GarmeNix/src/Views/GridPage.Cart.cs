/*
 * Holds the grid page's chosen position, its bucket-list view model and a close-by flag, and shows
 * progress when the export tab is tapped.
 */
using System;
using GarmeNix.Responses;
using GarmeNix.ViewModels;

namespace GarmeNix.Views
{
    public partial class GridPage
    {
        public OpenPosition source = new OpenPosition();
        public BucketListViewModel bucketListViewModel = new BucketListViewModel();
        /// <summary>
        /// This private alias reads the public field, so both always name the same instance.
        /// </summary>
        BucketListViewModel BucketListViewModel => bucketListViewModel;
        public bool IsCloseByPosition;

        /// <summary>Shows the export running.</summary>
        void customTabs_Clicked(object sender, EventArgs e) => progressDisplay.IsVisible = true;
    }
}
