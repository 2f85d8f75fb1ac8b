/*
 * Adds no members to Editor; only its distinct type differs.
 */
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    public class CustomEditor : Editor
    {
        public CustomEditor()
        {
        }
    }
}
