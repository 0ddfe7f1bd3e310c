/*
 * Chooses which editor DataTemplate a property grid row gets. SelectTemplate takes the object
 * being edited from the field's parent grid, updates the row definition's read-only state and
 * default group, then tests the property in a fixed order: data-driven editor, target selector
 * editor, WinForms Keys type, modifier keys editor, action point editor and expandable object
 * converter. The first match wins, and with no match it returns null. Most tests find the object's
 * property with the row's source property name and type, then compare the assembly-qualified type
 * name held in its EditorAttribute or TypeConverterAttribute with a known editor or converter
 * type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.UI.TypeEditors;
using ArtOfTest.WebAii.Design.UI.TypeEditors;
using ArtOfTest.WebAii.Design.UI.PropertyEditor.Editors;
using Telerik.Windows.Controls.Data.PropertyGrid;
using EditorAttribute = System.ComponentModel.EditorAttribute;

namespace ArtOfTest.WebAii.Design.UI.PropertyEditor.TemplateSelectors
{
    /// <summary>
    /// Selects the Data Template for the property editor on showing up, on the basis of type
    /// </summary>
    public class RecordViewTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Returned for properties whose EditorAttribute names DataDrivenPropertyEditor; these
        /// template properties are assigned from outside, and one left unset makes SelectTemplate
        /// return null for its matches.
        /// </summary>
        public DataTemplate DataDrivenEditorTemplate
        {
            get;
            set;
        }

        public DataTemplate TargetEditorTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Chosen by property type rather than by attribute: any source property of type
        /// System.Windows.Forms.Keys.
        /// </summary>
        public DataTemplate WinFormsKeysTemplate
        {
            get;
            set;
        }

        public DataTemplate ModifierKeysEditorTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Chosen from the TypeConverterAttribute, and tested last, so a matching editor attribute
        /// takes precedence.
        /// </summary>
        public DataTemplate ExpandableObjectTemplate
        {
            get;
            set;
        }

        public DataTemplate ActionPointEditorTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Called to select the <see cref="DataTemplate"/> to show for the property based on its data type
        /// </summary>
        /// <param name="item">The Model associated to the Property</param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The direct cast requires container to be a PropertyGridField; the edited object
            // comes from its parent grid, while item supplies the row's definition.
            object dataObject = ((PropertyGridField)container).ParentPropertyGrid.Item;

            // Without an edited object, no template is chosen.
            if (dataObject == null)
            {
                return null;
            }

            PropertyDefinition property = item as PropertyDefinition;

            // Assigned before any template test so that a descriptor's read-only override applies
            // to the row whichever template it gets.
            property.IsReadOnly = IsReadOnlyProperty(dataObject, property);

            // Blank or whitespace-only group names are placed under "Misc".
            if (String.IsNullOrWhiteSpace(property.GroupName))
            {
                property.GroupName = "Misc";
            }

            // Order matters: for example, a Keys-typed property whose editor attribute names
            // ModifierKeysEditor gets WinFormsKeysTemplate, because the type test runs first.
            if (IsDataDrivenProperty(dataObject, property))
            {
                return DataDrivenEditorTemplate;
            }

            if (IsTargetProperty(dataObject, property))
            {
                return TargetEditorTemplate;
            }

            if (IsWinFormsKeysProperty(property))
            {
                return WinFormsKeysTemplate;
            }

            if (IsModifierKeysEditor(dataObject, property))
            {
                return ModifierKeysEditorTemplate;
            }

            if (IsActionPointProperty(dataObject, property))
            {
                return ActionPointEditorTemplate;
            }

            if (IsExpandableObjectProperty(dataObject, property))
            {
                return ExpandableObjectTemplate;
            }

            // No match returns null, leaving the editor choice to the grid.
            return null;
        }

        /// <summary>
        /// Only an AutomationDescriptor can override the state; an entry keyed by the source
        /// property name replaces the value with either true or false, and a missing entry keeps
        /// the definition's own value.
        /// </summary>
        private bool IsReadOnlyProperty(object dataObject, PropertyDefinition definition)
        {
            //Check if the Property is from a Descriptor
            if (!(dataObject is AutomationDescriptor))
            {
                return definition.IsReadOnly;
            }

            AutomationDescriptor descriptor = dataObject as AutomationDescriptor;

            //Check whether this property has been specified to change its read-only state dynamically
            if (descriptor.DynamicReadOnlyProperties.ContainsKey(definition.SourceProperty.Name))
            {
                //Set IsReadOnly Property. This will take affect in the upper layer
                definition.IsReadOnly = descriptor.DynamicReadOnlyProperties[definition.SourceProperty.Name];
            }
            // Returns the definition's value, which SelectTemplate assigns back to the same
            // definition.
            return definition.IsReadOnly;
        }

        private Visibility IsVisibleProperty(object dataObject, PropertyDefinition definition)
        {
            //Check if the Property is from a Descriptor
            if (!(dataObject is AutomationDescriptor))
            {
                return definition.Visibility;
            }

            AutomationDescriptor descriptor = dataObject as AutomationDescriptor;

            //Check whether this property has been specified to change visibility dynamically
            if (descriptor.DynamicVisibilityProperties.ContainsKey(definition.SourceProperty.Name))
            {
                // Only a false entry has an effect, collapsing the property; a true entry does not
                // make an already collapsed property visible again.
                if (!descriptor.DynamicVisibilityProperties[definition.SourceProperty.Name])
                {
                    //Set Property IsVisible. This will take affect in the upper layer.
                    definition.Visibility = Visibility.Collapsed;
                }
            }
            return definition.Visibility;
        }

        /// <summary>
        /// Checks if the given object property is a Data Driven property
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="definition"></param>
        /// <returns></returns>
        private bool IsDataDrivenProperty(object dataObject, PropertyDefinition definition)
        {
            object attr = GetEditorAttribute(dataObject, definition);
            // A property with no EditorAttribute is never data-driven.
            if (attr == null)
            {
                return false;
            }
            else
            {
                // EditorAttribute built from a Type stores its assembly-qualified name, so an
                // attribute created that way matches here; a shorter type name given as a string
                // would not.
                return (attr as EditorAttribute).EditorTypeName == typeof(DataDrivenPropertyEditor).AssemblyQualifiedName;
            }
        }

        private bool IsTargetProperty(object dataObject, PropertyDefinition definition)
        {
            object attr = GetEditorAttribute(dataObject, definition);
            if (attr == null)
            {
                return false;
            }
            else
            {
                return (attr as EditorAttribute).EditorTypeName == typeof(ProjectElementsSelectorEditor).AssemblyQualifiedName;
            }
        }

        private bool IsWinFormsKeysProperty(PropertyDefinition definition)
        {
            // Without a source property there is no type to test.
            if (definition.SourceProperty == null)
            {
                return false;
            }

            Type type = definition.SourceProperty.PropertyType;

            if (type.IsEnum)
            {
                if (type == typeof(System.Windows.Forms.Keys))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsActionPointProperty(object dataObject, PropertyDefinition definition)
        {
            object attr = GetEditorAttribute(dataObject, definition);
            if (attr == null)
            {
                return false;
            }
            else
            {
                // Compared by the same assembly-qualified-name rule as the other editor checks.
                return (attr as EditorAttribute).EditorTypeName == typeof(ActionPointEditor).AssemblyQualifiedName;
            }
        }

        private bool IsExpandableObjectProperty(object dataObject, PropertyDefinition definition)
        {
            object attr = GetConverterAttribute(dataObject, definition);
            if (attr == null)
            {
                return false;
            }
            else
            {
                // Matches only when the converter named is ExpandableObjectConverter itself.
                return (attr as TypeConverterAttribute).ConverterTypeName == typeof(ExpandableObjectConverter).AssemblyQualifiedName;
            }
        }

        private bool IsModifierKeysEditor(object dataObject, PropertyDefinition definition)
        {
            object attr = GetEditorAttribute(dataObject, definition);
            if (attr == null)
            {
                return false;
            }
            else
            {
                return (attr as EditorAttribute).EditorTypeName == typeof(ModifierKeysEditor).AssemblyQualifiedName;
            }
        }

        /// <summary>
        /// Null inputs return null, and any exception during the reflection lookup is reported and
        /// also yields null, so every editor check treats it as "no editor".
        /// </summary>
        private object GetEditorAttribute(object dataObject, PropertyDefinition definition)
        {
            if (dataObject == null || definition == null)
            {
                return null;
            }

            try
            {
                //Get the Metadata Property corresponding to the Shown Property
                PropertyInfo info = dataObject.GetType().GetProperties().FirstOrDefault(pInfo =>
                {
                    // Both name and type must match, and the first property matching both is used.
                    return pInfo.Name == definition.SourceProperty.Name && pInfo.PropertyType == definition.SourceProperty.PropertyType;
                });

                //return null
                if (info == null)
                {
                    return null;
                }

                //Get the EditorAttribute Attribute
                object[] att = info.GetCustomAttributes(typeof(EditorAttribute), true);
                if (att == null)
                {
                    return null;
                }

                // When several EditorAttributes are present, only the first one returned is used.
                return att.FirstOrDefault(attr => attr is EditorAttribute);
            }
            catch (Exception exp)
            {
                TraceInfo.TestStudio.ReportException(exp);
                return null;
            }
        }

        /// <summary>
        /// Finds the first TypeConverterAttribute on the matching property, with the same
        /// name-and-type lookup as GetEditorAttribute.
        /// </summary>
        private object GetConverterAttribute(object dataObject, PropertyDefinition definition)
        {
            PropertyInfo info = dataObject.GetType().GetProperties().FirstOrDefault(pInfo =>
            {
                return pInfo.Name == definition.SourceProperty.Name && pInfo.PropertyType == definition.SourceProperty.PropertyType;
            });

            if (info == null)
            {
                return null;
            }

            object[] att = info.GetCustomAttributes(typeof(TypeConverterAttribute), true);

            // With no converter attribute on the property, FirstOrDefault returns null, which
            // IsExpandableObjectProperty reads as false.
            return att.FirstOrDefault(attr => attr is TypeConverterAttribute);
        }
    }
}
