/*
 * Code-behind for a Xamarin.Forms resource dictionary; the constructor loads entries from its
 * XAML, which is compiled at build time.
 */
using System.Runtime.CompilerServices;

namespace GarmeNix.style {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class LightTheme : global::Xamarin.Forms.ResourceDictionary {
        
        public LightTheme() {
            this.InitializeComponent();
        }
    }
}
