/*
 * Numbers the flyout entries; a MenuAppPages carries one as the key that the flyout navigation
 * looks up.
 */
namespace GarmeNix.MasterPage
{
    /// <summary>
    /// The flyout menu's entries, numbered as FlyoutPage1FlyoutViewModel.SetFlyoutItems numbers them.
    /// </summary>
    public enum MenuItemTypeEnum
    {
        HomePage = 1,
        Quote = 2,
        Charts = 3,
        Process = 4,
        News = 5,
        Alerts = 6,
        MailInbox = 7,
        Journal = 8,
        AlertLogs = 9,
        BalanceSummary = 10,
        OneClickSettings = 11,
        Reports = 12,
        Notification = 13,
        About = 14,
        FAQ = 15,
        /// <summary>
        /// No entry has 16, so Logout is 17.
        /// </summary>
        Logout = 17
    }

    public class MenuAppPages
    {
        public MenuItemTypeEnum Index { get; set; }
    }
}
