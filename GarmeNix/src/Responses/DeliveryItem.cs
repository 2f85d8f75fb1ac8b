/*
 * Describes one deliverable item that is filled from JSON and bound to a UI through
 * INotifyPropertyChanged. Newtonsoft.Json maps the attributed keys, uses member names for the
 * unattributed properties, and skips the [JsonIgnore] UI-state properties. Only Quantity,
 * MaximumQuantity, ErrorText, HintText and ItemProvider raise PropertyChanged. Every other setter
 * stores its value silently, so bindings to those properties do not refresh when they change.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace GarmeNix.Responses
{
    public partial class DeliveryItem : INotifyPropertyChanged
    {

        private long symbolIDField;

        private string itemNumberField;

        private string imageLinkField;

        private string itemNameField;

        private string itemDescField;

        private double itemWeightField;

        /// <summary>
        /// Written through ItemEnabled. It is a separate flag from _isEnabled, which IsEnabled
        /// writes, so the two can hold different values.
        /// </summary>
        private bool enabled;

        private string itemIDField;

        /// <summary>
        /// Quantity and MaximumQuantity are stored independently. No setter here compares or clamps
        /// one against the other.
        /// </summary>
        private long _quantity;

        private long _maximumQuantity;

        private bool _isEnabled;

        private bool _isAddtoCartButtonClicked;

        private bool _isInputLayoutError;

        private string _errorText;

        private string _hintText;

        private string _itemProvider;

        private long nop;

        private string _ProviderName;
        /// <summary>
        /// The C# name SymbolID reads from the JSON key "SymbolNumber", not "SymbolID".
        /// </summary>
        [JsonProperty("SymbolNumber")]
        public long SymbolID
        {

            set
            {
                this.symbolIDField = value;
            }
        }

        [JsonProperty("ItemNumber")]
        public string ItemNumber
        {

            set
            {
                this.itemNumberField = value;
            }
        }

        [JsonProperty("ImageLink")]
        public string ImageLink
        {

            set
            {
                this.imageLinkField = value;
            }
        }

        [JsonProperty("ItemName")]
        public string ItemName
        {
            set
            {
                this.itemNameField = value;
            }
        }

        [JsonProperty("ItemDesc")]
        public string ItemDesc
        {

            set
            {
                this.itemDescField = value;
            }
        }

        [JsonProperty("ItemWeight")]
        public double ItemWeight
        {

            set
            {
                this.itemWeightField = value;
            }
        }

        public bool ItemEnabled
        {

            set
            {
                this.enabled = value;
            }
        }

        public string ItemID
        {

            set
            {
                this.itemIDField = value;
            }
        }


        public long Quantity
        {
            set
            {
                _quantity = value;
                // Raised after the field is written, so handlers see the new value. It fires even
                // when the value is unchanged.
                OnPropertyChanged(nameof(Quantity));
            }
        }

        public long MaximumQuantity
        {
            set
            {
                _maximumQuantity = value;
                OnPropertyChanged(nameof(MaximumQuantity));
            }
        }


        /// <summary>
        /// JsonIgnore keeps these UI-state flags and texts out of deserialization, so they start at
        /// their defaults until code sets them.
        /// </summary>
        [JsonIgnore]
        public bool IsEnabled
        {
            set
            {
                _isEnabled = value;
            }
        }

        [JsonIgnore]
        public bool IsAddtoCartButtonClicked
        {
            set
            {
                _isAddtoCartButtonClicked = value;
            }
        }

        [JsonIgnore]
        public bool IsInputLayoutError
        {
            set
            {
                _isInputLayoutError = value;
            }
        }

        [JsonIgnore]
        public string ErrorText
        {
            set
            {
                _errorText = value;
                OnPropertyChanged(nameof(ErrorText));
            }
        }

        [JsonIgnore]
        public string HintText
        {
            set
            {
                _hintText = value;
                OnPropertyChanged(nameof(HintText));
            }
        }

        public string ItemProvider
        {
            set
            {
                _itemProvider = value;
                OnPropertyChanged(nameof(ItemProvider));
            }
        }

        public long NOP
        {

            set
            {
                this.nop = value;
            }
        }

        public string ProviderName
        {

            set
            {
                this._ProviderName = value;
            }
        }

        /// <summary>
        /// The setter is internal, so only code in this assembly can change Markup, while
        /// CurrentMarkup can be set from anywhere. Neither raises PropertyChanged.
        /// </summary>
        public decimal Markup { internal set; get; }

        public decimal CurrentMarkup { set; get; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Takes the name explicitly, and callers pass nameof(...) so a rename keeps the event name
        /// in step. With no subscribers, the null-conditional call does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
