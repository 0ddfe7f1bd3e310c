using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors
{
	/// <summary>
	/// Represents a property editor that allows strings to be selected in a preset list with a <see cref="RadioButton"/> list interface.
	/// </summary>
	public class RadioButtonListStringPropertyEditor : PropertyEditor
	{
		/// <summary>
		/// Gets or sets a <see cref="DataTemplate"/> that allows an edit value to be displayed or edited within a property grid.
		/// </summary>
		/// <value>The preferred template to be used for the editor; otherwise, <c>null</c> to indicate no custom template should be used for the editor.</value>
		/// <remarks>Creation and modification of data bindings is supported within this template.</remarks>
		public override DataTemplate ValueTemplate
		{
			get { return null; }
			set { ; }
		}

		/// <summary>
		/// Gets or sets a key used to retrieve the <see cref="DataTemplate"/> from a supported collection that allows an edit value to be displayed or edited within a property grid.
		/// </summary>
		/// <value>The key of the preferred template to be used for the editor; otherwise, <c>null</c> to indicate no custom template should be used for the editor.</value>
		/// <remarks>Creation and modification of data bindings is supported within this template.</remarks>
		public override object ValueTemplateKey
		{
			get { return BuiltinEditors.RadioButtonListStringValueTemplateKey; }
		}

		/// <summary>
		/// Gets or sets a <see cref="DataTemplateSelector"/> that returns the <see cref="DataTemplate"/> that allows an edit value to be displayed or edited within a property grid.
		/// </summary>
		/// <value>The <see cref="DataTemplateSelector"/> to be used to select the <see cref="DataTemplate"/> for the editor; otherwise, <c>null</c> to indicate no custom template selector should be used for the editor.</value>
		/// <remarks>Creation and modification of data bindings is supported within each template.</remarks>
		public override DataTemplateSelector ValueTemplateSelector
		{
			get { return null; }
			set { ; }
		}
	}
}
