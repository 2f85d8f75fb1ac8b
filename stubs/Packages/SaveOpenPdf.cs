// Stands in for Plugin.XamarinFormsSaveOpenPDFPackage: the phone has no PDF viewer, so opening a PDF shows its path as an alert.
using Xamarin.Forms;

namespace Plugin.XamarinFormsSaveOpenPDFPackage
{
    public static class PdfFile
    {
        public static void OpenPdf(string path) =>
            Application.Current?.MainPage?.DisplayAlert("PDF", path, "OK");
    }
}
