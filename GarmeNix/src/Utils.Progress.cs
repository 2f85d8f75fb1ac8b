/*
 * Shows a progress dialog titled with the export step's name.
 */
using Acr.UserDialogs;

namespace GarmeNix
{
    public static partial class Utils
    {
        public static IProgressDialog ShowProgress(ExportScreens step) => UserDialogs.Instance.Progress(step.ToString());
    }
}
