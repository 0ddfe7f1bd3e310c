using System.Reflection;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Defines an object with the ability to provide specified editors for properties of dynamic sentences, 
    /// based on the property name or type. 
    /// </summary>
    public interface IDynamicParamEditorSelector
    {
        /// <summary>
        /// Gets the specified editor for the given sentence property
        /// <remarks>If no editor has been provided for the property, return null</remarks>
        /// </summary> 
        ISentenceParamEditor GetPropertyEditor(PropertyInfo property);
    }
}
