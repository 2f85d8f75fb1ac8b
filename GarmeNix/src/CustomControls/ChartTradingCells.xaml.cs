/*
 * Code-behind for a XAML-defined content view: the constructor loads the compiled markup, and the
 * property-change override only forwards to the base class.
 */
using Syncfusion.SfChart.XForms;
using Syncfusion.XForms.Buttons;
using GarmeNix.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Entry = Xamarin.Forms.Entry;

namespace GarmeNix.CustomControls
{
    public partial class ChartTradingCells : ContentView
    {
        public ChartTradingCells()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }
    }
}
