/*
 * Subclass of the library TCP client whose connect hook only calls the base.
 */
using VFXConnections;
using GarmeNix;

namespace TCP
{
    public class ClientTCP : VFXConnections.TcpClient
    {
        protected override void OnConnected()
        {
            base.OnConnected();
        }
    }
}
