using GarmeNix.Classes;
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    /// <summary>An entry for an e-mail address: valid when its text is one.</summary>
    public class EmailEntry : Entry
    {
        public bool IsValid => Text.IsFollowingRegex(Constants.REGEX_EMAIL);
    }
}
