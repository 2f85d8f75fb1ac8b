// Stands in for the phone's platform code behind the app's DependencyService interfaces.
using GarmeNix;
using Xamarin.Forms;

namespace Handset
{
    static class AppServices
    {
        public static void Register()
        {
            DependencyService.Register<IParticularApi, ParticularApi>();
        }

        sealed class ParticularApi : IParticularApi
        {
            public void ExitApplication() => Device.PlatformServices.QuitApplication();

            // The stand-in has no motor.
            public void VibrateNow() { }

            public int GetScreenHeight() => (int)Device.Info.ScaledScreenSize.Height;
        }
    }
}
