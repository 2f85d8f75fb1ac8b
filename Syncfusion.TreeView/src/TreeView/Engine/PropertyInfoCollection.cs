/*
 * Maps property names of a type to their PropertyInfo, filled by reflection when a type is given
 * to the constructor; public and non-public instance properties are both included.
 */
namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections.Generic;
    using Syncfusion.TreeView.Engine.Helpers;
    using System.Reflection;
    using Xamarin.Forms.Internals;

    [Preserve(AllMembers = true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class PropertyInfoCollection : Dictionary<string, PropertyInfo>
    {
        #region Properties

        Type type;

        #endregion

        #region Constructors

        public PropertyInfoCollection()
        {
        }

        public PropertyInfoCollection(Type type)
        {
            this.Type = type;
        }

        #endregion

        #region Public Properties

        public static PropertyInfoCollection Empty { get; } = new PropertyInfoCollection();

        public Type Type
        {
            get { return type; }
            private set
            {
                type = value;
                var p = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                p.ForEach(this.ConfigureEachProperties);                
            }
        }

        #endregion

        #region Private Methods

        void ConfigureEachProperties(PropertyInfo p)
        {
            // The indexer overwrites instead of throwing as Add would, so a name returned twice by
            // reflection keeps the last PropertyInfo listed.
            this[p.Name] = p;            
        }
        #endregion
    }
}
