// Stands in for the vendor's chart (Syncfusion.SfChart.XForms.SfChart): a Forms view that draws no series.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public class SfChart : View
    {
        /// <summary>Raised when a data point is selected; nothing is drawn, so nothing selects one.</summary>
        public event EventHandler<ChartSelectionEventArgs> SelectionChanged;
    }

    public class ChartSelectionEventArgs : EventArgs
    {
    }
}
