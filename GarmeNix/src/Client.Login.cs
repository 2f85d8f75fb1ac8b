using System.Threading.Tasks;

namespace GarmeNix
{
    public partial class Client
    {
        /// <summary>Finds the app's strings by their keys.</summary>
        public static Connector connector { get; } = new Connector();

        /// <summary>Starts the client over for the server at the index and the user's credentials.</summary>
        public static void reset(int serverIndex, string password, string username) =>
            instance.cliFile.loginConfigs = new LoginConfig { Index = serverIndex, Username = username, Password = password };

        /// <summary>Reloads the saved users from the app's database.</summary>
        public Task UpdateDatabase() => Task.Run(() => DatabaseConfiguration.Database.LoadUsers());

        /// <summary>Takes a saved user's credentials for the server chosen last.</summary>
        public void SelectUser(UserInfo user) => reset(cliFile.loginConfigs?.Index ?? 0, user?.Password, user?.Username);
    }
}
