using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix.Common
{
    /// <summary>
    /// App-wide settings the screens share: the one-time password's countdown and the departments
    /// a mail goes to.
    /// </summary>
    public static class GlobalSetting
    {
        /// <summary>
        /// The time a one-time password stays valid, as minutes and seconds.
        /// </summary>
        public static string OTPCounter = "00:02:00";

        public static List<Departement> SelectDepartements { get; set; } = new List<Departement>();
    }
}
