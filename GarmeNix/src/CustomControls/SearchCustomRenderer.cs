/*
 * Adds no members to SearchBar; only its distinct type differs.
 */
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    public class SearchCustomRenderer : SearchBar
    {
        public SearchCustomRenderer()
        {
        }
    }
}
