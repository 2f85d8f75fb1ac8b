/*
 * Holds a response's nested lists of capture records and payments; each list stays null until
 * assigned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarmeNix.Models
{
    public class Embedded
    {
        private List<CnpCapture> _cncpCapture;
        /// <summary>
        /// Maps the JSON key "cnp:capture", whose colon cannot appear in a C# name.
        /// </summary>
        [JsonProperty("cnp:capture")]
        public List<CnpCapture> CnpCapture
        {
            get { return this._cncpCapture; }
            set { this._cncpCapture = value; }
        }

        private List<Payment> _payment;

        public List<Payment> payment
        {
            get { return this._payment; }
            set { this._payment = value; }
        }
    } 
}
