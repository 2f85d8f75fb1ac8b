using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// A class that holds the arguments for the ItemSelectionChanging event of the <see cref="ItemSelectionChangingEventArgs"/>.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemSelectionChangingEventArgs : CancelEventArgs
    {
        #region Fields    
        /// <summary>
        /// Both lists stay null until the control assigns them. Handlers can veto the change
        /// through the inherited Cancel.
        /// </summary>
        private IList<object> addedItems;

        private IList<object> removedItems;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemSelectionChangingEventArgs" /> class.
        /// </summary>
        public ItemSelectionChangingEventArgs()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the items that are marked as added to the specified ItemSelectionChangingEventArgs.
        /// </summary>
        public IList<object> AddedItems
        {
            get
            {
                return addedItems;
            }

            internal set
            {
                addedItems = value;
            }
        }

        /// <summary>
        /// Gets the items that are marked as removed from the specified<see cref="ItemSelectionChangingEventArgs"/>.
        /// </summary>
        public IList<object> RemovedItems
        {
            get
            {
                return removedItems;
            }

            internal set
            {
                removedItems = value;
            }
        }

        #endregion
    }
}
