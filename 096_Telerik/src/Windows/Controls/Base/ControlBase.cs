using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A control that takes its look from the current theme.
    /// </summary>
    public interface IThemable
    {
        void ResetTheme();
    }

    /// <summary>
    /// Applies the default style of the suite's controls: the style key is the control type,
    /// looked up in the theme resources.
    /// </summary>
    public static class StyleManager
    {
        private static readonly DependencyProperty DefaultStyleKeyProperty = (DependencyProperty)typeof(FrameworkElement)
            .GetField("DefaultStyleKeyProperty", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy)
            .GetValue(null);

        /// <summary>
        /// Whether the controls take their default style key from the theme (on unless switched off).
        /// </summary>
        public static bool IsEnabled { get; set; } = true;

        public static void SetDefaultStyleKey(Control control, Type type)
        {
            control.SetValue(DefaultStyleKeyProperty, type);
        }

        public static void SetDefaultStyleKey(FrameworkElement element, Type type)
        {
            element.SetValue(DefaultStyleKeyProperty, type);
        }

        /// <summary>
        /// The theme of an element; setting it merges the theme's resources into the element's.
        /// </summary>
        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.RegisterAttached("Theme", typeof(Theme), typeof(StyleManager), new PropertyMetadata(null, OnThemeChanged));

        /// <summary>
        /// The theme of the elements that set none.
        /// </summary>
        public static Theme ApplicationTheme { get; set; }

        public static Theme GetTheme(DependencyObject element)
        {
            return (Theme)element.GetValue(ThemeProperty) ?? ApplicationTheme;
        }

        public static void SetTheme(DependencyObject element, Theme value)
        {
            element.SetValue(ThemeProperty, value);
        }

        private static void OnThemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element == null)
            {
                return;
            }

            Theme oldTheme = e.OldValue as Theme;
            if (oldTheme != null && oldTheme.Resources != null)
            {
                element.Resources.MergedDictionaries.Remove(oldTheme.Resources);
            }

            Theme newTheme = e.NewValue as Theme;
            if (newTheme != null && newTheme.Resources != null)
            {
                element.Resources.MergedDictionaries.Add(newTheme.Resources);
            }
        }

        /// <summary>
        /// Gives an element (a popup or a drop cue outside its owner's tree) its owner's resources,
        /// so it takes the same theme.
        /// </summary>
        public static void SetThemeFromParent(FrameworkElement element, FrameworkElement parent)
        {
            if (element != null && parent != null && element.Resources != parent.Resources)
            {
                element.Resources.MergedDictionaries.Add(parent.Resources);
            }
        }

        /// <summary>
        /// As above for any element: only a framework element has resources to take.
        /// </summary>
        public static void SetThemeFromParent(DependencyObject element, FrameworkElement parent)
        {
            SetThemeFromParent(element as FrameworkElement, parent);
        }
    }

    /// <summary>
    /// A theme: the resource dictionary at <see cref="Source"/> that styles the controls.
    /// </summary>
    [TypeConverter(typeof(ThemeConverter))]
    public class Theme
    {
        private ResourceDictionary resources;

        public Theme()
        {
        }

        public Theme(Uri source)
        {
            this.Source = source;
        }

        public Uri Source { get; set; }

        internal ResourceDictionary Resources
        {
            get
            {
                if (this.resources == null && this.Source != null)
                {
                    this.resources = new ResourceDictionary { Source = this.Source };
                }
                return this.resources;
            }
        }
    }

    /// <summary>
    /// The themes the suite ships, by name. The controls keep the WPF look, so the default theme
    /// adds no resources.
    /// </summary>
    public static class ThemeManager
    {
        public const string DefaultThemeName = "Default";

        private static readonly System.Collections.Generic.Dictionary<string, Theme> Themes =
            new System.Collections.Generic.Dictionary<string, Theme> { { DefaultThemeName, new Theme() }, { "Office_Black", new External.Office_BlackThemeExternal() } };

        public static System.Collections.Generic.IDictionary<string, Theme> StandardThemes
        {
            get { return Themes; }
        }
    }

    /// <summary>
    /// A theme named in XAML (telerik:StyleManager.Theme="Office_Black"): the standard theme of that name.
    /// </summary>
    public class ThemeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string name = value as string;
            return name != null ? ThemeManager.StandardThemes[name] : base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// The toolbox category a control is listed under in a designer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TelerikToolboxCategoryAttribute : Attribute
    {
        public TelerikToolboxCategoryAttribute(string categoryName)
        {
            this.CategoryName = categoryName;
        }

        public string CategoryName { get; private set; }
    }

    /// <summary>
    /// A property-grid category of the suite's controls.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRCategoryAttribute : CategoryAttribute
    {
        public SRCategoryAttribute(string category)
            : base(category)
        {
        }
    }

    /// <summary>
    /// Base of the view models: raises PropertyChanged by name or by a property expression; a view model that holds
    /// resources releases them in Dispose(bool).
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            this.OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        /// <summary>
        /// Runs the action on the application's UI thread and waits for it (inline when there is no application or
        /// the caller is on that thread).
        /// </summary>
        protected internal static void InvokeOnUIThread(Action action)
        {
            Application application = Application.Current;
            if (application == null || application.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                application.Dispatcher.Invoke(action);
            }
        }
    }

    /// <summary>
    /// The text of an item of an items control: its TextSearch.TextPath or DisplayMemberPath
    /// member, else the item itself as text.
    /// </summary>
    public static partial class TextSearch
    {
        public static string GetPrimaryTextFromItem(ItemsControl itemsControl, object item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            string path = System.Windows.Controls.TextSearch.GetTextPath(itemsControl);
            if (string.IsNullOrEmpty(path))
            {
                path = itemsControl.DisplayMemberPath;
            }

            object value = item;
            if (!string.IsNullOrEmpty(path))
            {
                foreach (string step in path.Split('.'))
                {
                    PropertyDescriptor descriptor = value != null ? TypeDescriptor.GetProperties(value)[step] : null;
                    value = descriptor != null ? descriptor.GetValue(value) : null;
                }
            }

            return value != null ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// The text of an item: its TextSearch.Text, else the member at the path, else its header or
        /// content, else the item itself as text.
        /// </summary>
        public static string GetPrimaryText(object item, string textPath)
        {
            DependencyObject element = item as DependencyObject;
            string text = element != null ? System.Windows.Controls.TextSearch.GetText(element) : null;
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }

            object value = item;
            if (!string.IsNullOrEmpty(textPath))
            {
                foreach (string step in textPath.Split('.'))
                {
                    PropertyDescriptor descriptor = value != null ? TypeDescriptor.GetProperties(value)[step] : null;
                    value = descriptor != null ? descriptor.GetValue(value) : null;
                }
            }
            else if (item is HeaderedItemsControl)
            {
                value = ((HeaderedItemsControl)item).Header;
            }
            else if (item is HeaderedContentControl)
            {
                value = ((HeaderedContentControl)item).Header;
            }
            else if (item is ContentControl)
            {
                value = ((ContentControl)item).Content;
            }

            return value != null ? value.ToString() : string.Empty;
        }
    }

    /// <summary>
    /// A button that also reports when its pressed state changes.
    /// </summary>
    public class RadButton : Button
    {
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RadButton), new PropertyMetadata(new CornerRadius()));

        /// <summary>
        /// Raised after each click, however the button was clicked.
        /// </summary>
        public static readonly RoutedEvent ActivateEvent =
            EventManager.RegisterRoutedEvent("Activate", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadButton));

        public event EventHandler IsPressedChanged;

        public event EventHandler<RadRoutedEventArgs> Activate
        {
            add { this.AddHandler(ActivateEvent, value); }
            remove { this.RemoveHandler(ActivateEvent, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            this.RaiseEvent(new RadRoutedEventArgs(ActivateEvent, this));
        }

        /// <summary>
        /// Clicks the button from code (a tap that raises no mouse click).
        /// </summary>
        internal void OnClickInternal()
        {
            this.OnClick();
        }

        protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsPressedChanged(e);
            EventHandler handler = this.IsPressedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class RadToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RadToggleButton), new PropertyMetadata(new CornerRadius()));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }
    }

    public class RadProgressBar : ProgressBar
    {
    }

    /// <summary>
    /// A header over bordered content (the framework's group box).
    /// </summary>
    public class GroupBox : System.Windows.Controls.GroupBox
    {
    }

    public class RadListBox : ListBox
    {
        /// <summary>
        /// Set while SelectedItems is being brought in step with a bound selected-items source.
        /// </summary>
        internal bool IsInternallySyncing { get; set; }

        /// <summary>
        /// While set, SelectionChanged is not raised.
        /// </summary>
        internal bool ShouldSuppressSelectionChangedEvent { get; set; }

        /// <summary>
        /// Whether a selected-items source may hold items of another type than ItemsSource.
        /// </summary>
        public bool IsDifferentTypeSelectedItemsSourceAllowed { get; set; }

        /// <summary>
        /// Brings the item into view and gives its container keyboard focus.
        /// </summary>
        public void FocusItem(object item)
        {
            if (item == null)
            {
                return;
            }

            this.ScrollIntoView(item);
            UIElement container = this.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
            if (container != null)
            {
                container.Focus();
            }
        }

        /// <summary>
        /// Whether selection can be shown on containers: not without an items panel, nor on a Grid panel.
        /// A click on an item selects it only when this is true.
        /// </summary>
        protected virtual bool CanPerformSelection()
        {
            Panel itemsPanel = this.GetItemsPanel();
            return itemsPanel != null && !(itemsPanel is Grid);
        }

        internal bool CanSelectOnClick()
        {
            return this.CanPerformSelection();
        }

        internal DependencyObject ContainerFromItemOrContainer(object itemOrContainer)
        {
            return this.ItemContainerGenerator.ContainerFromItem(itemOrContainer) ?? itemOrContainer as DependencyObject;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!this.ShouldSuppressSelectionChangedEvent)
            {
                base.OnSelectionChanged(e);
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadListBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadListBoxItem;
        }
    }

    public class RadListBoxItem : ListBoxItem
    {
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            RadListBox listBox = ItemsControl.ItemsControlFromItemContainer(this) as RadListBox;
            if (listBox != null && !listBox.CanSelectOnClick())
            {
                return;
            }

            base.OnMouseLeftButtonDown(e);
        }
    }
}
