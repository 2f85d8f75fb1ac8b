// Stands in for the phone's platform code behind the app's DependencyService interfaces.
using System;
using System.IO;
using GarmeNix;
using Xamarin.Forms;

namespace Handset
{
    static class AppServices
    {
        public static void Register()
        {
            DependencyService.Register<IParticularApi, ParticularApi>();
            DependencyService.Register<GarmeNix.Interfaces.IFileManager, FileManager>();
        }

        sealed class ParticularApi : IParticularApi
        {
            public void ExitApplication() => Device.PlatformServices.QuitApplication();

            // The stand-in has no motor.
            public void VibrateNow() { }

            public int GetScreenHeight() => (int)Device.Info.ScaledScreenSize.Height;
        }

        /// <summary>Saves an exported file in the phone's data folder, under Exports.</summary>
        sealed class FileManager : GarmeNix.Interfaces.IFileManager
        {
            public void SaveExportedDataToFile(string fileName, MemoryStream stream, string contentType, string folder, string exception)
            {
                var dir = Path.Combine((string)AppContext.GetData("Phone.DataDirectory"), "Exports", folder ?? "");
                Directory.CreateDirectory(dir);
                File.WriteAllBytes(Path.Combine(dir, fileName), stream.ToArray());
            }
        }
    }
}
