using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Indicates that a property holding an object with properties of its own is serialized, with
    /// those properties, when saving to XAML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XamlCompositePropertySerializableAttribute : Attribute
    {
    }

    /// <summary>
    /// An object that decides by itself whether it is worth serializing.
    /// </summary>
    public interface ISupportShouldSerialize
    {
        bool ShouldSerialize();
    }
}
