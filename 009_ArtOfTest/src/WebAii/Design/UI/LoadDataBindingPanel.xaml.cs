/*
 * A WPF user control that shows key/value data-binding values from a test run in a two-column
 * grid. The theme style dictionaries are loaded before InitializeComponent so the XAML can use the
 * resources they define. The items to show are supplied through the DataBindingItemsSource
 * dependency property. The two header properties read and write the headers of the grid's first
 * and second columns directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.TestStudio.Core.Common;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Shows the data from a test run (data binding).
    /// </summary>
    public partial class LoadDataBindingPanel : UserControl
    {
        /// <summary>
        /// Data binding values to display
        /// </summary>
        public static DependencyProperty DataBindingItemsSourceProperty =
            DependencyProperty.Register("DataBindingItemsSource", typeof(IEnumerable), typeof(LoadDataBindingPanel));

        public LoadDataBindingPanel()
        {
            StylesLoader.LoadStylesForNonStandalone(this, new string[]
            {
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ButtonStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml"
            });
            // InitializeComponent creates dataGrid, so the header properties only work after this
            // constructor has run.
            InitializeComponent();
        }

        #region UI properties

        /// <summary>
        /// Get or set the display data source
        /// </summary>
        public IEnumerable DataBindingItemsSource
        {
            // The getter casts the stored value, so anything set through the dependency property
            // must be an IEnumerable or null.
            get { return (IEnumerable)GetValue(DataBindingItemsSourceProperty); }
            set { SetValue(DataBindingItemsSourceProperty, value); }
        }

        #endregion

        /// <summary>
        /// Caption/header for the key column
        /// </summary>
        public string KeyColumnHeader
        {
            get
            {
                // Column 0 is the key column. The grid defined in the XAML must have at least two
                // columns for both header properties to work.
                return dataGrid.Columns[0].Header.ToString();
            }
            set
            {
                dataGrid.Columns[0].Header = value;
            }
        }
        /// <summary>
        /// Caption/header for the value column
        /// </summary>
        public string ValueColumnHeader
        {
            get
            {
                return dataGrid.Columns[1].Header.ToString();
            }
            set
            {
                dataGrid.Columns[1].Header = value;
            }
        }
    }
}
