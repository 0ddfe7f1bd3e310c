/*
 * Filters a grid's status column with three check boxes for passed, failed and warning, where
 * warning stands for ResultType.NotRun. Prepare stores the bound column, and each box change first
 * recomputes IsActive and then rebuilds the grid's filter descriptors.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for StatusFilterControl.xaml
    /// </summary>
    public partial class StatusFilterControl : UserControl, IFilteringControl
    {
        /// <summary>
        /// Null until Prepare receives a bound column; while it is null no filter is built.
        /// </summary>
        private GridViewBoundColumnBase column;

        public StatusFilterControl()
        {
            InitializeComponent();
        }

        #region IsActive

        /// <summary>
        /// True whenever at least one box is unchecked, that is, whenever some rows are being
        /// filtered out.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)this.GetValue(IsActiveProperty); }
            set { this.SetValue(IsActiveProperty, value); }
        }

        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(StatusFilterControl), new PropertyMetadata(false));
        #endregion

        #region IFilteringControl Members

        public void Prepare(Telerik.Windows.Controls.GridViewColumn column)
        {
            this.column = column as GridViewBoundColumnBase;
        }

        #endregion

        void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            UpdateActiveState();
            BuildCustomFilterDescriptor();
        }

        void UpdateActiveState()
        {
            // Change events can be raised while the XAML is still loading, before all three boxes
            // are assigned; those calls are ignored.
            if (ShowWarning == null || ShowFailed == null || ShowPassed == null)
            {
                return;
            }

            if (ShowFailed.IsChecked.Value && ShowPassed.IsChecked.Value)
            {
                IsActive = !ShowWarning.IsChecked.Value;
            }
            else
            {
                IsActive = true;
            }
        }

        void BuildCustomFilterDescriptor()
        {
            if (column == null)
            {
                return;
            }

            // Clears every descriptor on the data control, not only this column's, before
            // rebuilding.
            column.DataControl.FilterDescriptors.Clear();

            if (ShowFailed.IsChecked.Value && ShowPassed.IsChecked.Value && ShowWarning.IsChecked.Value)
            {
                return; // show all data
            }

            string propertyName = column.DataMemberBinding.Path.Path;
            // Each unchecked box adds a not-equal condition to an And composite; with Passed and
            // Warning unchecked, for example, Pass and NotRun rows are excluded and Fail rows
            // remain.
            var filterDescriptor = new CompositeFilterDescriptor();

            if (!ShowPassed.IsChecked.Value)
            {
                var fd1 = new FilterDescriptor(propertyName, FilterOperator.IsNotEqualTo, ResultType.Pass);
                filterDescriptor.FilterDescriptors.Add(fd1);
            }
            if (!ShowFailed.IsChecked.Value)
            {
                var fd2 = new FilterDescriptor(propertyName, FilterOperator.IsNotEqualTo, ResultType.Fail);
                filterDescriptor.FilterDescriptors.Add(fd2);
            }
            if (!ShowWarning.IsChecked.Value)
            {
                var fd3 = new FilterDescriptor(propertyName, FilterOperator.IsNotEqualTo, ResultType.NotRun);
                filterDescriptor.FilterDescriptors.Add(fd3);
            }
            column.DataControl.FilterDescriptors.Add(filterDescriptor);
        }
    }
}
