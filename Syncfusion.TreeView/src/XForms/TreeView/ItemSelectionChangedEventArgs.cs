using System;
using System.Collections.Generic;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// A class that holds the arguments for the ItemSelectionChanged event of the <see cref="ItemSelectionChangedEventArgs"/>.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemSelectionChangedEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Both lists stay null until assigned internally. Handlers should expect null when a side
        /// has no items.
        /// </summary>
        private IList<object> addedItems;

        private IList<object> removedItems;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemSelectionChangedEventArgs" /> class.
        /// </summary>
        public ItemSelectionChangedEventArgs()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the items that are marked as added to the <see cref="ItemSelectionChangedEventArgs"/>.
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
        /// Gets the items that are marked as removed from the <see cref="ItemSelectionChangedEventArgs"/>.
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
