/*
 * Holds one account's history for analytics: the account id, per-client profit and cash totals,
 * and position records with prices, size, profit, date and status.
 */
using System;
using System.Collections.Generic;

namespace GarmeNix.Responses
{
    /// <summary>
    /// An account's history as analytics reads it: the account, its clients' totals and its
    /// positions, whose symbol, sector and client are indexes into the name lists.
    /// </summary>
    public partial class AccountHistory
    {
        public long ID { get; set; }
        /// <summary>
        /// Both lists start empty, so a new instance can be looped over without a null check.
        /// </summary>
        public List<AccountHistoryClient> Clients { get; set; } = new List<AccountHistoryClient>();
        public List<AccountHistoryPosition> Positions { get; set; } = new List<AccountHistoryPosition>();
        /// <summary>
        /// These name arrays have no initializer and stay null until set.
        /// </summary>
        public string[] ClientFullNames { get; set; }
        public string[] SymbolNames { get; set; }
        public string[] SectorNames { get; set; }
    }

    public class AccountHistoryClient
    {
        public int ClientIndex { get; set; }
        public double Profit { get; set; }
        public double CashMoney { get; set; }
    }

    public class AccountHistoryPosition
    {
        public string Symbol { get; set; }
        public string Sector { get; set; }
        /// <summary>
        /// A position keeps both its Symbol and Sector text and their indexes; nothing here keeps
        /// the two in step.
        /// </summary>
        public int SymbolIndex { get; set; }
        public int SectorIndex { get; set; }
        public int ClientIndex { get; set; }
        public string AssetType { get; set; }
        public double EntryPrice { get; set; }
        public double ClosePrice { get; set; }
        public double TakeProfit { get; set; }
        public double StopLoss { get; set; }
        public double Profit { get; set; }
        public double Size { get; set; }
        public string Badge { get; set; }
        public DateTime CreatedDate { get; set; }
        public Enums.PositionStatus Status { get; set; }
    }
}
