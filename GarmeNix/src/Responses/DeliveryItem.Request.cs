namespace GarmeNix.Responses
{
    /// <summary>Where a client's delivery request stands at the dealer.</summary>
    public enum ClientRequestStatus
    {
        Pending,
        Processed
    }

    public partial class DeliveryItem
    {
        /// <summary>The kind of item: its item id, by which the server removes it.</summary>
        public string ItemType => itemIDField;

        /// <summary>The client's request for this item, as the server's messages report it.</summary>
        public string SerialSequenceKey { get; set; }
        public string ProcessDate { get; set; }
        public bool SeenNotification { get; set; }

        ClientRequestStatus requestStatus;
        public ClientRequestStatus RequestStatus
        {
            get => requestStatus;
            set { requestStatus = value; PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(RequestStatus))); }
        }
    }
}
