using VFXConnections;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// Follows the delivery and payment steps the server answers; each answer is kept and sent on
    /// to whoever waits for it ("HandShaking" on the messaging center).
    /// </summary>
    public class WebPaymentSMW
    {
        public static WebPaymentSMW Instance { get; } = new WebPaymentSMW();

        public ServerResponse LastResponse { get; private set; }

        public void HandShakingCallback(ServerResponse response)
        {
            LastResponse = response;
            MessagingCenter.Send(this, "HandShaking", response);
        }
    }
}
