using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

  /// <summary>
  /// Provides name template resolution based on the associated <see cref="IPropertyDataAccessor"/>.
  /// </summary>
  internal class NameTemplateSelector : DataTemplateSelector {
    
    private PropertyGrid propertyGrid;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="NameTemplateSelector"/> class.
    /// </summary>
    public NameTemplateSelector(PropertyGrid propertyGrid) {
      this.PropertyGrid = propertyGrid;
    }

    /// <summary>
    /// Gets the <see cref="PropertyGrid"/>.
    /// </summary>
    private PropertyGrid PropertyGrid {
      get { return propertyGrid; }
      set { propertyGrid = value; }
    }

    /// <summary>
    /// Returns the DataTemplate to be used to represent the name of a specified item.
    /// </summary>
    /// <param name="item">The data object for which to select the name template.</param>
    /// <param name="container">The data-bound object.</param>
    /// <returns>The <see cref="DataTemplate"/> to be used to represent the name of the specified item.</returns>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public override DataTemplate SelectTemplate(object item, DependencyObject container) {
      // The accessor is looked up from the container or its ancestors; without one there is
      // nothing to resolve a name template from, so null is returned.
      IPropertyDataAccessor dataAccessor = VisualTreeHelperExtended.GetCurrentOrAncestor(container, typeof(IPropertyDataAccessor)) as IPropertyDataAccessor;
      if (dataAccessor == null)
        return null;
      
      // Find the best matching name editor
      PropertyEditor nameEditor = null;
      // With no grid, no name editor is chosen and only the accessor's own template or selector
      // can supply a template.
      if (this.PropertyGrid != null) {
        string valueName = dataAccessor.ValueName;
        Type valueType = dataAccessor.ValueType;
        PropertyEditor propertyEditor = this.PropertyGrid.PropertyEditors.GetNameEditor(valueName, valueType);
        PropertyEditor builtinEditor = BuiltinEditors.PropertyEditors.GetNameEditor(valueName, valueType);
        // When both the grid's editors and the built-in editors match, the lower match order wins,
        // and a tie goes to the grid's own editor.
        if ((propertyEditor != null) && (builtinEditor != null)) {
          int propertyMatchOrder = propertyEditor.GetMatchOrder(valueName, valueType);
          int builtinMatchOrder = builtinEditor.GetMatchOrder(valueName, valueType);
          nameEditor = ((propertyMatchOrder <= builtinMatchOrder) ? propertyEditor : builtinEditor);
        }
        else {
          nameEditor = propertyEditor ?? builtinEditor;
        }
      }

      // Use the template in this order of precedence: data accessor > editor > PropertyGrid default
      DataTemplate template = dataAccessor.NameTemplate;
      if ((template == null) && (dataAccessor.NameTemplateSelector != null))
        template = dataAccessor.NameTemplateSelector.SelectTemplate(item, container);
      if ((template == null) && (this.PropertyGrid != null) && (dataAccessor.NameTemplateKey != null))
        template = this.PropertyGrid.FindResource(dataAccessor.NameTemplateKey) as DataTemplate;

      // Editor settings are consulted only when the accessor gave no template; within each source
      // the order is template, then selector, then resource key.
      if (nameEditor != null) {
        if (template == null)
          template = nameEditor.NameTemplate;
        if ((template == null) && (nameEditor.NameTemplateSelector != null))
          template = nameEditor.NameTemplateSelector.SelectTemplate(item, container);
        if ((template == null) && (this.PropertyGrid != null) && (nameEditor.NameTemplateKey != null))
          template = this.PropertyGrid.FindResource(nameEditor.NameTemplateKey) as DataTemplate;
      }

      // The grid default is the last fallback, so a template is returned whenever the grid can
      // find that resource.
      if ((template == null) && (this.PropertyGrid != null))
        template = this.PropertyGrid.FindResource(BuiltinEditors.DefaultNameTemplateKey) as DataTemplate;
      
      // Clone editor styles to the child elements
      FrameworkElement element = container as FrameworkElement;
      // Styles are set in the container's resources on every call, replacing any entry already
      // stored under the same key.
      if ((nameEditor != null) && (nameEditor.NameStyles != null) && (element != null)) {
        foreach (PropertyEditorStyle editorStyle in nameEditor.NameStyles) {
          element.Resources[editorStyle.Key] = editorStyle.Style;
        }
      }

      return template;
    }

  }

}
