namespace GarmeNix
{
    /// <summary>
    /// The platform calls App makes; each phone platform registers its implementation with the
    /// DependencyService.
    /// </summary>
    public interface IParticularApi
    {
        void ExitApplication();

        void VibrateNow();

        int GetScreenHeight();
    }
}
