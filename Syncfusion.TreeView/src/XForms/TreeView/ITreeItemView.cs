using System;
using Syncfusion.TreeView.Engine;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Disposable so platform item views can release native resources once they are no longer
    /// shown.
    /// </summary>
    public interface ITreeItemView : IDisposable
    {
        /// <summary>
        /// Calculates the height of the content.
        /// </summary>
        /// <returns>Returns the height of a item.</returns>
        double CalculateHeight();
    }
}
