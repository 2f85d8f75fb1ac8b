/*
 * Holds one capture record as plain get/set properties with no checks: links, captured amount,
 * creation time and state string. Embedded collects these under the "cnp:capture" key.
 */
using System;

namespace GarmeNix.Models
{
    public class CnpCapture
    {
        private Links links;

        public Links _links
        {
            get { return this.links; }
            set { this.links = value; }
        }
       
        private Amount _amount;

        public Amount amount
        {
            get { return this._amount; }
            set { this._amount = value; }
        }
      
        /// <summary>
        /// A non-nullable DateTime, so an unset value stays DateTime.MinValue instead of null.
        /// </summary>
        private DateTime _createdTime;

        public DateTime createdTime
        {
            get { return this._createdTime; }
            set { this._createdTime = value; }
        }
      
        private string _state;

        public string state
        {
            get { return this._state; }
            set { this._state = value; }
        }
      
    }
}
