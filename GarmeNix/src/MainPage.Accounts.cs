using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix
{
    public partial class MainPage
    {
        /// <summary>
        /// The trader's accounts the home screen works on: the one the session selected.
        /// </summary>
        public static List<Account> m_TraderAccountsList => new List<Account> { VFXClientSession.SelectedAccount };
    }
}
