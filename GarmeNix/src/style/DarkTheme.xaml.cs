/*
 * Backs a Xamarin.Forms resource dictionary whose paired XAML markup is compiled at build time.
 */
using System.Runtime.CompilerServices;

namespace GarmeNix.style {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DarkTheme : global::Xamarin.Forms.ResourceDictionary {
        
        public DarkTheme() {
            // Fills the dictionary from that markup.
            this.InitializeComponent();
        }
    }
}
