/*
 * An ItemsControl that renders one item per indent level. Changing IndentLevel replaces
 * ItemsSource with an int array of that length, so the item template is repeated that many times.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// Represents the Indent Cells ItemsControl of the <see cref="RadPropertyGrid"/>.
    /// </summary>
    public class PropertyGridIndentPresenter : ItemsControl
    {
        /// <summary>
        /// Identifies the <see cref="IndentLevel"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IndentLevelProperty = DependencyProperty.Register(nameof(IndentLevel), typeof(int), typeof(PropertyGridIndentPresenter), new PropertyMetadata(0, OnIndentLevelChange));

        /// <summary>
        /// Not a tab stop, so keyboard focus passes over the indent area.
        /// </summary>
        public PropertyGridIndentPresenter()
        {
            this.IsTabStop = false;
        }

        /// <summary>
        /// Gets or sets the indent level.
        /// </summary>
        /// <value>The indent level.</value>
        public int IndentLevel
        {
            get { return (int)this.GetValue(IndentLevelProperty); }
            set { this.SetValue(IndentLevelProperty, value); }
        }

        /// <summary>
        /// Runs only when the value changes. At the default of 0, ItemsSource stays unset until the
        /// first change. For example, setting IndentLevel to 3 assigns new int[3], which gives
        /// three zero items, so three indent containers appear. A negative level makes the array
        /// creation throw OverflowException.
        /// </summary>
        private static void OnIndentLevelChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGridIndentPresenter presenter = d as PropertyGridIndentPresenter;
            if (presenter != null)
            {
                presenter.ItemsSource = new int[(int)e.NewValue];
            }
        }

        static PropertyGridIndentPresenter()
        {
            // Points the default style key at this type so the theme style for
            // PropertyGridIndentPresenter is applied rather than the ItemsControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridIndentPresenter), new FrameworkPropertyMetadata(typeof(PropertyGridIndentPresenter)));
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(PropertyGridIndentPresenter));
        }
    }
}
