/*
 * Code-behind for a separate Xamarin.Forms resource dictionary whose build-time compiled XAML
 * entries are loaded by the constructor.
 */
using System.Runtime.CompilerServices;

namespace GarmeNix.style {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DarkThemeRTL : global::Xamarin.Forms.ResourceDictionary {
        
        public DarkThemeRTL() {
            this.InitializeComponent();
        }
    }
}
