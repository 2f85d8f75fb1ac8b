namespace GarmeNix.Globals.StaticClass
{
    /// <summary>
    /// The screens' shared state: the account the server sent at login.
    /// </summary>
    public static partial class Globals
    {
        public static LoginResponse accountInfo => App.TcpClient.LoginResponse;
    }
}
