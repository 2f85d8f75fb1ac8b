/*
 * Shows account details for the Summary set as binding context, and switches between a
 * real-account layout (name, address, login, margin call and stop-out levels, MT4 or MT5 label)
 * and a demo layout. The constructor subscribes to the account-type and selected-account change
 * events. Both handlers rerun ChangeInformationBox, which reads the SelectedAccount flags, fills
 * the labels and writes the Summary's visibility flags. Assigning Summary only sets the binding
 * context, so the content is rebuilt on the next change event or on an explicit
 * ChangeInformationBox call.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Helpers;
using GarmeNix.Models;
using System.Runtime.CompilerServices;
using System.ComponentModel;



namespace GarmeNix.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationBox : ContentView, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public Summary Summary { set {BindingContext = value; } }

        public InformationBox()
        {
            InitializeComponent();
            SelectedAccount.AccountTypeChanged += SelectedAccount_AccountTypeChanged;
            Summary.SelectedAccountChanged += Summary_SelectedAccountChanged;
            // Has no effect while BindingContext is not yet a Summary, as in a freshly built
            // control.
            ChangeInformationBox();
        }

        public void ChangeInformationBox()
        {
            if(BindingContext is Summary summary)
            {
                // The detailed layout needs both a real account and loaded personal data. A demo
                // account, or a real one whose PersonalArea is still null, falls to the demo
                // layout.
                if(SelectedAccount.IsRealAccount && summary.PersonalArea != null)
                {
                    Address.Text = LocalizationHelper.MyResMgr.GetString("Address") + ":";
                    Name.Text = LocalizationHelper.MyResMgr.GetString("Name") + ":";
                    AccountNumberLabel.Text = LocalizationHelper.MyResMgr.GetString("AccountNumber") + ":";
                    MT4_Label.IsVisible = !SelectedAccount.IsMT5;
                    MT5_Label.IsVisible = SelectedAccount.IsMT5;
                    Name.Text = summary.PersonalArea.Name;
                    AccountNumber.Text = summary.SelectedAccount.LoginId;
                    AddressValue.Text = summary.PersonalArea.Address;
                    // Levels are shown as percentages; for example, a MarginCall of 50 becomes
                    // "50%".
                    MarginCall2.Text = string.Format("{0}%", summary.SelectedAccount.SelectedLevels.MarginCall);

                    StopOut2.Text = string.Format("{0}%", summary.SelectedAccount.SelectedLevels.StopOut);

                    // These Summary flags show the three real-account sections and hide the demo
                    // section. The else branch inverts all four.
                    summary.IsVisiblePersonalData = true;
                    summary.IsVisibleMarginCall = true;
                    summary.IsVisibleStopOut = true;
                    summary.IsVisibleDemoAccount = false;
                }
                else
                {
                    summary.IsVisiblePersonalData = false;
                    summary.IsVisibleMarginCall = false;
                    summary.IsVisibleStopOut = false;
                    MT4_Label.IsVisible = false;
                    MT5_Label.IsVisible = false;
                    summary.IsVisibleDemoAccount = true;
                }
            }
        }
        void SelectedAccount_AccountTypeChanged(object sender, EventArgs e)
        {
            // A change of account type also resets the title text before the content is rebuilt.
            Title.Text = LocalizationHelper.MyResMgr.GetString("SelectedAccounts");
            ChangeInformationBox();
        }
        void Summary_SelectedAccountChanged(object sender, EventArgs e)
        {
            ChangeInformationBox();
        }

        /// <summary>
        /// Tapping toggles the account-list flag on the bound Summary; without a Summary nothing
        /// happens.
        /// </summary>
        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            if (BindingContext is Summary summary)
                summary.IsVisibleAccounts = !summary.IsVisibleAccounts;
        }


        /// <summary>
        /// Focus and unfocus both fix the height request at 500, while the second unfocus handler
        /// pins the control to the start (top) of its parent instead.
        /// </summary>
        void MainExpander_Focused(Object sender, FocusEventArgs e)
    {
        SetValue(HeightRequestProperty, 500.0);
    }

    void MainExpander_Unfocused(Object sender, FocusEventArgs e)
    {
        SetValue(HeightRequestProperty, 500.0);
    }

        void MainExpander_Unfocused_1(Object sender, FocusEventArgs e)
        {
            SetValue(
                        VerticalOptionsProperty,
                        LayoutOptions.Start);
        }
    }
}
