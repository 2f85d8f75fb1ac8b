/*
 * Describes an order's status as a tree of plain get/set properties with no validation or logic.
 * The top-level fields carry the order's id, type, action, amount, language, merchant data, email,
 * references and payment methods. _embedded leads down to Embedded, whose payment list holds
 * Payment objects, and each Payment has its own _embedded with capture records. To read a
 * payment's state, walk _embedded, then payment, then each entry, checking for null at every step,
 * because nothing here is initialised.
 */
using System;

namespace GarmeNix.Models
{
    public class OrderStatusResponse
    {
        private string id;
        /// <summary>
        /// The public name keeps its leading underscore, and Newtonsoft writes property names as
        /// they stand, so the key is "_id". The same holds for _links and _embedded.
        /// </summary>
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
       
        private string _type;

        public string type
        {
            get { return this._type; }
            set { this._type = value; }
        }
      
        private MerchantDefinedData _merchantDefinedData;

        public MerchantDefinedData merchantDefinedData
        {
            get { return this._merchantDefinedData; }
            set { this._merchantDefinedData = value; }
        }
      
        private string _action;

        public string action
        {
            get { return this._action; }
            set { this._action = value; }
        }
       
        /// <summary>
        /// Amount is a separate object; nothing here keeps it in step with formattedAmount.
        /// </summary>
        private Amount _amount;

        public Amount amount
        {
            get { return this._amount; }
            set { this._amount = value; }
        }
      
        private string _language;

        public string language
        {
            get { return this._language; }
            set { this._language = value; }
        }
       
        private MerchantAttributes _merchantAttributes;

        public MerchantAttributes merchantAttributes
        {
            get { return this._merchantAttributes; }
            set { this._merchantAttributes = value; }
        }
       
        private string _emailAddress;

        public string emailAddress
        {
            get { return this._emailAddress; }
            set { this._emailAddress = value; }
        }
      
        private string _reference;

        public string reference
        {
            get { return this._reference; }
            set { this._reference = value; }
        }
      
        private string _outletId;

        public string outletId
        {
            get { return this._outletId; }
            set { this._outletId = value; }
        }
      
        /// <summary>
        /// A non-nullable DateTime: when nothing is assigned it holds DateTime.MinValue rather than
        /// null, so an unset time cannot be told apart by a null check.
        /// </summary>
        private DateTime _createDateTime;

        public DateTime createDateTime
        {
            get { return this._createDateTime; }
            set { this._createDateTime = value; }
        }
      
        private PaymentMethods _paymentMethods;

        public PaymentMethods paymentMethods
        {
            get { return this._paymentMethods; }
            set { this._paymentMethods = value; }
        }
       
        private string _referrer;

        public string referrer
        {
            get { return this._referrer; }
            set { this._referrer = value; }
        }
      
        /// <summary>
        /// Held as a string beside the Amount object, so no arithmetic should rely on it.
        /// </summary>
        private string _formattedAmount;

        public string formattedAmount
        {
            get { return this._formattedAmount; }
            set { this._formattedAmount = value; }
        }
      
        private FormattedOrderSummary _formattedOrderSummary;

        public FormattedOrderSummary formattedOrderSummary
        {
            get { return this._formattedOrderSummary; }
            set { this._formattedOrderSummary = value; }
        }

        /// <summary>
        /// The entry point to the nested payments and their captures; null until assigned.
        /// </summary>
        private Embedded embedded;

        public Embedded _embedded
        {
            get { return this.embedded; }
            set { this.embedded = value; }
        }
    } 
}
