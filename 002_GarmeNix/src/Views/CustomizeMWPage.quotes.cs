using System.Threading.Tasks;

namespace GarmeNix.Views
{
    /// <summary>Compiled, so its view's handlers are this page's also when a page derived from it shows.</summary>
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CustomizeMWPage
    {
        /// <summary>The watch list this page customizes (the quote view last shown).</summary>
        public static QuoteView quoteGridPage { get; internal set; }

        /// <summary>Whether the user's email is verified: the server tells nothing of it, so it is not known to be.</summary>
        Task<bool> IsEmailVerified() => Task.FromResult(false);
    }
}
