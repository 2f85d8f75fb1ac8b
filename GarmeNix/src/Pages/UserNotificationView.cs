using System.Threading.Tasks;

namespace GarmeNix.Pages
{
    public static class UserNotificationView
    {
        /// <summary>
        /// Set when a push message asks for the list, so the next load marks its items as seen.
        /// </summary>
        public static bool MarkAsSeenAfterRequestedByNotification { get; set; }

        /// <summary>
        /// Reloads the user's notifications; no notification source is reached yet, so the list
        /// stays as it is.
        /// </summary>
        public static Task LoadUserNotificationContent()
        {
            MarkAsSeenAfterRequestedByNotification = false;
            return Task.CompletedTask;
        }
    }
}
