/*
 * Extends the Syncfusion button with bindable properties for an enabled and a disabled style and
 * image. Each wrapper has only a setter, so values live in the bindable property system and are
 * read back with GetValue on the matching static field. The change callbacks and the
 * PropertyChanged handler attached in the constructor have empty bodies.
 */
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    internal class AddtoCartButton : SfButton
    {
        public Style DisabledStyle
        {
            set { SetValue(DisabledStyleProperty, value); }
        }

        public Style EnabledStyle
        {
            set { SetValue(EnabledStyleProperty, value); }
        }

        public static readonly BindableProperty DisabledStyleProperty =
           BindableProperty.Create(nameof(DisabledStyle), typeof(Style),
               typeof(AddtoCartButton), propertyChanged: (obj, oldValue, newValue) => { });

        /// <summary>
        /// The default is looked up once, when the static fields initialize on first use of the
        /// type, and every instance shares it. Application.Current must exist and hold the key by
        /// then, and a resource that is not a Style gives null.
        /// </summary>
        public static readonly BindableProperty EnabledStyleProperty =
           BindableProperty.Create(nameof(EnabledStyle), typeof(Style),
               typeof(AddtoCartButton), defaultValue: Application.Current.Resources["AddSP1BtnStyle"] as Style,
               propertyChanged: (obj, oldValue, newValue) => { });

        public ImageSource DisabledImage
        {
            set { SetValue(DisabledImageProperty, value); }
        }

        public ImageSource EnabledImage
        {
            set { SetValue(EnabledImageProperty, value); }
        }

        public static readonly BindableProperty DisabledImageProperty =
           BindableProperty.Create(nameof(DisabledImage), typeof(ImageSource),
               typeof(AddtoCartButton), propertyChanged: (obj, oldValue, newValue) => { });

        public static readonly BindableProperty EnabledImageProperty =
           BindableProperty.Create(nameof(EnabledImage), typeof(ImageSource),
               typeof(AddtoCartButton), propertyChanged: (obj, oldValue, newValue) => { });

        public AddtoCartButton()
        {
            this.PropertyChanged += AddtoCartButton_PropertyChanged;
        }

        private void AddtoCartButton_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
    }
}
