/*
 * A code-behind for a view of several items: clicking a path text block opens the Path of the
 * bound ProjectModel.LightFolder through the operating system. The handler mirrors the
 * single-folder view, but it casts to a different model type.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ArtOfTest.Common;

    /// <summary>
    /// Interaction logic for TestDetailsMultipleItemsView.xaml
    /// </summary>
    public partial class TestDetailsMultipleItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestDetailsMultipleItemsView"/> class.
        /// </summary>
        public TestDetailsMultipleItemsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The XAML hooks this to the mouse-down event of each path text block. Any sender that is
        /// not a TextBlock is skipped.
        /// </summary>
        private void PathTextBlockMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBlock textBlock = sender as TextBlock;
                if (textBlock != null)
                {
                    // A DataContext that is not a LightFolder throws InvalidCastException. A null
                    // one throws when Path is read. Both go to the catch below.
                    System.Diagnostics.Process.Start(((ProjectModel.LightFolder)textBlock.DataContext).Path);
                }
            }
            catch (Exception ex)
            {
                // Launch and cast errors are logged here instead of propagating out of the event
                // handler.
                TraceInfo.TestStudio.ReportException(ex);
            }
        }
    }
}
