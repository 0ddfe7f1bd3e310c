using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ArtOfTest.WebAii.Design.UI.Filtering.Tests
{
    /// <summary>
    /// The bar above the project explorer's tree (declared nowhere, written from the explorer's view): the search
    /// box, the button that collapses the tree, the toggles that show only the tests in development or used as a
    /// step, and the test type drop-down. It raises Collapse and tells its filter through FilterChanged.
    /// </summary>
    public class TestsFilterView : UserControl
    {
        public readonly TextBox searchWatermarkTextBox = new TextBox { MinWidth = 80, ToolTip = "Search tests" };
        public readonly Button collapseButton = new Button { Content = "Collapse", ToolTip = "Collapse all" };
        public readonly ToggleButton inDevelopmentButton = new ToggleButton { Content = "In Development" };
        public readonly ToggleButton testAsStepButton = new ToggleButton { Content = "Test as Step" };
        public readonly ComboBox filterButton = new ComboBox { ItemsSource = new[] { "All", "Web", "Load", "WPF", "Manual" }, SelectedIndex = 0 };

        public event EventHandler Collapse;

        public event EventHandler FilterChanged;

        public TestsFilterView()
        {
            var bar = new DockPanel { LastChildFill = true };
            foreach (FrameworkElement element in new FrameworkElement[] { collapseButton, inDevelopmentButton, testAsStepButton, filterButton })
            {
                DockPanel.SetDock(element, Dock.Right);
                bar.Children.Add(element);
            }
            bar.Children.Add(searchWatermarkTextBox);
            Content = bar;

            collapseButton.Click += (s, e) => Collapse?.Invoke(this, EventArgs.Empty);
            searchWatermarkTextBox.TextChanged += (s, e) => OnFilterChanged();
            inDevelopmentButton.Click += (s, e) => OnFilterChanged();
            testAsStepButton.Click += (s, e) => OnFilterChanged();
            filterButton.SelectionChanged += (s, e) => OnFilterChanged();
        }

        /// <summary>
        /// The name part typed in the search box.
        /// </summary>
        public string SearchText
        {
            get { return searchWatermarkTextBox.Text; }
        }

        public bool InDevelopmentOnly
        {
            get { return inDevelopmentButton.IsChecked == true; }
        }

        public bool TestAsStepOnly
        {
            get { return testAsStepButton.IsChecked == true; }
        }

        /// <summary>
        /// The test type chosen in the drop-down (null: all types).
        /// </summary>
        public string TestType
        {
            get { return filterButton.SelectedIndex > 0 ? (string)filterButton.SelectedItem : null; }
        }

        private void OnFilterChanged()
        {
            FilterChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
