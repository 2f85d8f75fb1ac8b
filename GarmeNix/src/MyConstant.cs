namespace GarmeNix
{
    /// <summary>Names the screens use: analytics event names and saved preference keys.</summary>
    public static class MyConstant
    {
        /// <summary>Events of the history (profit and loss) screen.</summary>
        public static class PL
        {
            public const string CLOSE_LEFT_SITE_MENU_1 = "PL_CloseLeftSideMenu";
            public const string OPEN_LEFT_SITE_MENU_1 = "PL_OpenLeftSideMenu";
            public const string OPEN_CALENDAR_SEC = "PL_OpenCalendar";
            public const string SELECTED_DATE = "PL_SelectedDate";
            public const string LAST_24_HOURS = "PL_Last24Hours";
            public const string ONE_WEEK = "PL_OneWeek";
            public const string ONE_MONTH = "PL_OneMonth";
            public const string ALL = "PL_All";
        }

        public static class PreferenceConstants
        {
            public const string IsDateSelected = "IsDateSelected";
            public const string SelectedDate = "SelectedDate";
        }
    }
}
