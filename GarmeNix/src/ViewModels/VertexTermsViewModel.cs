using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// The terms page's HTML source and the text shown while it loads.
    /// </summary>
    public class VertexTermsViewModel : BaseViewModel
    {
        private WebViewSource vertexTermsHtmlSource;
        private string loader;

        public WebViewSource VertexTermsHtmlSource
        {
            get => vertexTermsHtmlSource;
            set { vertexTermsHtmlSource = value; OnPropertyChanged(); }
        }

        public string Loader
        {
            get => loader;
            set { loader = value; OnPropertyChanged(); }
        }

        public override void OnCallBack()
        {
        }
    }
}
