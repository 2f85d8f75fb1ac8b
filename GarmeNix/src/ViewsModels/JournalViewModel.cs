/*
 * Shows the journal entries for one date. Each navigation and date-picker command reloads
 * JournalList from JournalManager.Instance for the current SelectedDate and sets the right
 * button's enabled state alongside. No command moves SelectedDate except the right button, which
 * resets it to today once the first trader account's last trade server date is reached; otherwise
 * the date changes only through its setter. SetDefaultValue resets the state but loads no entries.
 */
using static GarmeNix.SqliteDB;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using TraderVision.Services;
using Xamarin.Forms;
using GarmeNix.Helpers;
using Syncfusion.DataSource;
using GarmeNix.Responses;
using Microsoft.AppCenter.Analytics;

namespace GarmeNix.ViewsModels
{
    /// <summary>
    /// View model for the daily journal browser: the selected date, the entries for that date, and
    /// the day navigation buttons.
    /// </summary>
    public class JournalViewModel : ViewModels.BaseViewModel
    {
        /// <summary>
        /// Only SetDefaultValue writes this here, and only to false.
        /// </summary>
        bool _isListEmpty;
        /// <summary>
        /// Starts as the current date and time; the right-button check compares only
        /// SelectedDate.Date, so the time part does not affect it.
        /// </summary>
        DateTime _selectedDate = DateTime.Now;
        /// <summary>
        /// Null until the first FilteredListData call assigns the result of GetJournal.
        /// </summary>
        List<Journal> _journalList;
        bool _isRightButtonEnabled;
        bool _isListScrollingEnabled = true;
        public bool IsListEmpty
        {
            get
            {
                return _isListEmpty;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isListEmpty != value)
                {
                    _isListEmpty = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public DateTime SelectedDate
        {
            get
            {
                return _selectedDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_selectedDate != value)
                {
                    _selectedDate = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public List<Journal> JournalList
        {
            get
            {
                return _journalList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_journalList != value)
                {
                    _journalList = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool IsRightButtonEnabled
        {
            get
            {
                return _isRightButtonEnabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isRightButtonEnabled != value)
                {
                    _isRightButtonEnabled = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool IsListScrollingEnabled
        {
            get
            {
                return _isListScrollingEnabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isListScrollingEnabled != value)
                {
                    _isListScrollingEnabled = value;
                    OnNotifyPropertyChanged();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JournalViewModel()
        {
            // Each command is created once here and kept in a get-only auto-property, so bindings
            // see one instance for the life of the view model.
            SelectDatePickerCommand = new Command(ExecuteSelectDatePicker);
            LeftButtonCommand = new Command(ExecuteLeftButton);
            RightButtonCommand = new Command(ExecuteRightButton);
            LoadMoreButtonCommand = new Command(ExecuteLoadMoreButton);

        }

        /// <summary>
        /// These backing fields are never assigned; the commands live in the auto-properties below.
        /// </summary>
        private readonly ICommand _selectDatePickerCommand;
        public ICommand SelectDatePickerCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private readonly ICommand _leftButtonCommand;
        public ICommand LeftButtonCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private readonly ICommand _rightButtonCommand;
        public ICommand RightButtonCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private readonly ICommand _loadMoreButtonCommand;
        public ICommand LoadMoreButtonCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// Resets to the current moment with the right button off and the empty flag cleared;
        /// JournalList keeps its old contents until RefreshData runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDefaultValue()
        {
            SelectedDate = DateTime.Now;
            IsRightButtonEnabled = false;
            IsListEmpty = false;
        }
        /// <summary>
        /// Public entry point for a reload that leaves the button state untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshData()
        {
            FilteredListData();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExecuteLoadMoreButton(object obj)
        {
          
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExecuteRightButton(object obj)
        {
            try { Analytics.TrackEvent("Journal:::: Right Button Tapped"); } catch { }
            // At the last trade server date of the first account, the right button is disabled and
            // the date is reset to today without a reload. The first account list entry must
            // exist.
            if (SelectedDate.Date == MainPage.m_TraderAccountsList[0].LastTradeServerDate)
            {
                IsRightButtonEnabled = false;
                // DateTime.Today is midnight of the current day, whereas the field's initial value
                // and SetDefaultValue use DateTime.Now.
                SelectedDate = DateTime.Today;
            }
            else
            {
                // Reloads for the date already set and turns the right button back on.
                FilteredListData();
                IsRightButtonEnabled = true;
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExecuteLeftButton(object obj)
        {
            try { Analytics.TrackEvent("Journal:::: Left Button Tapped"); } catch { }
            // The left button only enables the right one and reloads; it does not change
            // SelectedDate here.
            IsRightButtonEnabled = true;
            FilteredListData();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExecuteSelectDatePicker(object obj)
        {
            IsRightButtonEnabled = true;
            FilteredListData();
        }
        /// <summary>
        /// Loads the entries for SelectedDate; the extra notification makes bindings refresh even
        /// when the setter sees the same list reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FilteredListData()
        {
            // GetJournal receives the full SelectedDate, time part included.
            JournalList = JournalManager.Instance.GetJournal(SelectedDate);
            OnNotifyPropertyChanged("JournalList");
        }
        /// <summary>
        /// Adds nothing to the base callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnCallBack()
        {
            base.OnCallBack();
        }
    }
}
