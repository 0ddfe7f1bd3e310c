/*
 * Shows one build's details in three grids: a property summary, the build steps and the test
 * summary, all loaded once in the constructor from the IBuildDet passed in. Its close button
 * raises Close, which BuildClientContainer handles by restoring its own content.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.SourceControl.Build.Client;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.SourceControl.Build.ClientUI
{
    /// <summary>
    /// Interaction logic for BuildDetailControl.xaml
    /// </summary>
    public partial class BuildDetailControl : UserControl
    {
        #region Private fields
        private IBuildDet currentBuild;
        #endregion

        #region Public events
        public event RoutedEventHandler Close;
        #endregion

        #region Public constructors
        public BuildDetailControl(IBuildDet build)
        {
            InitializeComponent();
            currentBuild = build;
            InitChildControls();
        }
        #endregion

        #region Protected methods
        protected virtual void InitChildControls()
        {
            BuildSummary();
            BuildSteps();
            BuildTestSummary();
        }
        #endregion

        #region Private methods
        private void BuildTestSummary()
        {
            IQueryable<ITestSum> tests = currentBuild.GetTestSummary();
            testResultsGrid.ItemsSource = tests;
        }

        private void BuildSteps()
        {
            IQueryable<IBuildSt> steps = currentBuild.GetBuildSteps();
            buildStepsGrid.ItemsSource = steps;
        }

        private void BuildSummary()
        {
            // TypeDescriptor lists the build object's properties by name. Each value becomes a
            // string, with null turned into an empty string, and the name-to-value dictionary is
            // bound directly as the grid's rows.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(currentBuild);
            Dictionary<string, string> sum = new Dictionary<string, string>();
            foreach (PropertyDescriptor prop in properties)
            {
                object value = prop.GetValue(currentBuild);
                if (value == null)
                    value = string.Empty;
                sum.Add(prop.Name, value.ToString());
            }
            summaryGrid.ItemsSource = sum;
        }
        #endregion

        #region Protected event handlers
        /// <summary>
        /// Raises Close with this control as sender and a fresh RoutedEventArgs; the click's own
        /// args are not passed on.
        /// </summary>
        protected virtual void OnCloseButton_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs();
            Close(this, args);
        }
        #endregion
    }
}
