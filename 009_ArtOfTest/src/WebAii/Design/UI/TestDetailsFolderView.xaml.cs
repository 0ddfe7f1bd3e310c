/*
 * A code-behind for a folder details view: clicking the path text block opens the bound folder
 * model's path through the operating system. Failures such as a wrong data context or a missing
 * path are reported rather than thrown.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ArtOfTest.Common;

    /// <summary>
    /// Interaction logic for TestDetailsFolderView.xaml
    /// </summary>
    public partial class TestDetailsFolderView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestDetailsFolderView"/> class.
        /// </summary>
        public TestDetailsFolderView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The XAML wires this to the path text block's mouse-down event. Senders that are not
        /// TextBlocks are ignored.
        /// </summary>
        private void PathTextBlockMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBlock textBlock = sender as TextBlock;
                if (textBlock != null)
                {
                    // The cast requires the DataContext to be a TestDetailsFolderModel. Any other
                    // type throws InvalidCastException, and a null context throws when Path is
                    // read. Both land in the catch.
                    System.Diagnostics.Process.Start(((TestDetailsFolderModel)textBlock.DataContext).Path);
                }
            }
            catch (Exception ex)
            {
                // Reporting here keeps a bad path or a failed launch from escaping the UI event
                // handler.
                TraceInfo.TestStudio.ReportException(ex);
            }
        }
    }

}
