/*
 * Builds the editor control for one property grid row from a property definition, its source
 * property and an optional resolved type. CreateEditor resolves the property's type. It then
 * builds a binding, either for the selected item or for the property-set view, by copying the
 * definition's own binding with a computed path and mode. It then picks the first matching editor:
 * a lookup combo box, a combo box of type-converter standard values, an EditorAttribute editor
 * (optionally wrapped in a drop-down or modal container), a factory keyed by type, or a plain
 * TextBox. Binding paths for nested properties are built by walking the ParentProperty chain, with
 * DataRow segments turned into indexers. The lookup tables are static, read-only and shared by
 * every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls.Data.PropertyGrid.Converters;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.Data.PropertyGrid {
    internal static class PropertyGridEditorFactory {
        /// <summary>
        /// Types that count as editable besides primitives and enums. GetBindingMode gives TwoWay
        /// only when the non-nullable property type is one of these. For example, a writable string
        /// property binds TwoWay, while a writable property of an unlisted struct type stays
        /// OneWay.
        /// </summary>
        private static readonly Type[] editableTypes = new[] {
        typeof(string), typeof(DateTime), typeof(Color), typeof(Guid), typeof(decimal), typeof(TimeSpan), typeof(GridLength), typeof(Thickness)
        };

        /// <summary>
        /// The keys are editor type names from Type.Name, so a subclass with another name finds no
        /// entry. Color editors are returned wrapped in a RadExpander, so the expander's name is
        /// the key that reaches them.
        /// </summary>
        private static readonly Dictionary<string, DependencyProperty> expressivePropertiesMapping = new Dictionary<string, DependencyProperty> {
            {"CheckBox", ToggleButton.IsCheckedProperty},
            {"TextBox",  TextBox.TextProperty},
            {"RadDateTimePicker",  RadDateTimePicker.SelectedValueProperty},
            {"RadExpander",  RadColorEditor.SelectedColorProperty},
            {"RadComboBox",  Selector.SelectedValueProperty}
        };

        /// <summary>
        /// Maps the type produced by TranslateToProxyTypes to an editor factory. Every enum shares
        /// the EnumProxy entry and every non-string collection shares the CollectionProxy entry.
        /// The third argument passed to each factory is the resolved type before translation.
        /// </summary>
        private static readonly Dictionary<Type, Func<BindingBase, PropertyDefinition, Type, FrameworkElement>> editorTypeMapping = new Dictionary<Type, Func<BindingBase, PropertyDefinition, Type, FrameworkElement>>() {
            {
                typeof(bool), (binding, propertyDefinition, type) => CreateEditor<CheckBox>(ToggleButton.IsCheckedProperty, binding)
            },
            {
                typeof(bool?), (binding, propertyDefinition, type) => {
                    CheckBox editor = CreateEditor<CheckBox>(ToggleButton.IsCheckedProperty, binding);
                    // Three-state mode lets the checkbox show and store the null value of a bool?
                    // property.
                    editor.IsThreeState = true;
                    return editor;
                }
            },
            {
                typeof(DateTime), (binding, propertyDefinition, type) => CreateEditor<RadDateTimePicker>(RadDateTimePicker.SelectedValueProperty, binding)
            },
            {
                typeof(DateTime?), (binding, propertyDefinition, type) => CreateEditor<RadDateTimePicker>(RadDateTimePicker.SelectedValueProperty, binding)
            },
            {
                typeof(Color), (binding, propertyDefinition, type) => {
                    // The color editor is nested inside an expander whose header is bound to the
                    // same value, so the current color stays visible while the expander is
                    // collapsed.
                    RadExpander expander = new RadExpander();
                    RadColorEditor colorEditor = CreateEditor<RadColorEditor>(RadColorEditor.SelectedColorProperty, binding);
                    Binding bind = binding as Binding;
                    if (bind != null) {
                        if(bind.Source != null) {
                            // Only the path and an explicit Source are reused for the header;
                            // without a Source the header binding resolves against the expander's
                            // DataContext.
                            expander.SetBinding(HeaderedContentControl.HeaderProperty, new Binding(bind.Path.Path) { Source = bind.Source });
                        } else {
                            expander.SetBinding(HeaderedContentControl.HeaderProperty, new Binding(bind.Path.Path));
                        }
                    }

                    expander.Content = colorEditor;
                    return expander;
                }
            },
            {
                typeof(CollectionProxy), (binding, propertyDefinition, type) => {
                    CollectionEditorPicker collectionEditor = CreateEditor<CollectionEditorPicker>(CollectionEditorPicker.SourceProperty, binding);
                    // The header falls back to the picker's own default when no definition is
                    // passed.
                    if(propertyDefinition != null) {
                        collectionEditor.Header = propertyDefinition.DisplayName;
                    }

                    return collectionEditor;
                }
            },
            {
                typeof(EnumProxy), (binding, propertyDefinition, type) => {
                    // No editor is produced when the property type is unknown.
                    if(type == null) {
                        return null;
                    }

                    Type enumType = type.GetNonNullableType();
                    // Flags are checked on the non-nullable type, so FileAttributes? is treated
                    // like FileAttributes and gets the FlagEnumEditor.
                    if(enumType.GetCustomAttributes(true).FirstOrDefault(at => at is FlagsAttribute) != null) {
                        FlagEnumEditor editor = CreateEditor<FlagEnumEditor>(FlagEnumEditor.ValueProperty, binding);
                        editor.EnumType = enumType;
                        return editor;
                    }

                    // Other enums become a combo box over EnumDataSource items, selecting by their
                    // Value and displaying their DisplayName.
                    RadComboBox comboBox = CreateEditor<RadComboBox>(Selector.SelectedValueProperty, binding);
                    comboBox.SelectedValuePath = "Value";
                    comboBox.DisplayMemberPath = "DisplayName";
                    comboBox.ItemsSource = EnumDataSource.FromType(type);
                    return comboBox;
                }
            }
        };

        /// <summary>
        /// Fallback TextBox editor. For a nullable numeric type, TargetNullValue set to an empty
        /// string makes a null int? display as empty text, and clearing the text writes null back.
        /// The binding object is changed in place before it is attached.
        /// </summary>
        private static readonly Func<BindingBase, Type, FrameworkElement> defaultContext = (binding, type) => {
            if(binding != null && type != null && Nullable.GetUnderlyingType(type) != null && Nullable.GetUnderlyingType(type).IsNumericType()) {
                binding.TargetNullValue = string.Empty;
            }

            TextBox textBoxEditor = CreateEditor<TextBox>(TextBox.TextProperty, binding);
            TextBoxBehavior.SetUpdateTextOnEnter(textBoxEditor, true);
            return textBoxEditor;
        };

        /// <summary>
        /// Combo box over the standard values reported by the type converter. The virtualizing
        /// items panel keeps a long value list from creating a container for every item up front.
        /// </summary>
        private static readonly Func<BindingBase, PropertyDefinition, Type, TypeConverter, FrameworkElement> typeConverterEditor = (binding, propertyDefinition, type, typeConverter) => {
            RadComboBox combobox = CreateEditor<RadComboBox>(Selector.SelectedValueProperty, binding);
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(VirtualizingStackPanel));
            combobox.ItemsPanel = new ItemsPanelTemplate(factory);
            combobox.ItemsSource = typeConverter.GetStandardValues(propertyDefinition);
            return combobox;
        };

        /// <summary>
        /// Binding for the property-set view. With a SourceProperty named "Width", the path becomes
        /// "CurrentPropertySet[Width]" and the mode comes from GetBindingMode. Otherwise the path
        /// and mode of the definition's own binding are reused, so that binding is expected to be a
        /// Binding with a Path. Numeric types also get the numeric converter.
        /// </summary>
        internal static BindingBase CreatePropertySetBinding(PropertyDefinition propertyDefinition, RadPropertyGrid propertyGrid, Type type) {
            string path = string.Empty;
            BindingMode mode = BindingMode.OneWay;

            if(propertyDefinition.SourceProperty != null) {
                path = string.Format("CurrentPropertySet[{0}]", propertyDefinition.SourceProperty.Name);
                mode = GetBindingMode(propertyDefinition, type);
            } else {
                Binding bind = propertyDefinition.Binding as Binding;
                path = bind.Path.Path;
                mode = bind.Mode;
            }

            BindingBase editorBinding = CopyPropertyDefinitionBinding(propertyDefinition, path, mode);
            if(type != null && type.IsNumericType()) {
                AssignConverterForDynamicTypes(editorBinding, type);
            }

            return editorBinding;
        }

        internal static BindingBase CreateItemBinding(PropertyDefinition propertyDefinition, RadPropertyGrid propertyGrid, Type type) {
            // The path is taken as written when the grid does not autogenerate binding paths.
            string path = DetermineBindingPath(propertyDefinition, !propertyGrid.AutoGenerateBindingPaths);
            BindingMode mode = GetBindingMode(propertyDefinition, type);
            BindingBase editorBinding = CopyPropertyDefinitionBinding(propertyDefinition, path, mode);
            return editorBinding;
        }

        internal static string DetermineBindingPath(PropertyDefinition propertyDefinition, bool isUnbound) {
            Binding propertyDefinitionBinding = propertyDefinition.Binding as Binding;
            if(propertyDefinitionBinding == null || propertyDefinitionBinding.Path == null) {
                return string.Empty;
            }

            if(propertyDefinition.IsAutogenerated) {
                return BuildAutoGeneratedBindingPath(propertyDefinition, propertyDefinitionBinding);
            }

            if(isUnbound) {
                return propertyDefinitionBinding.Path.Path;
            } else {
                return BuildManuallyGeneratedBindingPath(propertyDefinition, propertyDefinitionBinding);
            }
        }

        private static string BuildAutoGeneratedBindingPath(PropertyDefinition propertyDefinition, Binding propertyDefinitionBinding) {
            if(propertyDefinition.ParentProperty != null) {
                return BuildNestedAutoGeneratedBindingPath(propertyDefinition, propertyDefinitionBinding);
            }

            return GetModifiedPathSegment(propertyDefinition, propertyDefinitionBinding.Path.Path);
        }

        /// <summary>
        /// Returns true when the descriptor's component type is DataRow or a type DataRow derives
        /// from. Returns false when there is no SourceProperty or its descriptor is not a
        /// PropertyDescriptor.
        /// </summary>
        private static bool IsBoundToDataRow(PropertyDefinition propertyDefinition) {
            PropertyDescriptor descriptor = propertyDefinition.SourceProperty != null ? propertyDefinition.SourceProperty.Descriptor as PropertyDescriptor : null;
            if(descriptor == null) {
                return false;
            }

            return descriptor.ComponentType.IsAssignableFrom(typeof(DataRow));
        }

        /// <summary>
        /// For a DataRow column, "Price" becomes "[Price]", so WPF reads the row through its string
        /// indexer instead of looking for a CLR property of that name.
        /// </summary>
        private static string GetModifiedPathSegment(PropertyDefinition propertyDefinition, string path) {
            if(IsBoundToDataRow(propertyDefinition)) {
                return string.Format("[{0}]", path);
            }

            return path;
        }

        private static string BuildManuallyGeneratedBindingPath(PropertyDefinition propertyDefinition, Binding propertyDefinitionBinding) {
            if(propertyDefinition.ParentProperty != null) {
                Binding parentPropertyBinding = propertyDefinition.ParentProperty.Binding as Binding;
                if(parentPropertyBinding == null || parentPropertyBinding.Path == null) {
                    return propertyDefinitionBinding.Path.Path;
                }

                return propertyDefinition.AutoGeneratedPath;
            }

            return propertyDefinitionBinding.Path.Path;
        }

        /// <summary>
        /// Prepends each ancestor's segment from the leaf upward. For example, City under Address
        /// under Customer gives "Address.City" and then "Customer.Address.City". If any ancestor
        /// lacks a binding path, the result is empty, and CopyPropertyDefinitionBinding then
        /// returns no binding unless the source is a DataRow.
        /// </summary>
        private static string BuildNestedAutoGeneratedBindingPath(PropertyDefinition propertyDefinition, Binding binding) {
            Binding parentPropertyBinding = propertyDefinition.ParentProperty.Binding as Binding;
            if(parentPropertyBinding == null || parentPropertyBinding.Path == null) {
                return binding.Path.Path;
            }

            PropertyDefinition currentDefinition = propertyDefinition;
            string path = null;

            // The leaf segment goes in first and is bracketed if the leaf is bound to a DataRow.
            path = GetModifiedPathSegment(propertyDefinition, binding.Path.Path);

            // The loop runs at least once because the parent was checked above; it stops after the
            // root definition's segment is added.
            do {
                parentPropertyBinding = currentDefinition.ParentProperty.Binding as Binding;
                if(parentPropertyBinding == null || parentPropertyBinding.Path == null) {
                    return string.Empty;
                }

                string prependSegment = GetModifiedPathSegment(currentDefinition.ParentProperty, parentPropertyBinding.Path.Path);
                path = string.Format("{0}.{1}", prependSegment, path);
                currentDefinition = currentDefinition.ParentProperty;
            } while(currentDefinition.ParentProperty != null);
            return path;
        }

        /// <summary>
        /// Clones the definition's binding by reflection into a new instance of the same runtime
        /// type. This lets each editor get its own path and mode without changing the shared
        /// prototype, which WPF forbids once a binding is in use. The binding type needs a public
        /// parameterless constructor.
        /// </summary>
        private static BindingBase CopyPropertyDefinitionBinding(PropertyDefinition propertyDefinition, string bindingPath, BindingMode bindingMode) {
            BindingBase prototypeBinding = propertyDefinition.Binding;
            // With no prototype, or a Binding with an empty path, the prototype itself is returned
            // only when its Source is a DataRow. In every other such case the result is null and
            // the editor is created unbound.
            if(prototypeBinding == null || (string.IsNullOrEmpty(bindingPath) && prototypeBinding is Binding)) {
                return (prototypeBinding is Binding) && ((prototypeBinding as Binding).Source is DataRow) ? prototypeBinding : null;
            }
            BindingBase copy = Activator.CreateInstance(prototypeBinding.GetType()) as BindingBase;
            PropertyInfo[] pis = propertyDefinition.Binding.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

            // Source-identifying properties are kept out of the bulk copy, because a WPF Binding
            // accepts only one of Source, RelativeSource or ElementName, and setting a second
            // throws.
            IEnumerable<PropertyInfo> properties = pis.Where(p => !IsBindingSourceProperty(p) && p.GetSetMethod() != null);

            foreach(PropertyInfo pi in properties) {
                // Path and Mode take the computed values. Everything else, such as Converter or
                // StringFormat, is copied as is.
                if(pi.Name == "Path") {
                    pi.SetValue(copy, new PropertyPath(bindingPath), null);
                } else if(pi.Name == "Mode") {
                    pi.SetValue(copy, bindingMode, null);
                } else {
                    pi.SetValue(copy, pi.GetValue(prototypeBinding, null), null);
                }
            }

            // Then only the first source property that has a non-null value is copied, and the
            // loop stops there.
            IEnumerable<PropertyInfo> sourceProperties = pis.Where(p => IsBindingSourceProperty(p) && p.GetSetMethod() != null);

            foreach(var pi in sourceProperties) {
                if(pi != null && pi.GetValue(prototypeBinding, null) != null) {
                    var valueToReturn = pi.GetValue(prototypeBinding, null);
                    if(valueToReturn == null) {
                        break;
                    }
                    pi.SetValue(copy, valueToReturn, null);
                    break;
                }
            }

            // For bindings that have a Bindings collection, the child bindings are added to the
            // copy's collection. They are the same instances, not copies.
            PropertyInfo bindingsPi = pis.FirstOrDefault(bp => bp.Name == "Bindings");
            if(bindingsPi != null) {
                var bindingsColl = bindingsPi.GetValue(prototypeBinding, null);
                var bindingsCollCopy = bindingsPi.GetValue(copy, null);

                if(bindingsColl is IList && bindingsCollCopy is IList) {
                    foreach(var b in bindingsColl as IList) {
                        (bindingsCollCopy as IList).Add(b);
                    }
                }
            }
            return copy;
        }

        private static bool IsBindingSourceProperty(PropertyInfo pi) {
            return
                pi.Name == "Source" || pi.Name == "InternalSource" || pi.Name == "RelativeSource" ||
                pi.Name == "ElementName";
        }

        /// <summary>
        /// Uses the declared property type unless it is null or object. For a dynamic descriptor it
        /// returns the runtime type of the current value, or null when that value is null.
        /// </summary>
        internal static Type DeterminePropertyType(PropertyDefinition propertyDefinition, object item) {
            if(propertyDefinition.SourceProperty == null) {
                return null;
            }

            if(propertyDefinition.SourceProperty.PropertyType != null && propertyDefinition.SourceProperty.PropertyType != typeof(object)) {
                return propertyDefinition.SourceProperty.PropertyType;
            }

            DynamicPropertyDescriptor dp = propertyDefinition.SourceProperty.Descriptor as DynamicPropertyDescriptor;
            if(dp != null) {
                // The leaf and its ancestors are stacked so that the root is on top. Popping down
                // to the leaf reads each ancestor's value in turn. For Customer, Address and City,
                // item becomes the Customer value, then the Address value, and City is read from
                // that.
                Stack<PropertyDefinition> hierarchy = new Stack<PropertyDefinition>();
                hierarchy.Push(propertyDefinition);

                while(hierarchy.Peek().ParentProperty != null) {
                    hierarchy.Push(hierarchy.Peek().ParentProperty);
                }
                while(hierarchy.Peek() != propertyDefinition) {
                    var property = hierarchy.Pop();
                    if(property.SourceProperty != null) {
                        item = property.SourceProperty.GetValue(item);
                    }
                }

                object value = dp.GetValue(item);
                if(value == null) {
                    return null;
                }

                return value.GetType();
            }

            return propertyDefinition.SourceProperty.PropertyType;
        }

        /// <summary>
        /// Any converter already on the binding is replaced. The target numeric type goes in as the
        /// parameter. Bindings that are not a Binding, such as a MultiBinding, are left unchanged.
        /// </summary>
        private static void AssignConverterForDynamicTypes(BindingBase editorBinding, Type type) {
            Binding bind = editorBinding as Binding;
            if(type != null && bind != null) {
                bind.Converter = new NumericTypeConverter();
                bind.ConverterParameter = type;
            }
        }

        /// <summary>
        /// A writable property with a TypeConverterAttribute binds TwoWay. A MultiBinding keeps its
        /// own mode. An unknown type or missing SourceProperty gives OneWay. Otherwise the binding
        /// is TwoWay only for a writable or indexed property whose type is editable. For example, a
        /// writable int? is TwoWay and a read-only Brush is OneWay.
        /// </summary>
        internal static BindingMode GetBindingMode(PropertyDefinition propertyDefinition, Type type) {
            if(propertyDefinition.SourceProperty != null && propertyDefinition.SourceProperty.GetAttribute<TypeConverterAttribute>() != null && !propertyDefinition.SourceProperty.IsReadOnly) {
                return BindingMode.TwoWay;
            }

            if(propertyDefinition.Binding != null && propertyDefinition.Binding is MultiBinding) {
                return (propertyDefinition.Binding as MultiBinding).Mode;
            }

            if(type == null || propertyDefinition.SourceProperty == null) {
                return BindingMode.OneWay;
            }

            Type itemType = null;

            if((!propertyDefinition.SourceProperty.IsReadOnly ||
                 RadPropertyGrid.TryGetIndexedPropertyType(propertyDefinition.SourceProperty.Descriptor as PropertyInfo, out itemType)) &&
                 TypeIsEditable(type.GetNonNullableType())) {

                return BindingMode.TwoWay;
            }

            return BindingMode.OneWay;
        }

        /// <summary>
        /// A non-null resolvedType marks the property-set view and selects the property-set
        /// binding. Otherwise the type is worked out from the grid's item and an item binding is
        /// built.
        /// </summary>
        internal static FrameworkElement CreateEditor(PropertyDefinition propertyDefinition, RadPropertyGrid propertyGrid, Theme theme, Type resolvedType = null) {
            Type resolvedPropertyType = resolvedType;

            if(resolvedPropertyType == null) {
                resolvedPropertyType = DeterminePropertyType(propertyDefinition, propertyGrid.Item);
            }

            BindingBase editorBinding = null;
            if(resolvedType == null) {
                editorBinding = CreateItemBinding(propertyDefinition, propertyGrid, resolvedPropertyType);
            } else {
                editorBinding = CreatePropertySetBinding(propertyDefinition, propertyGrid, resolvedType);
            }

            // Numeric properties shown while the grid has a property-set view model get the
            // numeric converter on their binding.
            Type dynamicNumericType = propertyGrid != null && propertyGrid.PropertySetViewModel != null && resolvedPropertyType != null && resolvedPropertyType.IsNumericType() ? resolvedPropertyType : null;
            if(dynamicNumericType != null) {
                AssignConverterForDynamicTypes(editorBinding, resolvedPropertyType);
            }

            // Lookup definitions take precedence over converters, EditorAttribute and the type
            // mapping.
            LookupPropertyDefinition lpd = propertyDefinition as LookupPropertyDefinition;
            if(lpd != null) {
                return CreateLookupEditor(lpd, editorBinding, theme);
            }

            // Enums and non-string collections are folded onto proxy keys so that the mapping
            // needs one entry for each kind.
            Type translatedType = TranslateToProxyTypes(resolvedPropertyType);

            FrameworkElement editor = null;

            Binding bind = editorBinding as Binding;
            TypeConverterWrapper tc = bind != null ? bind.Converter as TypeConverterWrapper : null;
            // A TypeConverterWrapper that reports standard values wins over EditorAttribute and
            // the type mapping.
            if(tc != null && tc.GetStandardValuesSupported(propertyDefinition)) {
                editor = typeConverterEditor(editorBinding, propertyDefinition, resolvedPropertyType, tc);
                SetDefaultStyleToEditor(editor, theme);
                return editor;
            }
            editor = SetEditorThroughEditorAttribute(propertyDefinition, theme, translatedType, editorBinding);
            if(editor == null) {
                // The null check matters because a null translated type would make the dictionary
                // lookup throw. For example, int has no entry and gets the TextBox, while
                // DayOfWeek maps through EnumProxy to a combo box.
                if(resolvedPropertyType != null && editorTypeMapping.ContainsKey(translatedType)) {
                    Func<BindingBase, PropertyDefinition, Type, FrameworkElement> func = editorTypeMapping[translatedType];
                    editor = func(editorBinding, propertyDefinition, resolvedPropertyType);
                } else {
                    editor = defaultContext(editorBinding, resolvedPropertyType);
                }
            }

            SetDefaultStyleToEditor(editor, theme);

            return editor;
        }

        /// <summary>
        /// Returns null when there is no EditorAttribute or editor type, so CreateEditor falls
        /// through to the other choices. The editor type needs a public parameterless constructor.
        /// </summary>
        private static FrameworkElement SetEditorThroughEditorAttribute(PropertyDefinition propertyDefinition, Theme theme, Type type, BindingBase editorBinding) {
            EditorAttribute editorAttribute = propertyDefinition.EditorAttribute;
            Binding editorPropertyBinding = null;
            TypeConverterWrapper editorTypeConverter = null;

            if(editorAttribute != null && editorAttribute.EditorType != null) {
                FrameworkElement editor = Activator.CreateInstance(editorAttribute.EditorType) as FrameworkElement;
                if(editor != null) {
                    if(editorAttribute.TargetProperty != null) {
                        // The named dependency property is looked up on the editor type and bound
                        // through the editor binding built for the definition. When it is not found,
                        // or there is no editor binding, the editor is left unbound.
                        var dependencyProperty = DependencyPropertyDescriptor.FromName(editorAttribute.TargetProperty, editorAttribute.EditorType, editorAttribute.EditorType);
                        if(dependencyProperty != null && editorBinding != null) {
                            // The container's source binding is recorded only when the editor
                            // binding is a Binding; a MultiBinding leaves it null.
                            editorPropertyBinding = editorBinding as Binding;
                            editor.SetBinding(dependencyProperty.DependencyProperty, editorBinding);
                        }
                    } else {
                        // Without a target property, only the converter of the definition's own
                        // binding is kept. BindCustomEditorSourceProperty uses it for the
                        // container's DataContext binding.
                        var b = propertyDefinition.Binding as Binding;
                        editorTypeConverter = b != null ? b.Converter as TypeConverterWrapper : null;
                    }
                    SetDefaultStyleToEditor(editor, theme);
                }

                // Editor styles other than None are passed on for wrapping in a container.
                if(editorAttribute.EditorStyle != EditorStyle.None) {
                    return SetContainerStyle(editorAttribute, editor, editorPropertyBinding, editorTypeConverter);
                } else {
                    return editor;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a fresh Binding carrying only the path and source of the definition's binding.
        /// The mode is set only when the type is known. Returns null when the definition's binding
        /// is not a Binding.
        /// </summary>
        private static Binding InitializeBindingForCustomProperty(PropertyDefinition propertyDefinition, Type type) {
            Binding propertyDefinitionBinding = propertyDefinition.Binding as Binding;
            if(propertyDefinitionBinding != null) {
                Binding copyBinding = new Binding();
                copyBinding.Path = propertyDefinitionBinding.Path;
                copyBinding.Source = propertyDefinitionBinding.Source;

                if(type != null) {
                    BindingMode mode = GetBindingMode(propertyDefinition, type);
                    copyBinding.Mode = mode;
                }
                return copyBinding;
            }

            return null;
        }

        /// <summary>
        /// DropDown and Modal wrap the editor in a container and bind the container's source; any
        /// other style returns the editor unwrapped.
        /// </summary>
        private static FrameworkElement SetContainerStyle(EditorAttribute editorAttribute, FrameworkElement editor, Binding editorPropertyBinding, TypeConverterWrapper editorTypeConverter) {
            EditorStyle editorStyle = editorAttribute.EditorStyle;
            switch(editorStyle) {
                case EditorStyle.DropDown:
                    DropDownEditor dropDownEditor = new DropDownEditor() { Editor = editor };
                    BindCustomEditorSourceProperty(dropDownEditor, editorPropertyBinding, editorAttribute, editorTypeConverter);
                    return dropDownEditor;
                case EditorStyle.Modal:
                    ModalEditor modalEditor = new ModalEditor() { Editor = editor };
                    BindCustomEditorSourceProperty(modalEditor, editorPropertyBinding, editorAttribute, editorTypeConverter);
                    return modalEditor;
                default: return editor;
            }
        }

        /// <summary>
        /// Without a target property, the container's source is bound to its own DataContext
        /// through the definition's converter. With one, it shares the inner editor's binding, and
        /// a null binding leaves the container unbound.
        /// </summary>
        private static void BindCustomEditorSourceProperty(CustomEditorBase customEditor, Binding editorPropertyBinding, EditorAttribute editorAttribute, TypeConverterWrapper editorTypeConverter) {
            if(editorAttribute.TargetProperty == null) {
                editorPropertyBinding = new Binding("DataContext") { Source = customEditor, Converter = editorTypeConverter };
            }

            if(editorPropertyBinding != null) {
                customEditor.SetBinding(CustomEditorBase.SourcePropertyProperty, editorPropertyBinding);
            }
        }

        /// <summary>
        /// Records the editor's value property only for definitions for which HasDynamicAncestor
        /// returns true.
        /// </summary>
        private static void AssignEditorValueProperty(PropertyDefinition propertyDefinition, PropertyGridField field, DependencyProperty editorProperty) {
            if(PropertyGridField.HasDynamicAncestor(propertyDefinition)) {
                field.EditorValueProperty = editorProperty;
            }
        }

        /// <summary>
        /// With an editor binding, ItemsSource, SelectedValuePath and DisplayMemberPath are bound
        /// to the definition so later changes reach the combo box. Without one, only the current
        /// ItemsSource is copied and no value is selected.
        /// </summary>
        private static RadComboBox CreateLookupEditor(LookupPropertyDefinition lookupPropertyDefinition, BindingBase editorBinding, Theme theme) {
            RadComboBox comboBox = new RadComboBox();

            if(editorBinding != null) {
                comboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { Source = lookupPropertyDefinition });
                comboBox.SetBinding(Selector.SelectedValuePathProperty, new Binding("SelectedValuePath") { Source = lookupPropertyDefinition });
                comboBox.SetBinding(ItemsControl.DisplayMemberPathProperty, new Binding("DisplayMemberPath") { Source = lookupPropertyDefinition });
                comboBox.SetBinding(Selector.SelectedValueProperty, editorBinding);
            } else if(lookupPropertyDefinition.ItemsSource != null) {
                comboBox.ItemsSource = lookupPropertyDefinition.ItemsSource;
            }

            SetDefaultStyleToEditor(comboBox, theme);
            return comboBox;
        }

        internal static bool TypeIsEditable(Type type) {
            // Covers primitives such as int, double, bool and char, any enum, and the listed
            // types. Callers pass the non-nullable type, so int? is checked as int.
            return type.IsPrimitive || type.IsEnum || editableTypes.FirstOrDefault(e => e.Equals(type)) != null;
        }

        /// <summary>
        /// Looks the editor up by its runtime type name. Editors that are not listed leave the
        /// field unchanged.
        /// </summary>
        internal static void DetermineEditorPropertyForDynamicProperties(PropertyDefinition propertyDefinition, PropertyGridField field, FrameworkElement editor) {
            string editorType = editor.GetType().Name;
            if(expressivePropertiesMapping.ContainsKey(editorType)) {
                DependencyProperty dp = expressivePropertiesMapping[editorType];
                AssignEditorValueProperty(propertyDefinition, field, dp);
            }
        }

        /// <summary>
        /// Every editor this factory returns has the grid's theme applied through StyleManager.
        /// </summary>
        private static void SetDefaultStyleToEditor(FrameworkElement control, Theme theme) {
            StyleManager.SetTheme(control, theme);
        }

        /// <summary>
        /// An enum or its nullable form maps to EnumProxy, so DayOfWeek? becomes EnumProxy. A type
        /// compatible with IEnumerable maps to CollectionProxy, except string, which implements
        /// IEnumerable; when both apply, the later check wins. Other types pass through unchanged.
        /// </summary>
        private static Type TranslateToProxyTypes(Type type) {
            if(type == null) {
                return null;
            }

            Type resultType = type;
            if(type.GetNonNullableType().IsEnum) {
                resultType = typeof(EnumProxy);
            }

            if(type.IsCompatibleWith(typeof(IEnumerable)) && type != typeof(string)) {
                resultType = typeof(CollectionProxy);
            }

            return resultType;
        }

        /// <summary>
        /// T needs a public parameterless constructor. A null binding yields an unbound editor
        /// instead of an error.
        /// </summary>
        private static T CreateEditor<T>(DependencyProperty dp, BindingBase binding) where T : FrameworkElement {
            T editor = Activator.CreateInstance<T>();
            if(binding != null) {
                editor.SetBinding(dp, binding);
            }

            return editor;
        }

        /// <summary>
        /// Serves only as a key into editorTypeMapping; no instance is created in this class.
        /// </summary>
        private class EnumProxy {
            public Type EnumType {
                get;
                set;
            }
        }

        /// <summary>
        /// Serves only as the mapping key for collection-typed properties.
        /// </summary>
        private class CollectionProxy {
        }
    }

}
