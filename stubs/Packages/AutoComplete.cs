// Stands in for the vendor's auto-complete box (Syncfusion.SfAutoComplete.XForms.SfAutoComplete): a Forms Entry that keeps its suggestion settings.
using Xamarin.Forms;

namespace Syncfusion.SfAutoComplete.XForms
{
    public class SfAutoComplete : Entry
    {
        public string TextMemberPath { get; set; }
        public bool ShowClearButton { get; set; }
        public string ClearButtonPath { get; set; }
        public double ClearButtonWidth { get; set; }
        public double ClearButtonHeight { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool ShowMultiSelectAllItemsOption { get; set; }
        public bool ShowMultiSelectClearButton { get; set; }
        public string MultiSelectAllText { get; set; }
    }
}
