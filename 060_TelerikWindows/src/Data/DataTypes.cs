using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// A parent column and the child column that holds its key.
    /// </summary>
    public class FieldDescriptorNamePair
    {
        public FieldDescriptorNamePair(string parentFieldDescriptorName, string childFieldDescriptorName)
        {
            this.ParentFieldDescriptorName = parentFieldDescriptorName;
            this.ChildFieldDescriptorName = childFieldDescriptorName;
        }

        public string ParentFieldDescriptorName { get; set; }

        public string ChildFieldDescriptorName { get; set; }
    }
}
