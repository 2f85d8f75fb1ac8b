using GarmeNix.ViewsModels;

namespace GarmeNix.Views
{
    public partial class MailPage
    {
        /// <summary>
        /// The mail view model searches through this page's list, so it is handed the page.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is MailViewModel viewModel)
                viewModel.MailPage = this;
        }
    }
}
