/*
 * Groups an account's statement data: the account id, the transaction history entries, the open
 * positions and a summary. The id comes from the constructor, while both collections and the
 * summary start null and must be assigned before use.
 */
using GarmeNix.Responses;
using System.Collections.ObjectModel;

namespace GarmeNix.Models
{
    public class StatementReport
    {
        //! private fields
        private long _accountId;

        //! Constructor
        public StatementReport(long accountId)
        {
            // Only the id is set here; TransCollection, PositionCollection and Summary remain
            // null.
            this._accountId = accountId;
        }

        //! Properties
        public long AccountId
        {
            get
            {
                return this._accountId;
            }
            set
            {
                this._accountId = value;
            }
        }

       


        /// <summary>
        /// ObservableCollection notifies bound views when items are added or removed. Assigning a
        /// new collection through the setter raises no notification, because the class has no
        /// change events.
        /// </summary>
        private ObservableCollection<AccountHistory> _TransCollection;
        public ObservableCollection<AccountHistory> TransCollection
        {
            get
            {
                return this._TransCollection;
            }
            set
            {
                this._TransCollection = value;
            }
        }

        private ObservableCollection<OpenPosition> _PositionCollection;

        public ObservableCollection<OpenPosition> PositionCollection
        {
            get 
            {
                return this._PositionCollection; 
            }
            set 
            { 
                this._PositionCollection = value; 
            }

        }

        private Summary _Summary;

        public Summary Summary
        {
            get
            {
                return this._Summary;
            }
            set
            {
                this._Summary = value;
            }
        }
    }
}
