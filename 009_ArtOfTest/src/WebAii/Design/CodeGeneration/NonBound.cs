/*
 * Holds a property's value together with its reflection metadata, storing both arguments
 * unchecked; either can be reassigned after construction.
 */
using System.Reflection;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    class NonBound
    {
        public NonBound(object propertyValue,
            PropertyInfo propertyInfo)
        {
            this.PropertyValue = propertyValue;
            this.PropertyInfo = propertyInfo;
        }

        public object PropertyValue
        {
            get;
            set;
        }

        public PropertyInfo PropertyInfo
        {
            get;
            set;
        }
    }
}
