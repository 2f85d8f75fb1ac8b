namespace GarmeNix.Helpers
{
    /// <summary>
    /// The platform's on-screen keyboard service, fetched through the DependencyService.
    /// </summary>
    public interface IOnScreenKeyboardService
    {
    }

    /// <summary>
    /// Tells whether the platform's on-screen keyboard is shown.
    /// </summary>
    public interface IOnScreenKeyboardAvilability
    {
        OnScreenKeyboardServiceStatus IsOnScreenKeyboardVisible();
    }

    public enum OnScreenKeyboardServiceStatus
    {
        None,
        KeyboardShown
    }
}
