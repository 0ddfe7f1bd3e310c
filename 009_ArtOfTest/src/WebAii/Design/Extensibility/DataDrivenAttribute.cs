using System;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Indicates the decorated property is Data-Driven. 
    /// Values for this property could be provided by an external data source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class DataDrivenAttribute : Attribute
    {
    }
}
