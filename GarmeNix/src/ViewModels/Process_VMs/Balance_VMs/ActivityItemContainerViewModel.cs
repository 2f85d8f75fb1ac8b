namespace GarmeNix.ViewModels.Process_VMs.Balance_VMs
{
    public static class ActivityItemContainerViewModel
    {
        /// <summary>
        /// Whether the flyout menu is open; cleared once a menu action has been carried out.
        /// </summary>
        public static bool MenuStatus { get; set; }
    }
}
