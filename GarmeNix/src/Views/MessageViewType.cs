/*
 * The kinds of message view that MessageViewArgs can carry.
 */
namespace GarmeNix.Views
{
    public enum MessageViewType
    {
        AuthenticationPop,
        UpdateMWView
    }
}
