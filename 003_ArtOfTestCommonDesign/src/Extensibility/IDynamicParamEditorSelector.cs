using ArtOfTest.Common.Design.ParameterEditors;
using ArtOfTest.Common.Design.Forms.ParamPopupControl;
using ArtOfTest.Common.Design.ValueConstraints;
using System.Reflection;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Implement on a IActionTranslatorClass specialist to be able to select specific IParamEditor for a given
	/// descriptor propertie.
	/// </summary>
	public interface IDynamicParamEditorSelector
	{
		/// <summary>
		/// Return the IPropertyBrowserControl to use for a specific ActionDescriptor's property.
		/// This allows you to select the IPropertyBrowserControl based on a specific descriptor type
		/// property. For example you can select the ContainerEditor base on the parent control in what ever
		/// way you see fit.
		/// </summary>
		/// <param name="property">The PropertyInfo used to determine if the descriptor property matches any IPropertyBrowserControl types.</param>
		ISentenceParamEditor GetPropertyEditor(PropertyInfo property);
	}
}
