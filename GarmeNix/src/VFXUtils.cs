/*
 * Declares VFXUtils as a sealed class, so no type can derive from it.
 */
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GarmeNix
{
    public sealed class VFXUtils
    {
    }
}
