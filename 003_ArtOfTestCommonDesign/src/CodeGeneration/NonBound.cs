/*
 * Carries a value together with a name and its type. All three are set through the constructor,
 * and each remains writable through its public setter.
 */
using System;

namespace ArtOfTest.Common.Design.CodeGeneration
{
    public class NonBound
    {
        public NonBound(object propertyValue, string name, System.Type propertyType)
        {
            PropertyValue = propertyValue;
            Name = name;
            Type = propertyType;
        }

        public object PropertyValue 
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public Type Type
        {
            get;
            set;
        }
    }
}
