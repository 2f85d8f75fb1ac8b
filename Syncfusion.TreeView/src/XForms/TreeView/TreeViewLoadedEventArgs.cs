using System;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
	/// <summary>
    /// A class that holds the arguments for the TreeViewLoaded event of the <see cref="TreeViewLoadedEventArgs"/>.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TreeViewLoadedEventArgs: EventArgs
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewLoadedEventArgs" /> class.
        /// </summary>

        public TreeViewLoadedEventArgs()
        {
        }
        #endregion
    }
}
