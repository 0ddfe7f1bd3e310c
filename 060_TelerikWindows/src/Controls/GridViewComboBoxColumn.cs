/*
 * Shows each cell as a lookup: the row's bound value is a key, and the cell displays the
 * ItemsSource item whose SelectedValueMemberPath value equals that key, through DisplayMemberPath
 * or ItemTemplate. Items come from ItemsSourceBinding, evaluated against the row item, when it is
 * set, and from ItemsSource otherwise. CreateCellElement picks the display path in a fixed order:
 * a cell template first, then the lightweight template path, then a reused LookupElement. Editing
 * uses a RadComboBox whose SelectedValue is bound to the member. Export, grouping, pasting and
 * distinct-value sorting all go through LookupValueConverter to map between keys and display
 * values.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Controls.Primitives;
    using Telerik.Windows.Data;

    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        /// <summary>
        /// Identifies the <see cref="GridViewComboBoxColumn.IsComboBoxEditableProperty" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsComboBoxEditableProperty =
            DependencyProperty.Register(nameof(GridViewComboBoxColumn.IsComboBoxEditable), typeof(bool), typeof(GridViewComboBoxColumn), null);

        /// <summary>
        /// Identifies the <see cref="GridViewComboBoxColumn.SelectedValueMemberPath" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedValueMemberPathProperty =
            DependencyProperty.Register(nameof(SelectedValueMemberPath), typeof(string), typeof(GridViewComboBoxColumn), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="GridViewComboBoxColumn.ItemsSource" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewComboBoxColumn), null);

        /// <summary>
        /// Identifies the <see cref="GridViewComboBoxColumn.DisplayMemberPath" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register(nameof(DisplayMemberPath), typeof(string), typeof(GridViewComboBoxColumn), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="GridViewComboBoxColumn.IsLightweightModeEnabled" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLightweightModeEnabledProperty =
            DependencyProperty.Register(nameof(IsLightweightModeEnabled), typeof(bool), typeof(GridViewComboBoxColumn), new PropertyMetadata(false));
        
        /// <summary>
        /// With no default and no change callback, a new ItemTemplate only affects cell and edit
        /// elements created after the change.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = 
            DependencyProperty.Register(nameof(ItemTemplate), typeof(DataTemplate), typeof(GridViewComboBoxColumn), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Getter caches built on the first lightweight cell, from the type of the first source
        /// item and the type of that row's item; later rows reuse them, so they assume the same
        /// types in every row.
        /// </summary>
        private Func<object, object> selectedValueMemberPathFunc;
        private Func<object, object> dataMemberBindingValueFunc;
        private Binding itemsSourceBinding;
        private IValueConverter lookupValueConverter;

        /// <summary>
        /// Builds the cell from ItemTemplate and sets its DataContext to the matching lookup item.
        /// It returns null when the items source is missing or empty, or when the row item is null.
        /// Without an ItemTemplate it calls the base cell factory, not this class's override, so no
        /// recursion happens.
        /// </summary>
        private FrameworkElement CreateLightweightElement(GridViewCell cell, object dataItem)
        {
            if (this.ItemTemplate != null)
            {
                FrameworkElement cellElement;
                this.GenerateElementFromCellTemplate(cell, this.ItemTemplate, out cellElement);

                IEnumerable source = null;
                object dataSourceItem = null;

                source = this.GetItemsSourceValue(dataItem);
                dataSourceItem = source != null ? source.OfType<object>().FirstOrDefault() : null;
                if (dataSourceItem == null || dataItem == null)
                {
                    return null;
                }

                if (this.selectedValueMemberPathFunc == null)
                {
                    this.selectedValueMemberPathFunc = BindingExpressionHelper.CreateGetValueFunc(dataSourceItem.GetType(), this.SelectedValueMemberPath);
                }

                if (this.dataMemberBindingValueFunc == null)
                {
                    // The row value is passed through the binding's converter and StringFormat
                    // before comparison. For a key stored as 3 with StringFormat "{0}", the
                    // comparison value becomes the string "3", which matches only a source item
                    // whose selected value is also "3".
                    this.dataMemberBindingValueFunc = BindingExpressionHelper.CreateGetValueFunc(dataItem.GetType(), this.DataMemberBinding.Path.Path);
                    this.dataMemberBindingValueFunc = Telerik.Windows.Data.BindingToExpressionHelper.ApplyBindingConverterAndStringFormat(this.DataMemberBinding, this.dataMemberBindingValueFunc);
                }

                this.SetCellElementDataConext(source, dataItem, cellElement);

                return cellElement.RemoveErrorTemplate();
            }

            return base.CreateCellElement(cell, dataItem);
        }

        /// <summary>
        /// Scans the items in order and the first match wins. A null on either side never matches.
        /// If nothing matches, the element's DataContext is left untouched.
        /// </summary>
        private void SetCellElementDataConext(IEnumerable source, object dataItem, FrameworkElement element)
        {
            object selectedValue;
            object dataMemberBindingValue;
            foreach (var item in source)
            {
                selectedValue = this.selectedValueMemberPathFunc.Invoke(item);
                dataMemberBindingValue = this.dataMemberBindingValueFunc.Invoke(dataItem);

                if (selectedValue != null && dataMemberBindingValue != null && selectedValue.Equals(dataMemberBindingValue))
                {
                    element.DataContext = item;
                    break;
                }
            }
        }

        internal IEnumerable GetItemsSourceValue(object parameter)
        {
            var value = default(object);
            if (this.ItemsSourceBinding != null)
            {
                // The binding is resolved against the row item, so each row can have a different
                // list; a result that is not IEnumerable becomes null.
                value = ObjectDataBinder.GetValue(parameter, this.ItemsSourceBinding) as IEnumerable;
            }
            else
            {
                if (this.ItemsSource != null)
                {
                    value = this.ItemsSource;
                }
            }

            return value as IEnumerable;
        }

        public override void CopyPropertiesFrom(GridViewColumn source)
        {
            base.CopyPropertiesFrom(source);

            // Only lookup-specific settings are copied, and only when the source is also a combo
            // box column; the base call covers the rest.
            var comboBoxColumn = source as GridViewComboBoxColumn;
            if (comboBoxColumn != null)
            {
                this.SelectedValueMemberPath = comboBoxColumn.SelectedValueMemberPath;
                this.ItemsSource = comboBoxColumn.ItemsSource;
                this.ItemsSourceBinding = comboBoxColumn.ItemsSourceBinding;
                this.DisplayMemberPath = comboBoxColumn.DisplayMemberPath;
                this.LookupValueConverter = comboBoxColumn.LookupValueConverter;
                this.IsComboBoxEditable = comboBoxColumn.IsComboBoxEditable;
                this.ItemTemplate = comboBoxColumn.ItemTemplate;
            }
        }

        /// <summary>
        /// Gets or sets the binding for the ItemsSource property to use to retrieve the ItemsSource.
        /// </summary>        
        public Binding ItemsSourceBinding
        {
            get
            {
                return this.itemsSourceBinding;
            }
            set
            {
                if (this.itemsSourceBinding != value)
                {
                    this.itemsSourceBinding = value;
                }
            }
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            DataTemplate dataTemplate = this.GetTemplate(dataItem, cell);
            FrameworkElement cellElement;
            if (dataTemplate != null)
            {
                this.GenerateElementFromCellTemplate(cell, dataTemplate, out cellElement);
                return cellElement.RemoveErrorTemplate();
            }

            // ShouldUseBinding overrides the lightweight flag, so the lightweight path is taken
            // only when both allow it.
            if (this.IsLightweightModeEnabled && !this.ShouldUseBinding)
            {
                return this.CreateLightweightElement(cell, dataItem);
            }
            else
            {
                // The LookupElement already in the cell is reused when present, and it is
                // re-prepared each time so it carries no state from the previous row.
                LookupElement lookupElement = GetExistingOrCreateNewLookupElement(cell);
                this.PrepareLookupElement(lookupElement, cell);

                return lookupElement.RemoveErrorTemplate();
            }
        }

        /// <summary>
        /// Gets or sets whether to use the lightweight mode. When Lightweight mode is not
        /// enabled the control chooses the best available strategy for populating the cell.
        /// This strategy might not be the most performant for a given GridViewDataControl.
        /// </summary>
        public bool IsLightweightModeEnabled
        {
            get
            {
                return (bool)this.GetValue(IsLightweightModeEnabledProperty);
            }
            set
            {
                this.SetValue(IsLightweightModeEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets where the combobox will be edtitable
        /// </summary>
        public bool IsComboBoxEditable
        {
            get
            {
                return (bool)this.GetValue(IsComboBoxEditableProperty);
            }
            set
            {
                this.SetValue(IsComboBoxEditableProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a path to the property on the item contained in the ItemsSource property that provides the lookup value for the Value of the cells in the column.
        /// </summary>		
        public string SelectedValueMemberPath
        {
            get
            {
                return (string)this.GetValue(SelectedValueMemberPathProperty);
            }
            set
            {
                this.SetValue(SelectedValueMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the cell item template. The item template uses the matching item from the ItemsSource as its data context.
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ItemTemplateProperty);
            }
            set
            {
                this.SetValue(ItemTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an Enumerable object list containing items to be used to populate the column. If specified, do not use this property along with the <see cref="GridViewComboBoxColumn.ItemsSourceBinding" /> property.
        /// </summary>		
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a path to a value on the source object to serve as the visual representation of the object.
        /// </summary>		
        public string DisplayMemberPath
        {
            get
            {
                return (string)this.GetValue(DisplayMemberPathProperty);
            }
            set
            {
                this.SetValue(DisplayMemberPathProperty, value);
            }
        }

        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            // Whatever the base editor factory returns wins, and the combo box below is built only
            // when it returns null and a bound path exists.
            var cellEditElement = base.CreateCellEditElement(cell, dataItem);

            if (cellEditElement == null)
            {
                // if binding specified
                if (this.DataMemberBinding != null && this.DataMemberBinding.Path != null)
                {
                    // The edit binding is cloned with the column's validation mode; a column not
                    // yet attached to a grid validates with GridViewValidationType.All.
                    Binding rawBinding = DataMemberBinding.CloneBindingForEdit(this.GetEffectiveValidationMode(), this.DataControl != null ? this.DataControl.ValidationType : GridViewValidationType.All);

                    var editor = new RadComboBox();
                    // The virtualizing panel is set before the style is applied so that
                    // SetEditorStyle can clear it when the style brings its own ItemsPanel, since
                    // a local value would otherwise hide the style's setter.
                    editor.ItemsPanel = CreateVirtualizingItemsPanelTemplate();
                    this.SetEditorStyle(cell, editor);

                    if (this.ItemsSourceBinding == null)
                    {
                        editor.ItemsSource = this.ItemsSource;
                    }
                    else
                    {
                        editor.SetBinding(ItemsControl.ItemsSourceProperty, this.ItemsSourceBinding);
                    }

                    // no single item template specified
                    if (editor.ItemTemplate == null)
                    {
                        editor.DisplayMemberPath = this.DisplayMemberPath;
                    }

                    editor.SelectedValuePath = this.SelectedValueMemberPath;
                    editor.IsEditable = this.IsComboBoxEditable;
                    editor.SelectAllTextEvent = SelectAllTextEvents.GotFocus | SelectAllTextEvents.GotMouseCapture | SelectAllTextEvents.PreviewMouseLeftButtonUp;
                    // Set to false so that the editor does not follow or move the current item of
                    // a collection view that may be shared across rows.
                    editor.IsSynchronizedWithCurrentItem = false;

                    // The column reads and writes the edited value through SelectedValue, so the
                    // key, not the item, flows back to the row.
                    this.BindingTarget = Selector.SelectedValueProperty;
                    editor.SetBinding(this.BindingTarget, rawBinding);

                    // The column's ItemTemplate overrides any style template; DisplayMemberPath is
                    // cleared first, and text search gets a path so typing can still match items.
                    if (this.ItemTemplate != null)
                    {
                        editor.DisplayMemberPath = null;
                        editor.ItemTemplate = this.ItemTemplate;
                        this.UpdateTextSearchProperties(editor);
                    }
                    cellEditElement = editor;
                }
            }

            return cellEditElement;
        }

        private void UpdateTextSearchProperties(RadComboBox comboBox)
        {
            // The text path is chosen in order: the path attached to the column, then the one
            // already on the combo box, then DisplayMemberPath.
            string textPath = TextSearch.GetTextPath(this);
            string value = !string.IsNullOrEmpty(textPath) ? textPath : TextSearch.GetTextPath(comboBox);

            if (string.IsNullOrEmpty(value))
            {
                value = this.DisplayMemberPath;
            }

            TextSearch.SetTextPath(comboBox, value);
        }

        private void SetEditorStyle(GridViewCell cell, RadComboBox comboBox)
        {
            if (this.EditorStyle != null)
            {
                // Clears the default virtualizing panel only when the style sets ItemsPanel, so
                // the style's panel can take effect.
                if (this.EditorStyle.Setters.OfType<Setter>().Where(s => s.Property == ItemsControl.ItemsPanelProperty).Count() > 0)
                {
                    comboBox.ClearValue(ItemsControl.ItemsPanelProperty);
                }

                comboBox.Style = this.EditorStyle;
            }
            else
            {
                // With no EditorStyle, the editor takes its theme from the grid.
                StyleManager.SetThemeFromParent(comboBox, cell.ParentDataControl);
            }
        }

        /// <summary>
        /// Builds the template by parsing a XAML string whose panel is a VirtualizingStackPanel, so
        /// long item lists realize only the visible containers.
        /// </summary>
        private static ItemsPanelTemplate CreateVirtualizingItemsPanelTemplate()
        {
            var sb = new StringBuilder();
            sb.Append("<ItemsPanelTemplate ");
            sb.Append("xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' ");
            sb.Append("xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'> ");
            sb.Append("<VirtualizingStackPanel /> ");
            sb.Append("</ItemsPanelTemplate>");

            return (ItemsPanelTemplate)XamlReader.Parse(sb.ToString());
        }

        public IValueConverter LookupValueConverter
        {
            get
            {
                // A default converter tied to this column is created on first use; assigning null
                // makes the next read create a fresh default.
                if (this.lookupValueConverter == null)
                {
                    this.lookupValueConverter = new LookupValueConverter(this);
                }

                return this.lookupValueConverter;
            }
            set
            {
                this.lookupValueConverter = value;
            }
        }

        protected internal override object GetCellContent(object item)
        {
            // For an exported header cell, the column's Header is returned instead of a row value.
            if (item is ExportElement && (ExportElement)item == ExportElement.HeaderCell)
            {
                return this.Header;
            }

            object value = this.GetConvertedValue(item);

            // The display binding's format is applied after the lookup, so with StringFormat
            // "Name: {0}" a key that looks up "Red" exports as "Name: Red".
            if (this.DisplayBinding != null && this.DisplayBinding.StringFormat != null)
            {
                return string.Format(this.DisplayBinding.StringFormat, value);
            }

            return value;
        }

        internal object GetConvertedValue(object item)
        {
            object dataValue = null;

            // The direct member getter is used only in lightweight mode with a display
            // StringFormat and an available getter; every other case reads through the base cell
            // content.
            if (this.IsLightweightModeEnabled && !this.ShouldUseBinding && this.DataMemberBinding != null && this.DisplayBinding != null &&
                this.DisplayBinding.StringFormat != null && this.MemberAccessFunc != null)
            {
                dataValue = this.MemberAccessFunc(item);
            }
            else
            {
                dataValue = base.GetCellContent(item);
            }

            // The row item goes in as the converter parameter, so that a per-row items source can
            // be resolved during the lookup.
            return this.LookupValueConverter.Convert(dataValue, typeof(object), item, null);
        }

        internal override object PrepareValue(object value)
        {
            if (this.ItemsSourceBinding != null)
            {
                //We should not convert without the context.
                return value;
            }

            return this.LookupValueConverter.Convert(value, typeof(object), null, null);
        }

        internal override object GetGroupHeader(IGroup group)
        {
            // Requires a group with at least one leaf; the group header shows the lookup display
            // of the first leaf, which is the same for all leaves grouped by this key.
            return this.GetCellContent(group.Leaves().ElementAt(0));
        }

        public override void OnPastingCellClipboardContent(object item, object value)
        {
            // Pasted content is treated as a display value and converted back to a key for this
            // row before it is stored.
            object convertedValue = this.LookupValueConverter.ConvertBack(value, typeof(object), item, null);
            this.SetPropertyValue(item, convertedValue);
        }

        private static void CleanUpLookElement(LookupElement cellElement)
        {
            cellElement.ClearValue(LookupElement.SelectedValueProperty);
        }

        private static LookupElement GetExistingOrCreateNewLookupElement(GridViewCell cell)
        {
            LookupElement lookupElement = cell.Content as LookupElement;
            if (lookupElement == null)
            {
                lookupElement = new LookupElement();
            }
            return lookupElement;
        }

        private DataTemplate GetTemplate(object dataItem, GridViewCell cell)
        {
            DataTemplate dataTemplate = this.CellTemplate;

            if (dataTemplate == null && this.CellTemplateSelector != null)
            {
                dataTemplate = this.CellTemplateSelector.SelectTemplate(dataItem, cell);
            }

            return dataTemplate;
        }

        protected internal override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            var textEventArgs = editingEventArgs as TextCompositionEventArgs;
            if (textEventArgs != null)
            {
                var editor = editingElement as RadComboBox;
                if (editor != null)
                {
                    // Typing that starts an edit arrives with all three select-all flags set by
                    // CreateCellEditElement; the XOR clears GotFocus and GotMouseCapture and
                    // leaves PreviewMouseLeftButtonUp, so focusing the editor does not select and
                    // overwrite the typed character.
                    editor.SelectAllTextEvent ^= SelectAllTextEvents.GotFocus | SelectAllTextEvents.GotMouseCapture;
                    // Passes on the first character of the keystroke that opened the editor, so it
                    // is not lost.
                    editor.AddTextInputString(textEventArgs.Text.FirstOrDefault());
                }
            }

            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }

        private void PrepareLookupElement(LookupElement cellElement, GridViewCell cell)
        {
            // The old selected value is cleared before anything is rebound, so a reused element
            // does not briefly show the previous row's value.
            CleanUpLookElement(cellElement);
            StyleManager.SetThemeFromParent(cellElement, cell.ParentDataControl);
            cellElement.SelectedValuePath = null;

            if (this.ItemsSourceBinding == null)
            {
                var binding = new Binding("ItemsSource");
                // Binding to the column itself, rather than copying the list, lets later changes
                // to the column's ItemsSource reach cells that already exist.
                binding.Source = this;
                cellElement.SetBinding(LookupElement.ItemsSourceProperty, binding);
            }
            else
            {
                cellElement.SetBinding(LookupElement.ItemsSourceProperty, this.ItemsSourceBinding);
            }

            cellElement.DisplayMemberPath = this.DisplayMemberPath;
            cellElement.SelectedValuePath = this.SelectedValueMemberPath;

            if (this.DataMemberBinding != null)
            {
                cellElement.SetBinding(LookupElement.SelectedValueProperty, this.DataMemberBinding.CloneBinding(this.GetEffectiveValidationMode()));
            }

            cellElement.ItemTemplate = this.ItemTemplate;
            // Display cells are not tab stops, so keyboard focus moves by cell and not into the
            // lookup element.
            cellElement.IsTabStop = false;
        }

        protected override IQueryable SortDistinctValues(IQueryable source)
        {
            // Sorting by display text is used only for in-memory queries with one shared items
            // source; with a per-row binding there is no single lookup to sort by, so the base
            // sort is used.
            if (source.Provider.IsLinqToObjectsProvider() && this.ItemsSourceBinding == null)
            {
                return this.SortDistinctValuesByFilteringDisplay(source);
            }
            else
            {
                return base.SortDistinctValues(source);
            }
        }
    }
}
