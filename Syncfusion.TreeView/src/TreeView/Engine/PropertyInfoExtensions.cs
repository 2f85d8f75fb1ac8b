/*
 * Lets a PropertyInfo set a value on a record by passing only the property's name to
 * TreeViewHelper.SetValue.
 */
namespace Syncfusion.TreeView.Engine
{
    using System.Reflection;
    using Syncfusion.TreeView.Engine.Helpers;

    internal static class PropertyInfoExtensions
    {
        public static void SetValue(this PropertyInfo propertyInfo, object record, object value)
        {
            TreeViewHelper.SetValue(record, propertyInfo.Name, value);
        }
    }
}
