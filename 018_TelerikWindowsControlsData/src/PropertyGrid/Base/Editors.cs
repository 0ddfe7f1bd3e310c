namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Telerik.Windows.Data;

    /// <summary>
    /// How a custom editor is shown: in place, in a drop-down, or in a window.
    /// </summary>
    public enum EditorStyle
    {
        None,
        DropDown,
        Modal
    }

    /// <summary>
    /// Names the editor of a property: its type, the editor property bound to the value (none:
    /// the editor gets the value as its data context), and how it is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class EditorAttribute : Attribute
    {
        public EditorAttribute(Type editorType)
            : this(editorType, null, EditorStyle.None)
        {
        }

        public EditorAttribute(Type editorType, string targetProperty)
            : this(editorType, targetProperty, EditorStyle.None)
        {
        }

        public EditorAttribute(Type editorType, EditorStyle editorStyle)
            : this(editorType, null, editorStyle)
        {
        }

        public EditorAttribute(Type editorType, string targetProperty, EditorStyle editorStyle)
        {
            this.EditorType = editorType;
            this.TargetProperty = targetProperty;
            this.EditorStyle = editorStyle;
        }

        public Type EditorType { get; private set; }

        public string TargetProperty { get; private set; }

        public EditorStyle EditorStyle { get; private set; }
    }

    /// <summary>
    /// Shows a custom editor (<see cref="Editor"/>) for the value bound to <see cref="SourceProperty"/>.
    /// </summary>
    public abstract class CustomEditorBase : ContentControl
    {
        public static readonly DependencyProperty SourcePropertyProperty =
            DependencyProperty.Register("SourceProperty", typeof(object), typeof(CustomEditorBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object SourceProperty
        {
            get { return this.GetValue(SourcePropertyProperty); }
            set { this.SetValue(SourcePropertyProperty, value); }
        }

        public FrameworkElement Editor { get; set; }
    }

    /// <summary>
    /// Shows the value, and the editor in a drop-down under it.
    /// </summary>
    public class DropDownEditor : CustomEditorBase
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            RadDropDownButton button = new RadDropDownButton { DropDownContent = this.Editor };
            button.SetBinding(ContentControl.ContentProperty, new Binding("SourceProperty") { Source = this });
            this.Content = button;
        }
    }

    /// <summary>
    /// Shows the value and a button that opens the editor in a window.
    /// </summary>
    public class ModalEditor : CustomEditorBase
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Button button = new Button { Content = "..." };
            button.Click += (s, args) =>
            {
                Window window = new Window { Content = this.Editor, Owner = Window.GetWindow(this), SizeToContent = SizeToContent.WidthAndHeight, DataContext = this.SourceProperty };
                window.ShowDialog();
                window.Content = null;
            };
            this.Content = button;
        }
    }

    /// <summary>
    /// Shows the items of a collection property in a drop-down under its <see cref="Header"/>.
    /// </summary>
    public class CollectionEditorPicker : ContentControl
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(IEnumerable), typeof(CollectionEditorPicker), new PropertyMetadata(null));

        public CollectionEditorPicker()
        {
            ListBox items = new ListBox();
            items.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Source") { Source = this });
            RadDropDownButton button = new RadDropDownButton { DropDownContent = items };
            button.SetBinding(ContentControl.ContentProperty, new Binding("Header") { Source = this });
            this.Content = button;
        }

        public IEnumerable Source
        {
            get { return (IEnumerable)this.GetValue(SourceProperty); }
            set { this.SetValue(SourceProperty, value); }
        }

        public string Header { get; set; }
    }

    /// <summary>
    /// Edits a flags enumeration value with a check box for each flag.
    /// </summary>
    public class FlagEnumEditor : ContentControl
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(FlagEnumEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        private readonly StackPanel panel = new StackPanel();
        private Type enumType;
        private bool isUpdating;

        public FlagEnumEditor()
        {
            this.Content = this.panel;
        }

        public object Value
        {
            get { return this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public Type EnumType
        {
            get
            {
                return this.enumType;
            }
            set
            {
                this.enumType = value;
                this.panel.Children.Clear();
                foreach (EnumMemberViewModel member in EnumDataSource.FromType(value).Where(m => Convert.ToInt64(m.Value, CultureInfo.InvariantCulture) != 0))
                {
                    CheckBox box = new CheckBox { Content = member.DisplayName, Tag = member.Value };
                    box.Checked += this.OnFlagToggled;
                    box.Unchecked += this.OnFlagToggled;
                    this.panel.Children.Add(box);
                }
                this.UpdateChecks();
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FlagEnumEditor)d).UpdateChecks();
        }

        private void UpdateChecks()
        {
            if (this.enumType == null || this.Value == null)
            {
                return;
            }

            this.isUpdating = true;
            long value = Convert.ToInt64(this.Value, CultureInfo.InvariantCulture);
            foreach (CheckBox box in this.panel.Children.OfType<CheckBox>())
            {
                long flag = Convert.ToInt64(box.Tag, CultureInfo.InvariantCulture);
                box.IsChecked = (value & flag) == flag;
            }
            this.isUpdating = false;
        }

        private void OnFlagToggled(object sender, RoutedEventArgs e)
        {
            if (this.isUpdating || this.enumType == null)
            {
                return;
            }

            long value = this.panel.Children.OfType<CheckBox>().Where(b => b.IsChecked == true).Aggregate(0L, (all, b) => all | Convert.ToInt64(b.Tag, CultureInfo.InvariantCulture));
            this.Value = Enum.ToObject(this.enumType, value);
        }
    }

    /// <summary>
    /// One row of the property grid: shows the editor of its property definition (its data
    /// context), made by the editor factory.
    /// </summary>
    public class PropertyGridField : ContentControl
    {
        public PropertyGridField()
        {
            this.DataContextChanged += (s, e) => this.CreateEditor();
        }

        /// <summary>
        /// The editor property that holds the value, for properties of dynamic objects.
        /// </summary>
        public DependencyProperty EditorValueProperty { get; set; }

        /// <summary>
        /// The property grid that shows this field: the grid of the property definition the field stands for, as
        /// CreateEditor takes it (the step property editor's template selector reads the grid's item from it).
        /// </summary>
        public RadPropertyGrid ParentPropertyGrid
        {
            get
            {
                PropertyDefinition definition = this.DataContext as PropertyDefinition;
                return definition != null ? definition.ParentPropertyGrid : null;
            }
        }

        /// <summary>
        /// Whether the property, or one it is nested in, is a property of a dynamic object.
        /// </summary>
        internal static bool HasDynamicAncestor(PropertyDefinition propertyDefinition)
        {
            for (PropertyDefinition current = propertyDefinition; current != null; current = current.ParentProperty)
            {
                if (current.SourceProperty != null && current.SourceProperty.Descriptor is DynamicPropertyDescriptor)
                {
                    return true;
                }
            }
            return false;
        }

        private void CreateEditor()
        {
            PropertyDefinition definition = this.DataContext as PropertyDefinition;
            RadPropertyGrid propertyGrid = definition != null ? definition.ParentPropertyGrid : null;
            if (propertyGrid == null)
            {
                this.Content = null;
                return;
            }

            FrameworkElement editor = PropertyGridEditorFactory.CreateEditor(definition, propertyGrid, StyleManager.GetTheme(propertyGrid));
            if (editor != null)
            {
                editor.DataContext = propertyGrid.Item;
                editor.IsEnabled = !definition.IsReadOnly;
                PropertyGridEditorFactory.DetermineEditorPropertyForDynamicProperties(definition, this, editor);
            }
            this.Content = editor;
        }
    }
}

