/*
 * Panel that shows data-binding entries in a two-column grid. Items come from the bindable
 * DataBindingItemsSource property. The key and value column headers can be read and set through
 * plain properties that go straight to the grid's first and second columns.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class DataBindingPanel : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Assigned once in the static constructor. It is registered with no metadata, so its
        /// default is null and changes run no callback.
        /// </summary>
        public static DependencyProperty DataBindingItemsSourceProperty;

        #endregion

        #region Metoda

        static DataBindingPanel()
        {
            DataBindingItemsSourceProperty = DependencyProperty.Register("DataBindingItemsSource", typeof(IEnumerable), typeof(DataBindingPanel));
        }

        public DataBindingPanel()
        {
            StylesLoader.LoadStylesForNonStandalone(this, "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                                                          "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ButtonStyles.xaml",
                                                          "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
                                                          "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml");
            InitializeComponent();
        }

        #region Properties

        public IEnumerable DataBindingItemsSource
        {
            get { return (IEnumerable)GetValue(DataBindingItemsSourceProperty); }
            set { SetValue(DataBindingItemsSourceProperty, value); }
        }

        /// <summary>
        /// Writes and reads the first column's header directly rather than through a dependency
        /// property. The grid must therefore define at least two columns, and these headers cannot
        /// be data-bound.
        /// </summary>
        public string KeyColumnHeader
        {
            // The getter returns the header's ToString text, so a non-string header comes back as
            // its string form.
            get { return dataGrid.Columns[0].Header.ToString(); }
            set { dataGrid.Columns[0].Header = value; }
        }

        public string ValueColumnHeader
        {
            get { return dataGrid.Columns[1].Header.ToString(); }
            set { dataGrid.Columns[1].Header = value; }
        }

        #endregion

        #endregion
    }
}
