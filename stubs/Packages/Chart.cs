// Stands in for the vendor's chart (Syncfusion.SfChart.XForms.SfChart): a Forms view that draws no series.
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public class SfChart : View
    {
    }
}
