namespace GarmeNix.ViewModels
{
    public abstract partial class BaseViewModel
    {
        /// <summary>
        /// Tells the bindings that every property may have changed, so texts that depend on others
        /// are read again.
        /// </summary>
        protected void PropChange()
        {
            OnPropertyChanged(string.Empty);
        }
    }
}
