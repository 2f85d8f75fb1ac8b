namespace GarmeNix.Responses
{
    public partial class Alert
    {
        /// <summary>
        /// The alert's id, as the alert screens name it.
        /// </summary>
        public long ID
        {
            get => AlertId;
            set => AlertId = value;
        }
    }
}
