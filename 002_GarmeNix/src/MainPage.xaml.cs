using GarmeNix.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Responses;
using Syncfusion.XForms.TabView;
using static GarmeNix.Login;
using Newtonsoft.Json;
using GarmeNix.Enumerations;
using CSharpOperationResult;
using Xamarin.CommunityToolkit.Extensions;
using static GarmeNix.Globals.Constants.Constants;
using static GarmeNix.Globals.StaticClass.Globals;
using static GarmeNix.Utils.UIUtils;
using GarmeNix.Globals.StaticClass;
using GarmeNix.Services;

namespace GarmeNix
{
	public partial class MainPage : TabbedPage
	{
        public MainPage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Leaving the tabbed page closes the stream without waiting for the close to finish.
            _ = StreamClose();
        }
    }
}
