// Stands in for Plugin.Fingerprint: the phone stand-in has no sensor, so no authentication ever succeeds.
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint.Abstractions
{
    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }
        public string Reason { get; }
    }

    public enum FingerprintAuthenticationResultStatus { Unknown, Succeeded, FallbackRequested, Failed, Canceled, TooManyAttempts, UnknownError, NotAvailable, Denied }

    public class FingerprintAuthenticationResult
    {
        public FingerprintAuthenticationResultStatus Status { get; set; }
        public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;
    }

    public interface IFingerprint
    {
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig);
    }
}

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new NoSensor();

        class NoSensor : IFingerprint
        {
            /// <summary>
            /// Every request gives NotAvailable here, whatever it asks; the plugin asks the
            /// device's own sensor, which can succeed.
            /// </summary>
            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig) =>
                Task.FromResult(new FingerprintAuthenticationResult { Status = FingerprintAuthenticationResultStatus.NotAvailable });
        }
    }

    /// <summary>
    /// The plugin's IsAvailableAsync sits on the interface and checks without authenticating; here
    /// it is an extension that runs an empty authentication, which on this stub's sensor gives
    /// false.
    /// </summary>
    public static class FingerprintExtensions
    {
        /// <summary>Whether a sensor is there: asks it with an empty request and sees whether it is available.</summary>
        public static async Task<bool> IsAvailableAsync(this IFingerprint fingerprint) =>
            (await fingerprint.AuthenticateAsync(new AuthenticationRequestConfiguration("", "")).ConfigureAwait(false)).Status != FingerprintAuthenticationResultStatus.NotAvailable;

        public static Task<FingerprintAuthenticationResult> AuthenticateAsync(this IFingerprint fingerprint, string reason) =>
            fingerprint.AuthenticateAsync(new AuthenticationRequestConfiguration("", reason));
    }
}
