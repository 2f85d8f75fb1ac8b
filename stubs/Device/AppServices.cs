// Stands in for the phone's platform code behind the app's DependencyService interfaces.
using System;
using System.IO;
using GarmeNix;
using GarmeNix.Interfaces;
using GarmeNix.Services;
using Xamarin.Forms;

namespace Handset
{
    static class AppServices
    {
        public static void Register()
        {
            DependencyService.Register<IParticularApi, ParticularApi>();
            DependencyService.Register<GarmeNix.Interfaces.IFileManager, FileManager>();
            DependencyService.Register<IDeviceService, DeviceService>();
            DependencyService.Register<IPathService, PathService>();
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

        sealed class PathService : IPathService
        {
            // The phone's download folder, under the app's data folder.
            public string DownloadFolder => System.IO.Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "Download");
        }

        sealed class DeviceService : IDeviceService
        {
            // The stand-in has no mail app: the mail it would open shows as an alert.
            public void ShowMail(string subject, string to, string body) =>
                Application.Current.MainPage.DisplayAlert("Mail to " + to, subject + "\n" + body, "OK");
        }
    }
}
