using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Splits its Source into pages of PageSize items: PagedSource holds the items of the current page (an items
    /// control binds to it), and the pager's buttons move to the previous or next page. A new Source starts at the
    /// first page. Over a data control's items collection (DataItemCollection) the pager pages by the collection's
    /// PageSize.
    /// </summary>
    public class RadDataPager : Control
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(IEnumerable), typeof(RadDataPager), new PropertyMetadata(null, OnPagingChanged));

        public static readonly DependencyProperty PageSizeProperty =
            DependencyProperty.Register("PageSize", typeof(int), typeof(RadDataPager), new PropertyMetadata(0, OnPagingChanged));

        public static readonly DependencyProperty PageIndexProperty =
            DependencyProperty.Register("PageIndex", typeof(int), typeof(RadDataPager), new PropertyMetadata(0, OnPageIndexChanged));

        private static readonly DependencyPropertyKey PagedSourcePropertyKey =
            DependencyProperty.RegisterReadOnly("PagedSource", typeof(IEnumerable), typeof(RadDataPager), new PropertyMetadata(null));

        public static readonly DependencyProperty PagedSourceProperty = PagedSourcePropertyKey.DependencyProperty;

        public static readonly DependencyProperty DisplayModeProperty =
            DependencyProperty.Register("DisplayMode", typeof(PagerDisplayModes), typeof(RadDataPager), new PropertyMetadata(PagerDisplayModes.All));

        public RadDataPager()
        {
            this.Template = CreateTemplate();
        }

        public IEnumerable Source
        {
            get { return (IEnumerable)this.GetValue(SourceProperty); }
            set { this.SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Items a page holds; 0 puts every item on one page.
        /// </summary>
        public int PageSize
        {
            get { return (int)this.GetValue(PageSizeProperty); }
            set { this.SetValue(PageSizeProperty, value); }
        }

        /// <summary>
        /// The page shown, from 0.
        /// </summary>
        public int PageIndex
        {
            get { return (int)this.GetValue(PageIndexProperty); }
            set { this.SetValue(PageIndexProperty, value); }
        }

        /// <summary>
        /// The parts of the pager shown (the previous page button, the page text, the next page button).
        /// </summary>
        public PagerDisplayModes DisplayMode
        {
            get { return (PagerDisplayModes)this.GetValue(DisplayModeProperty); }
            set { this.SetValue(DisplayModeProperty, value); }
        }

        public IEnumerable PagedSource
        {
            get { return (IEnumerable)this.GetValue(PagedSourceProperty); }
        }

        public int PageCount
        {
            get
            {
                int count = this.Source == null ? 0 : this.Source.Cast<object>().Count();
                return this.PageSize <= 0 ? (count > 0 ? 1 : 0) : (count + this.PageSize - 1) / this.PageSize;
            }
        }

        public void MoveToPreviousPage()
        {
            this.MovePage(-1);
        }

        public void MoveToNextPage()
        {
            this.MovePage(1);
        }

        private static void OnPagingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pager = (RadDataPager)d;
            // A data control's items collection sets the page size of the pager over it.
            if (e.Property == SourceProperty)
            {
                var oldItems = e.OldValue as Telerik.Windows.Data.DataItemCollection;
                if (oldItems != null)
                {
                    oldItems.PropertyChanged -= pager.OnSourcePropertyChanged;
                }
                var items = e.NewValue as Telerik.Windows.Data.DataItemCollection;
                if (items != null)
                {
                    items.PropertyChanged += pager.OnSourcePropertyChanged;
                    pager.PageSize = items.PageSize;
                }
            }
            if (pager.PageIndex != 0)
            {
                pager.PageIndex = 0;
            }
            else
            {
                pager.UpdatePagedSource();
            }
        }

        private static void OnPageIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadDataPager)d).UpdatePagedSource();
        }

        private void OnSourcePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PageSize")
            {
                this.PageSize = ((Telerik.Windows.Data.DataItemCollection)sender).PageSize;
            }
        }

        private void UpdatePagedSource()
        {
            IEnumerable<object> items = this.Source == null ? Enumerable.Empty<object>() : this.Source.Cast<object>();
            if (this.PageSize > 0)
            {
                items = items.Skip(this.PageIndex * this.PageSize).Take(this.PageSize);
            }
            this.SetValue(PagedSourcePropertyKey, items.ToList());
        }

        private void MovePage(int step)
        {
            int index = this.PageIndex + step;
            if (index >= 0 && index < this.PageCount)
            {
                this.PageIndex = index;
            }
        }

        private ControlTemplate CreateTemplate()
        {
            var previous = new FrameworkElementFactory(typeof(Button));
            previous.SetValue(ContentControl.ContentProperty, "<");
            previous.AddHandler(Button.ClickEvent, new RoutedEventHandler((s, e) => this.MovePage(-1)));
            previous.SetBinding(UIElement.VisibilityProperty, DisplayModeBinding(PagerDisplayModes.PreviousPage));

            var page = new FrameworkElementFactory(typeof(TextBlock));
            page.SetValue(FrameworkElement.MarginProperty, new Thickness(6, 0, 6, 0));
            page.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            page.SetBinding(TextBlock.TextProperty, new Binding("PageIndex") { RelativeSource = RelativeSource.TemplatedParent, StringFormat = "Page {0}", Converter = new OneBasedConverter() });
            page.SetBinding(UIElement.VisibilityProperty, DisplayModeBinding(PagerDisplayModes.Text));

            var next = new FrameworkElementFactory(typeof(Button));
            next.SetValue(ContentControl.ContentProperty, ">");
            next.AddHandler(Button.ClickEvent, new RoutedEventHandler((s, e) => this.MovePage(1)));
            next.SetBinding(UIElement.VisibilityProperty, DisplayModeBinding(PagerDisplayModes.NextPage));

            var root = new FrameworkElementFactory(typeof(StackPanel));
            root.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            root.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            root.AppendChild(previous);
            root.AppendChild(page);
            root.AppendChild(next);

            return new ControlTemplate(typeof(RadDataPager)) { VisualTree = root };
        }

        private static Binding DisplayModeBinding(PagerDisplayModes part)
        {
            return new Binding("DisplayMode") { RelativeSource = RelativeSource.TemplatedParent, Converter = new DisplayModeConverter(), ConverterParameter = part };
        }

        /// <summary>
        /// Visible when the pager's DisplayMode holds the part given as the parameter.
        /// </summary>
        private sealed class DisplayModeConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return ((PagerDisplayModes)value & (PagerDisplayModes)parameter) != 0 ? Visibility.Visible : Visibility.Collapsed;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        private sealed class OneBasedConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return (int)value + 1;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return (int)value - 1;
            }
        }
    }

    /// <summary>
    /// The parts of a RadDataPager that show.
    /// </summary>
    [Flags]
    public enum PagerDisplayModes
    {
        None = 0,
        PreviousPage = 1,
        Text = 2,
        NextPage = 4,
        All = PreviousPage | Text | NextPage
    }
}
