/*
 * Menu entries with implicit values: Quotes is 0 and Logout is 11.
 */
namespace GarmeNix.Models
{
    public enum MenuItemType
    {
        Quotes,
        Trades,
        Orders,
        Chart,
        Accounts,
        History,
        SocialTrading,
        vStore,
        NetTrade,
        Settings,
        About,
        Logout
    }
}
