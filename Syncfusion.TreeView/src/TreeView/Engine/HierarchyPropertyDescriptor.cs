namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections.Generic;

    public class HierarchyPropertyDescriptor
    {
        /// <summary>
        /// Gets or sets the TargetType<see cref="System.Type"/>
        /// </summary>
        public System.Type TargetType { get; set; }

        /// <summary>
        /// Gets or sets the ChildPropertyName<see cref="string"/>
        /// </summary>
        public string ChildPropertyName { get; set; }
    }

    /// <summary>
    /// Plain list: duplicate descriptors, null entries and repeated TargetType values are all
    /// accepted.
    /// </summary>
    public class HierarchyPropertyDescriptors : List<HierarchyPropertyDescriptor>
    {
    }
}
