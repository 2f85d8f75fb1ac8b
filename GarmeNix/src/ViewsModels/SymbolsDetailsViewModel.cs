/*
 * Supplies the text and visibility flags for a symbol detail screen. WeekDayTimes pairs a day of
 * the week with a Times string and announces changes to that string. SymbolsDetailsViewModel
 * recomputes all of its display properties whenever a different MWSymbol is assigned to Symbol.
 * Each of those properties raises PropertyChanged only when its value changes. BackCommand pops
 * the current page when the application's main page is a NavigationPage.
 */
using System.ComponentModel;
using GarmeNix.Services;
using GarmeNix.Responses;
using System;
using Xamarin.Forms;
using System.Windows.Input;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace GarmeNix.ViewsModels
{
    internal class WeekDayTimes : INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// Plain field: changing the day raises no notification, unlike Times.
        /// </summary>
        public DayOfWeek DayOfWeek;
        private string _Times;

        public string Times
        {
            get { return _Times; }
            set
            {
                if (_Times != value)
                {
                    _Times = value;
                    OnPropertyChanged("Times");
                }
            }
        }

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
    }

    internal class SymbolsDetailsViewModel : INotifyPropertyChanged, INotifyCollectionChanged
    {
        private MWSymbol _MWSymbol;
        private string _WeeklyOpeningSession;
        private string _WeeklyClosingSession;
        private bool _AlwaysVisible;
        private bool _AlwaysNotVisible;
        private bool _Break1Visible;
        private bool _Break2Visible;
        private bool _Break3Visible;
        private string _BreakTime1;
        private string _BreakTime2;
        private string _BreakTime3;
        private string _ParentSymbolName;
        private string _Digits;
        private string _TradingType;
      
        public MWSymbol Symbol
        {
            get { return _MWSymbol; }
            set
            {
                // Reassigning the same instance does nothing, so later edits inside that symbol
                // are not copied again.
                if (_MWSymbol != value)
                {
                    _MWSymbol = value;
                    // Needs a non-null symbol with a non-null Breaks list, because each line below
                    // reads from them.
                    WeeklyOpeningSession = _MWSymbol.WeeklyOpeningSession;
                    WeeklyClosingSession = _MWSymbol.WeeklyClosingSession;
                    // These two flags are always opposites, set by whether the formatted opening
                    // session is exactly "24H".
                    AlwaysVisible = _MWSymbol.FormatedWeeklyOpeningSession == "24H";
                    AlwaysNotVisible = _MWSymbol.FormatedWeeklyOpeningSession != "24H";
                    // Up to three breaks are shown. With two entries in Breaks, Break1 and Break2
                    // are visible and BreakTime3 is "-"; a fourth entry never appears.
                    Break1Visible = _MWSymbol.Breaks.Count >= 1;
                    Break2Visible = _MWSymbol.Breaks.Count >= 2;
                    Break3Visible = _MWSymbol.Breaks.Count >= 3;
                    BreakTime1 = _MWSymbol.Breaks.Count >= 1 ? _MWSymbol.Breaks[0] : "-";
                    BreakTime2 = _MWSymbol.Breaks.Count >= 2 ? _MWSymbol.Breaks[1] : "-";
                    BreakTime3 = _MWSymbol.Breaks.Count >= 3 ? _MWSymbol.Breaks[2] : "-";
                    // A symbol without a parent shows "-".
                    ParentSymbolName = _MWSymbol.Parent != null ? _MWSymbol.Parent.Symbol : "-";
                    // The digit count is shown as text, so 5 becomes "5".
                    Digits = _MWSymbol.Digit.ToString();
                    // TradeMod "0" maps to the open text and "1" to the closed text. Any other
                    // value, null included, maps to the volume text.
                    TradingType = _MWSymbol.TradeMod == "0" ? Common.LangResources.CTMOpen : _MWSymbol.TradeMod == "1" ? Common.LangResources.CTMClosed : Common.LangResources.CTMVolume;
                }
            }
        }

        public string WeeklyOpeningSession
        {
            get { return _WeeklyOpeningSession; }
            set
            {
                if (_WeeklyOpeningSession != value)
                {
                    _WeeklyOpeningSession = value;
                    OnPropertyChanged("WeeklyOpeningSession");
                }
            }
        }

        public string WeeklyClosingSession
        {
            get { return _WeeklyClosingSession; }
            set
            {
                if (_WeeklyClosingSession != value)
                {
                    _WeeklyClosingSession = value;
                    OnPropertyChanged("WeeklyClosingSession");
                }
            }
        }

        public bool AlwaysVisible
        {
            get { return _AlwaysVisible; }
            set
            {
                if (_AlwaysVisible != value)
                {
                    _AlwaysVisible = value;
                    OnPropertyChanged("AlwaysVisible");
                }
            }
        }

        public bool AlwaysNotVisible
        {
            get { return _AlwaysNotVisible; }
            set
            {
                if (_AlwaysNotVisible != value)
                {
                    _AlwaysNotVisible = value;
                    OnPropertyChanged("AlwaysNotVisible");
                }
            }
        }

        public bool Break1Visible
        {
            get { return _Break1Visible; }
            set
            {
                if (_Break1Visible != value)
                {
                    _Break1Visible = value;
                    OnPropertyChanged("Break1Visible");
                }
            }
        }

        public bool Break2Visible
        {
            get { return _Break2Visible; }
            set
            {
                if (_Break2Visible != value)
                {
                    _Break2Visible = value;
                    OnPropertyChanged("Break2Visible");
                }
            }
        }

        public bool Break3Visible
        {
            get { return _Break3Visible; }
            set
            {
                if (_Break3Visible != value)
                {
                    _Break3Visible = value;
                    OnPropertyChanged("Break3Visible");
                }
            }
        }

        public string BreakTime1
        {
            get { return _BreakTime1; }
            set
            {
                if (_BreakTime1 != value)
                {
                    _BreakTime1 = value;
                    OnPropertyChanged("BreakTime1");
                }
            }
        }

        public string BreakTime2
        {
            get { return _BreakTime2; }
            set
            {
                if (_BreakTime2 != value)
                {
                    _BreakTime2 = value;
                    OnPropertyChanged("BreakTime2");
                }
            }
        }

        public string BreakTime3
        {
            get { return _BreakTime3; }
            set
            {
                if (_BreakTime3 != value)
                {
                    _BreakTime3 = value;
                    OnPropertyChanged("BreakTime3");
                }
            }
        }

        public string ParentSymbolName
        {
            get { return _ParentSymbolName; }
            set
            {
                if (_ParentSymbolName != value)
                {
                    _ParentSymbolName = value;
                    OnPropertyChanged("ParentSymbolName");
                }
            }
        }

        public string Digits
        {
            get { return _Digits; }
            set
            {
                if (_Digits != value)
                {
                    _Digits = value;
                    OnPropertyChanged("Digits");
                }
            }
        }

        public string TradingType
        {
            get { return _TradingType; }
            set
            {
                if (_TradingType != value)
                {
                    _TradingType = value;
                    OnPropertyChanged("TradingType");
                }
            }
        }

        public SymbolsDetailsViewModel(MWSymbol symbol)
        {
            // Symbol starts null here, so the display properties stay unset until Symbol is
            // assigned.
            BackCommand = new Command(ExecuteBackButton);
        }

        public ICommand BackCommand { get; }
      
        private void ExecuteBackButton()
        {
            // With any other kind of main page the command does nothing, and the pop is not
            // awaited.
            if (Application.Current.MainPage is NavigationPage)
            {
                ((NavigationPage)Application.Current.MainPage).Navigation.PopAsync();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            CollectionChanged?.Invoke(this, changeAction);
        }

        /// <summary>
        /// Each setter in this class raises PropertyChanged through this method, passing its own
        /// property name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
