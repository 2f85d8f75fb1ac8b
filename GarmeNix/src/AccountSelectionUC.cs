using System.Collections.Generic;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// The account picker; the accounts of the logged-in user, by account id, are kept for all its
    /// instances.
    /// </summary>
    public partial class AccountSelectionUC : ContentView
    {
        public static readonly Dictionary<long, Account> localUserAccountsDictionary = new Dictionary<long, Account>();
    }
}
