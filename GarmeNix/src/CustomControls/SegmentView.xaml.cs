/*
 * Two-segment header whose selected segment decides whether the information content or the trends
 * content is shown. Callers set the two label texts, a command run by taps on either segment, and
 * IsFirstIndexSelected. That setter makes the selected segment ignore input, so only the other one
 * can be tapped. UpdateSegmentView then reads this state back from
 * secondIndexView.InputTransparent. OnTapped opens the information popup on its own.
 */
using Syncfusion.SfPopupLayout.XForms;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SegmentView : ContentView
    {
        public string FirstIndexText { set { firstIndexLabel.Text = value; } }
        public string SecondIndexText { set { secondIndexLabel.Text = value; } }
        /// <summary>
        /// Each assignment adds another recognizer to both segments, so assigning the command twice
        /// makes one tap run it twice.
        /// </summary>
        public ICommand OnTapCommand { set { firstIndexView.GestureRecognizers.Add(new TapGestureRecognizer { Command = value, NumberOfTapsRequired = 1 }); 
                                             secondIndexView.GestureRecognizers.Add(new TapGestureRecognizer { Command = value, NumberOfTapsRequired = 1 }); } }
        /// <summary>
        /// The selected segment is made input-transparent, so tapping it again does nothing, while
        /// the other stays tappable to switch.
        /// </summary>
        public bool  IsFirstIndexSelected {
            set {
                if (value == true)
                {
                    firstIndexView.InputTransparent = true;
                    secondIndexView.InputTransparent = false;
                   
                }

                else
                {
                    secondIndexView.InputTransparent = true;
                    firstIndexView.InputTransparent = false;
                   
                }   
                    // This must run after the transparency flags are set, because it reads them to
                    // choose the content.
                    UpdateSegmentView();
            } }
        public SegmentView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Opens the information popup, with a click haptic on iOS and Android only.
        /// </summary>
        void OnTapped(object sender, EventArgs e)
        {
            InformationPopupView.IsOpen = true;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    HapticFeedback.Perform(HapticFeedbackType.Click);
                    break;

                case Device.Android:
                    HapticFeedback.Perform(HapticFeedbackType.Click);

                    break;
            }
        }

        /// <summary>
        /// A tappable second segment means the first one is selected. For example,
        /// IsFirstIndexSelected = true sets secondIndexView.InputTransparent to false, the switch
        /// sees true and shows InformationContentView; false shows trendsContentView instead.
        /// </summary>
        void UpdateSegmentView()
        {
            switch (!secondIndexView.InputTransparent)
            {
               
                case true:
                    InformationContentView.IsVisible = true;
                    trendsContentView.IsVisible = false;
                    break;

                default:
                    InformationContentView.IsVisible = false;
                    trendsContentView.IsVisible = true;
                    break;
            }
        }
        void UpdateFirstIndexView()
        {
            switch (!secondIndexView.InputTransparent)
            {
                case true:
                    firstIndexView.Scale = 1.0;
                    firstIndexView.ColumnSpacing = 0.0;
                    break;

                default:
                    secondIndexView.Scale =1;
                    secondIndexView.ColumnSpacing = 15.0;
                    break;
            }
        }
        void UpdateSecondIndexView()
        {
            switch (!secondIndexView.InputTransparent)
            {
                case true:
                    firstIndexView.Scale = 1.0;
                    firstIndexView.ColumnSpacing = 2.0;
                    secondIndexView.Scale = 1.0;
                    secondIndexView.ColumnSpacing = 0.0;
                    break;

                default:
                    secondIndexView.Scale = 1.0;
                    secondIndexView.ColumnSpacing = 15.0;
                    firstIndexView.Scale = 1.0;
                    firstIndexView.ColumnSpacing = 0.0;
                    break;
            }
        }

        void ResetWidthFirstIndexView()
        {

            firstIndexView.ColumnSpacing = 15.0;
            secondIndexView.ColumnSpacing = 15.0;
            firstIndexView.Scale = .9;
            secondIndexView.Scale = 1;

        }

        void ResetWidthSecondIndexView()
        {

            firstIndexView.ColumnSpacing = 15.0;
            firstIndexView.Scale = 1;
            secondIndexView.Scale = .9;
            secondIndexView.ColumnSpacing = 15.0;
            secondIndexView.ColumnSpacing = 15.0;
        }
    }
}
