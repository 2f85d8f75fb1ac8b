namespace GarmeNix.ViewModels
{
    /// <summary>How the logged-in session came to the screens.</summary>
    public class ContentViewModel
    {
        public bool IsFromLandingPage { get; set; }
        public bool IsOnLoad { get; set; }
    }
}
