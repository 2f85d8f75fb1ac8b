/*
 * Runs a six-box one-time-code entry built from the entries step1 to step6. Typing a non-blank
 * character clears the next box and moves focus into it. A backspace event on a box clears the box
 * before it and moves focus back. A button starts a 100 ms timer that counts Counter's seconds
 * field down to zero, publishes it through the bound Seconds property and then clears the fifth
 * box. Another button replaces the app's root page with the home page.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OTPPage : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Running countdown time; each tick of the timer in Button_Clicked reads it and writes it
        /// back one second earlier.
        /// </summary>
        private DateTime counter;

        public OTPPage()
        {
            InitializeComponent();
            step1.Text = string.Empty;
            // With the page as its own binding context, XAML bindings read this page's properties
            // and hear its change notifications.
            this.BindingContext = this;
        }
        /// <summary>
        /// Steps back one box: the previous box is cleared and focused so the next key replaces its
        /// character; every other OnBackspace and EntryBackspaceEventHandler method follows the
        /// same pattern.
        /// </summary>
        private void Step4_OnBackspace(object sender, EventArgs e)
        {
            step3.Text = string.Empty;
            step3.Focus();
        }

        private void Step3_OnBackspace(object sender, EventArgs e)
        {
            step2.Text = string.Empty;
            step2.Focus();
        }

        private void Step2_OnBackspace(object sender, EventArgs e)
        {
            step1.Text = string.Empty;
            step1.Focus();
        }

        private void Step5_OnBackspace(object sender, EventArgs e)
        {
            step4.Text = string.Empty;
            step4.Focus();
        }

        private void Step6_OnBackspace(object sender, EventArgs e)
        {
            step5.Text = string.Empty;
            step5.Focus();
        }

        private void step1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Trimming first means a lone space does not count; only text of exactly one non-blank
            // character advances, so pasting "12" leaves focus here.
            var result = e.NewTextValue.Trim();
            if (result.Length == 1)
            {
                // The next box is emptied before it gets focus, so an old character there is not
                // kept.
                step2.Text = string.Empty;
                step2.Focus();
            }
        }

        private void step2_TextChanged(object sender, TextChangedEventArgs e)
        {
            var result = e.NewTextValue.Trim();

            if (result.Length == 1)
            {
                step3.Text = string.Empty;
                step3.Focus();
            }
        }

        private void step3_TextChanged(object sender, TextChangedEventArgs e)
        {
            var result = e.NewTextValue.Trim();

            if (result.Length == 1)
            {
                step4.Text = string.Empty;
                step4.Focus();
            }
        }

        private void step4_TextChanged(object sender, TextChangedEventArgs e)
        {
            var result = e.NewTextValue.Trim();

            if (result.Length == 1)
            {
                step5.Text = string.Empty;
                step5.Focus();
            }
        }

        private void step5_TextChanged(object sender, TextChangedEventArgs e)
        {
            var result = e.NewTextValue.Trim();

            if (result.Length == 1)
            {
                step6.Text = string.Empty;
                step6.Focus();
            }
        }

        private void step6_TextChanged(object sender, TextChangedEventArgs e)
        {
            var result = e.NewTextValue.Trim();

            if (result.Length == 1)
            {

            }
        }
        /// <summary>
        /// Does the same as Step2_OnBackspace; handlers 3 to 6 each likewise clear and focus the
        /// box one before their own.
        /// </summary>
        public void EntryBackspaceEventHandler2(object sender, EventArgs e)
        {
            step1.Text = string.Empty;
            step1.Focus();
        }
        public void EntryBackspaceEventHandler3(object sender, EventArgs e)
        {
            step2.Text = string.Empty;
            step2.Focus();
        }
        public void EntryBackspaceEventHandler4(object sender, EventArgs e)
        {
            step3.Text = string.Empty;
            step3.Focus();
        }
        public void EntryBackspaceEventHandler5(object sender, EventArgs e)
        {
            step4.Text = string.Empty;
            step4.Focus();
        }
        public void EntryBackspaceEventHandler6(object sender, EventArgs e)
        {
            step5.Text = string.Empty;
            step5.Focus();
        }
        /// <summary>
        /// Each 100 ms tick subtracts one second, so a start at hh:mm:07 shows 06, 05 … 00 in about
        /// 0.7 s, while a start at second 00 wraps to 59 and runs 59 ticks.
        /// </summary>
        private  void Button_Clicked(object sender, EventArgs e)
        {
            this.Counter = DateTime.Now;
            Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                DateTime newTime = Counter.AddSeconds(-1);
                // D2 pads to two digits, so 7 shows as 07.
                this.Seconds = newTime.Second.ToString("D2");
                this.Counter = newTime;
                // Returning false stops the timer once the seconds field reaches 00, after box 5
                // has been cleared and focused through Step6_OnBackspace.
                if (newTime.Second <= 0)
                {
                    Step6_OnBackspace(sender, e);
                    return false;
                }
                return true;
            });
        }
        /// <summary>
        /// Seconds stores its value for bindings; the Minutes setter only raises a change
        /// notification, with nothing stored, so bindings get no fresh value from it.
        /// </summary>
        private string seconds;

        public string Seconds
        {
            get { return seconds; }
            set { seconds = value; OnPropertyChanged("Seconds"); }
        }

        private string Minutes
        {
            set { OnPropertyChanged("Minutes"); }
        }

        private DateTime Counter
        {
            get { return counter; }
            set{ counter = value; OnPropertyChanged("Counter"); }
        }

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs changeAction)
        {
            if (CollectionChanged != null)
                CollectionChanged.Invoke(this, changeAction);
        }


        /// <summary>
        /// CallerMemberName supplies the calling member's name when no argument is given; the
        /// properties here pass their names explicitly.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // A new NavigationPage as MainPage drops the whole current navigation stack, so back
            // cannot return here.
            Application.Current.MainPage = new NavigationPage(new Pages.Fragment_Pages.Home_Pages.Fragment_HomePage());
        }
    }
}
