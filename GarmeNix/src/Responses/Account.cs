/*
 * Holds one selected trading account as a SQLite row in the SelectedAccounts table, keyed by
 * LoginId. Server fields come in through setter-only properties that store into private backing
 * fields. Column attributes fix each stored column name, while ClientParams and SelectedLevels are
 * marked Ignore and stay off the table. The internal name and username fields are written by
 * UpdateClientResponse, and OnPropertyChanged lets members raise PropertyChanged under their own
 * name.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarmeNix.Services;

namespace GarmeNix.Responses
{
    [Table("SelectedAccounts")]
    public partial class Account
    {
       

        /// <summary>
        /// These fields sit outside the column mapping; UpdateClientResponse sets name to
        /// ProcessParameters[3] and [5] joined by a space, and username to ProcessParameters[7].
        /// </summary>
        internal string name;
        internal string parentId;
        internal string username;

        /// <summary>
        /// The holder's data the flyout names the account by: the account's own name.
        /// </summary>
        internal Account userData => this;


        /// <summary>
        /// The explicit values start at 1, so a CommCalTypeEnum field left at its default of 0
        /// matches neither member; cType stays that way until ComCalcType is set.
        /// </summary>
        public enum CommCalTypeEnum
        {
            ON_OPEN_TYPE = 1,
            ON_CLOSE_TYPE = 2
        }

        private CommCalTypeEnum cType;
        private Int64 cAccountId;
        private Int64 cClientId;
        private Int64 cAccountType;
        private Boolean cReadOnly;
        private Boolean cDemoAccount;
        private Boolean cDontLiquidate;
        private Boolean cLockLiquidate;

        private String cFirstName;
        private String cSecondName;
        private String cThirdName;
        private String cLastName;
        private Object cClientParams;
        private Int64 cClientType;
        private Boolean cIsDemo;

        public CommCalTypeEnum ComCalcType { set { cType = value; } }
        [Column("ClientId")]
        public Int64 ClientId { set { cClientId = value; } }

        [PrimaryKey]
        [Column("LoginId")]
        public string LoginId { get; }

        [Column("AccountId")]
        public Int64 AccountId { set { cAccountId = value; } }
        [Column("AccountType")]
        public Int64 AccountType { set { cAccountType = value; } }

        [Column("ReadOnly")]
        public Boolean ReadOnly { set { cReadOnly = value; } }
        [Column("DemoAccount")]
        public Boolean DemoAccount { set { cDemoAccount = value; } }
        [Column("DontLiquidate")]
        public Boolean DontLiquidate { set { cDontLiquidate = value; } }
        [Column("LockLiquidate")]
        public Boolean LockLiquidate { set { cLockLiquidate = value; } }


        [Column("FirstName")]
        public String FirstName { set { cFirstName = value; } }
        [Column("SecondName")]
        public String SecondName { set { cSecondName = value; } }
        [Column("ThirdName")]
        public String ThirdName { set { cThirdName = value; } }
        [Column("lastName")]
        public String LastName { set { cLastName = value; } }
        /// <summary>
        /// Ignore keeps this untyped object out of the table; HandleUpdateOtherClient overwrites it
        /// in memory for accounts that match a LoginId.
        /// </summary>
        [Ignore]
          public Object ClientParams { set { cClientParams = value; } }
        [Column("ClientType")]
        public Int64 ClientType { set { cClientType = value; } }

        [Column("IsDemo")]
        public Boolean IsDemo { set { cIsDemo = value; } }


        Boolean cisLightOffice;
        Boolean cLiquidated;
        String cOpenDate;
        Boolean cisLocked;
        Boolean _MarginAccount;

        Boolean cEnableHedging;
        String cEmail;

        public Boolean isLightOffice { set { cisLightOffice = value; } }
        /// <summary>
        /// The setter discards its value; no backing field holds a margin.
        /// </summary>
        public Decimal Margin { set { } }
        public String OpenDate { set { cOpenDate = value; } }
        public Boolean isLocked { set { cisLocked = value; } }
        public Boolean Liquidated { set { cLiquidated = value; } }


        [Column("MarginAccount")]
        public Boolean MarginAccount { set { _MarginAccount = value; } }

        public Boolean EnableHedging { set { cEnableHedging = value; } }
        public string Email { set { cEmail = value; } }

        /// <summary>
        /// Ignore keeps the levels off the table, so they exist only on the in-memory object.
        /// </summary>
        [Ignore]
        public AccountLevels SelectedLevels { get; set; }

       
       
        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot leave a null to invoke; with no subscribers nothing is raised.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
