namespace GarmeNix.HelperClasses
{
    /// <summary>The watch list's customize page, as the quote view opens it (over the page, with no view model of its own).</summary>
    public class CustomizeMW : Views.CustomizeMWPage
    {
        public CustomizeMW() : base(null)
        {
        }
    }
}