namespace Telerik.Windows.Controls.Data.PropertyGrid.Converters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// A property's type converter used as the binding converter of its editor: values show as the
    /// converter's text and typed text is read back by it; the standard values fill a combo box.
    /// </summary>
    public class TypeConverterWrapper : TypeConverter, IValueConverter
    {
        private readonly TypeConverter converter;

        public TypeConverterWrapper(TypeConverter converter)
        {
            this.converter = converter;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return this.converter.GetStandardValuesSupported(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return this.converter.GetStandardValues(context);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && targetType == typeof(string) && this.converter.CanConvertTo(typeof(string)))
            {
                return this.converter.ConvertTo(null, culture, value, typeof(string));
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string && this.converter.CanConvertFrom(typeof(string)))
            {
                return this.converter.ConvertFrom(null, culture, value);
            }
            return value;
        }
    }

    /// <summary>
    /// Reads edited text back as the numeric type given as the converter parameter.
    /// </summary>
    public class NumericTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type type = parameter as Type;
            if (type == null || value == null)
            {
                return value;
            }

            Type numericType = Nullable.GetUnderlyingType(type) ?? type;
            string text = value as string;
            if (text != null && text.Length == 0)
            {
                return Nullable.GetUnderlyingType(type) != null ? null : DependencyProperty.UnsetValue;
            }

            try
            {
                return System.Convert.ChangeType(value, numericType, culture);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
            {
                return DependencyProperty.UnsetValue;
            }
        }
    }
}

namespace Telerik.Windows.Automation.Peers
{
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls.Data.PropertyGrid;

    /// <summary>
    /// Exposes the <see cref="PropertyGridPresenter"/> to UI Automation.
    /// </summary>
    public class PropertyGridPresenterAutomationPeer : FrameworkElementAutomationPeer
    {
        public PropertyGridPresenterAutomationPeer(PropertyGridPresenter owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        protected override string GetClassNameCore()
        {
            return "PropertyGridPresenter";
        }
    }

    /// <summary>
    /// Exposes the <see cref="PropertyGridColumnResizer"/> to UI Automation, under its cached automation id.
    /// </summary>
    public class PropertyGridColumnResizerAutomationPeer : FrameworkElementAutomationPeer
    {
        public PropertyGridColumnResizerAutomationPeer(PropertyGridColumnResizer owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Thumb;
        }

        protected override string GetClassNameCore()
        {
            return "PropertyGridColumnResizer";
        }

        protected override string GetAutomationIdCore()
        {
            string id = ((PropertyGridColumnResizer)this.Owner).CachedAutomationId;
            return string.IsNullOrEmpty(id) ? base.GetAutomationIdCore() : id;
        }
    }
}
