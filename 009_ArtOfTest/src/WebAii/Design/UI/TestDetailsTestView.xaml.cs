/*
 * A code-behind for a single test's details: clicking the path text block opens Explorer with the
 * test file selected in its folder. The path is cleaned of quotes before it is put into Explorer's
 * argument. Errors are reported rather than thrown.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ArtOfTest.Common;

    /// <summary>
    /// Interaction logic for TestDetailsTestView.xaml
    /// </summary>
    public partial class TestDetailsTestView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestDetailsTestView"/> class.
        /// </summary>
        public TestDetailsTestView()
        {
            this.InitializeComponent();
        }

        private void PathTextBlockMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var textBlock = sender as TextBlock;
                if(textBlock != null)
                {
                    // This requires the DataContext to be a TestDetailsTestModel. A wrong type or
                    // a null context throws, and the catch reports it.
                    var path = ((TestDetailsTestModel) textBlock.DataContext).Path;
                    if (path != null)
                    {
                        // Embedded quotes would end the quoted argument early. Removing them keeps
                        // the whole path as one value, so a"b.tstest becomes ab.tstest.
                        path = path.Replace("\"", string.Empty);
                    }
                    // "/select," makes Explorer open the containing folder with the item selected.
                    // For C:\T\x.tstest the argument is /select,"C:\T\x.tstest". A null path gives
                    // /select,"".
                    System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }
    }
}
