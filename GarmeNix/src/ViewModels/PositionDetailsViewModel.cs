namespace GarmeNix.ViewModels
{
    /// <summary>An open position's details screen (the partial close's among them): whether its partial-close popup shows.</summary>
    public class PositionDetailsViewModel : BaseViewModel
    {
        bool partialClosePopupLayoutVisible;

        public bool PartialClosePopupLayoutVisible
        {
            get => partialClosePopupLayoutVisible;
            set { partialClosePopupLayoutVisible = value; OnPropertyChanged(); }
        }

        public override void OnCallBack()
        {
        }
    }
}
