using System;

namespace GarmeNix.Helpers
{
    /// <summary>
    /// The kind of account the user works in: real or demo, and on MT4 or MT5. Changing either
    /// raises AccountTypeChanged.
    /// </summary>
    public static class SelectedAccount
    {
        static bool isRealAccount;
        static bool isMT5;

        public static event EventHandler AccountTypeChanged;

        public static bool IsRealAccount
        {
            get => isRealAccount;
            set => Set(ref isRealAccount, value);
        }

        public static bool IsMT5
        {
            get => isMT5;
            set => Set(ref isMT5, value);
        }

        static void Set(ref bool field, bool value)
        {
            if (field == value)
                return;
            field = value;
            AccountTypeChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
