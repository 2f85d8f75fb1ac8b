/*
 * Counts a one-time-password wait down by one second per tick and unlocks resending once it
 * reaches zero. The constructor loads the start value from GlobalSetting.OTPCounter into Counter
 * and starts a repeating 1000 ms System.Timers.Timer. Each Elapsed tick subtracts a second until
 * Counter's minutes and seconds read 00:00, then stops the timer and sets ResendEnabled. ResendOTP
 * reloads the same start value and restarts the timer, so the countdown can run again after each
 * resend. ButtonEnabled is worked out from the result field on every read rather than kept up to
 * date.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Timer = System.Timers.Timer;
using GarmeNix.Common;
using GarmeNix.Responses;

namespace GarmeNix.ViewsModels
{
    public class OTPViewModel : ViewModels.BaseViewModel, INotifyPropertyChanged
    {
        private string result;
        private string _seconds;
        /// <summary>
        /// Raises Elapsed on a thread-pool thread, so Counter's change notifications come from that
        /// thread and not from the UI thread.
        /// </summary>
        private Timer aTimer;
        private string _Minutes;
        private DateTime _Counter;
        private bool _ButtonEnabled;
        private bool _ResendEnabled;

        public string Seconds
        {
            get { return _seconds; }
            set
            {
                if (_seconds != value)
                {
                    _seconds = value;
                    OnPropertyChanged("Seconds");
                }
            }
        }

        public string Minutes
        {
            get { return _Minutes; }
            set
            {
                if (_Minutes != value)
                {
                    _Minutes = value;
                    OnPropertyChanged("Minutes");
                }
            }
        }

        public DateTime Counter
        {
            get { return _Counter; }
            set
            {
                if (_Counter != value)
                {
                    _Counter = value;
                    OnPropertyChanged("Counter");
                }
            }
        }

        public OTPViewModel()
        {
			aTimer = new Timer();
			aTimer.Elapsed += ATimer_Elapsed;
			aTimer.Interval = 1000;
			// Only the minute and second parts of this value matter to the countdown, because both
			// checks format Counter as mm:ss.
			Counter = Convert.ToDateTime(Common.GlobalSetting.OTPCounter);
			aTimer.AutoReset = true;
			aTimer.Enabled = true;
		}

		void ATimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Hours are ignored by the mm:ss test. Starting from 00:03, the ticks give 00:02,
			// 00:01 and 00:00, and the fourth tick stops the timer and enables resend.
			if (Counter.ToString("mm:ss") != "00:00") 
			{
				Counter = Counter.AddSeconds(-1);
			}
			else
			{
				aTimer.Stop();
				ResendEnabled = true;
			}
		}

		public ObservableCollection<OpenPosition> Positions { get; }

		/// <summary>
		/// True only when result is exactly five characters and not all whitespace. '12345' gives
		/// true, while '1234' or null gives false, and five spaces make the setter store false.
		/// </summary>
		public bool ButtonEnabled
        {
            get
            {

                if (result == null)
                {
                    return false;
                }
                if (result.Length == 5)
                {
                    ButtonEnabled = !string.IsNullOrWhiteSpace(result);
                    return _ButtonEnabled;
                }
                return false;
            }
            set
            {
                if (_ButtonEnabled != value)
                {
                    // Stores true only while result holds a non-whitespace value, and raises no
                    // change notification.
                    _ButtonEnabled = !string.IsNullOrWhiteSpace(result) && value;
                }
            }
        }

        public bool ResendEnabled {
            get
            {
                // Returns the stored flag only at 00:00, so it reads false during a countdown
                // whatever the field holds.
                if (Counter.ToString("mm:ss") == "00:00")
                {
                    return _ResendEnabled;
                }
                else
                {
                    return false;
                }
               
            }
            set
            {
                if (_ResendEnabled != value)
                {
                    _ResendEnabled = value;
                    OnPropertyChanged("ResendEnabled");
                }
            }
        }

        public override async void OnCallBack()
        {
        }

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            CollectionChanged?.Invoke(this, changeAction);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public void ResendOTP()
        {
            Counter = Convert.ToDateTime(Common.GlobalSetting.OTPCounter);
            aTimer.Start();
            ResendEnabled = false;
            // ResendEnabled's getter also depends on Counter. The explicit raise makes bindings
            // re-read it even when the setter saw no change.
            OnPropertyChanged("ResendEnabled");
        }
    }
}
