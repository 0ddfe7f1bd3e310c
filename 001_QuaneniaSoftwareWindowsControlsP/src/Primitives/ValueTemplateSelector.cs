#define CODE_ANALYSIS
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a template selector used to dynamically locate the correct template to apply for the property value presenter.
	/// </summary>
	internal class ValueTemplateSelector : DataTemplateSelector
	{
		// Fields
		private PropertyGrid propertyGrid;

		/// <summary>
		/// Initializes a new instance of the ValueTemplateSelector class.
		/// </summary>
		/// <param name="propertyGrid">The <see cref="PropertyGrid"/> that owns the item.</param>
		public ValueTemplateSelector(PropertyGrid propertyGrid)
		{
			// Initialize
			this.PropertyGrid = propertyGrid;
		}

		/// <summary>
		/// Gets or sets the <see cref="PropertyGrid"/> that owns the item.
		/// </summary>
		private PropertyGrid PropertyGrid
		{
			get
			{
				return this.propertyGrid;
			}

			set
			{
				this.propertyGrid = value;
			}
		}

		/// <summary>
		/// When overridden in a derived class, returns a <see cref="DataTemplate"/> based on custom logic.
		/// </summary>
		/// <returns>
		/// Returns a <see cref="DataTemplate"/> or null.
		/// </returns>
		/// <param name="item">The data object for which to select the template.</param><param name="container">The data-bound object.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			PropertyEditor propertyEditor = null;

			// Determine the property data accessor
			IPropertyDataAccessor dataAccessor = QuaneniaSoftware.Windows.Media.VisualTreeHelperExtended.GetCurrentOrAncestor(container, typeof(IPropertyDataAccessor)) as IPropertyDataAccessor;
			if (dataAccessor == null)
				return null;

			if (this.PropertyGrid != null) {
				// Atempt to find a property editor for the property name
				string valueName = dataAccessor.ValueName;
				Type valueType = dataAccessor.ValueType;
				PropertyEditor propertyValueEditor = this.PropertyGrid.PropertyEditors.GetValueEditor(valueName, valueType);
				PropertyEditor builtinValueEditor = BuiltinEditors.PropertyEditors.GetValueEditor(valueName, valueType);
				PropertyEditor orderedValueEditor;
				if ((propertyValueEditor != null) && (builtinValueEditor != null))
					orderedValueEditor = (propertyValueEditor.GetMatchOrder(valueName, valueType) > builtinValueEditor.GetMatchOrder(valueName, valueType) ? builtinValueEditor : propertyValueEditor);
				else
					orderedValueEditor = (propertyValueEditor ?? builtinValueEditor);
				if (orderedValueEditor != null) {
					propertyEditor = orderedValueEditor;
				}
			}

			// Check the property data accessor for a template
			DataTemplate template = dataAccessor.ValueTemplate;

			// Check for a template selector
			if ((template == null) && (dataAccessor.ValueTemplateSelector != null))
				template = dataAccessor.ValueTemplateSelector.SelectTemplate(item, container);

			// Check for a template resource
			if ((template == null) && (this.PropertyGrid != null) && (dataAccessor.ValueTemplateKey != null))
				template = this.PropertyGrid.FindResource(dataAccessor.ValueTemplateKey) as DataTemplate;

			// Handle a valid property editor
			if (propertyEditor != null) {

				// Check for a template
				if (template == null)
					template = propertyEditor.ValueTemplate;

				// Check for a template selector
				if ((template == null) && (propertyEditor.ValueTemplateSelector != null))
					template = propertyEditor.ValueTemplateSelector.SelectTemplate(item, container);

				// Check for a template resource
				if ((template == null) && (this.PropertyGrid != null) && (propertyEditor.ValueTemplateKey != null))
					template = this.PropertyGrid.FindResource(propertyEditor.ValueTemplateKey) as DataTemplate;
			}

			// Get the editor's default template
			if ((template == null) && (this.PropertyGrid != null))
				template = this.PropertyGrid.FindResource(BuiltinEditors.DefaultValueTemplateKey) as DataTemplate;

			// Find the resources container
			FrameworkElement element = container as FrameworkElement;
			if ((propertyEditor != null) && (propertyEditor.ValueStyles != null) && (element != null)) {
				// Add style resources
				foreach (PropertyEditorStyle propertyEditorStyle in propertyEditor.ValueStyles)
					element.Resources[propertyEditorStyle.Key] = propertyEditorStyle.Style;
			}

			// Return the template
			return template;
		}
	}
}
