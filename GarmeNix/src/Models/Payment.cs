/*
 * Represents one payment within an order: its id, links, method, state, amount, update time,
 * outlet, order reference and auth response. Its _embedded points to Embedded, which can hold
 * capture records and further payments, so payments and Embedded can nest each other to any depth.
 * All members are plain get/set properties with no checks.
 */
using System;

namespace GarmeNix.Models
{
    public class Payment
    {
        private string id;
        public string _id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        
        private Links links;

        public Links _links
        {
            get { return this.links; }
            set { this.links = value; }
        }
      
        private Models.PaymentMethod _paymentMethod;

        public Models.PaymentMethod paymentMethod
        {
            get { return this._paymentMethod; }
            set { this._paymentMethod = value; }
        }
      
        /// <summary>
        /// state is a free string; no allowed values are checked or enumerated here.
        /// </summary>
        private string _state;

        public string state
        {
            get { return this._state; }
            set { this._state = value; }
        }
       
        private Amount _amount;

        public Amount amount
        {
            get { return this._amount; }
            set { this._amount = value; }
        }
      
        /// <summary>
        /// Defaults to DateTime.MinValue when unset, since DateTime cannot be null.
        /// </summary>
        private DateTime _updateDateTime;

        public DateTime updateDateTime
        {
            get { return this._updateDateTime; }
            set { this._updateDateTime = value; }
        }
      
        private string _outletId;

        public string outletId
        {
            get { return this._outletId; }
            set { this._outletId = value; }
        }

        private string _orderReference;

        public string orderReference
        {
            get { return this._orderReference; }
            set { this._orderReference = value; }
        }

        private AuthResponse _authResponse;

        public AuthResponse authResponse
        {
            get { return this._authResponse; }
            set { this._authResponse = value; }
        }

        /// <summary>
        /// Null until assigned, so walking down to captures needs a null check here as well as on
        /// the list inside.
        /// </summary>
        private Embedded embedded;

        public Embedded _embedded
        {
            get { return this.embedded; }
            set { this.embedded = value; }
        }
    } 
}
