/*
 * Describes one property of a property set; its PropertyType is the type given to the constructor,
 * or object when none was given.
 */
using System;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    internal class PropertySetPropertyDescriptor : DynamicPropertyDescriptor
    {
        private readonly Type propertyType;

        public PropertySetPropertyDescriptor(string name, Type componentType)
            : base(name, componentType)
        {
        }

        public PropertySetPropertyDescriptor(string name, Type componentType, Type propertyType)
            : base(name, componentType)
        {
            this.propertyType = propertyType;
        }

        /// <summary>
        /// The two-argument constructor leaves propertyType null, so such descriptors report
        /// object.
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                if (this.propertyType != null)
                {
                    return this.propertyType;
                }

                return typeof(object);
            }
        }
    }
}
