/*
 * Shows the logging settings bound to the given model, with styles loaded before
 * InitializeComponent, and two buttons that clear or open the trace log through TraceInfo.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for LoggingInfoView.xaml
    /// </summary>
    public partial class LoggingInfoView : UserControl
    {
        public LoggingInfoView(LoggingInfoViewModel model)
        {
            StylesLoader.LoadStylesForNonStandalone(this, StylesLoader.BrushesStyleUri, StylesLoader.GridViewStyleUri, StylesLoader.PropertyGridStylesUri);
            InitializeComponent();
            DataContext = model; // set the data store.
        }

        private void ClearLogClick(object sender, RoutedEventArgs e)
        {
            // Any exception from clearing is caught and dropped, so the button shows no error.
            try
            {
                ArtOfTest.Common.TraceInfo.ClearTraceLog();
            }
            catch
            {

            }

        }

        private void OpenLogClick(object sender, RoutedEventArgs e)
        {
            // Opening failures are ignored the same way.
            try
            {
                ArtOfTest.Common.TraceInfo.OpenTraceLog();
            }
            catch
            {

            }
        }
    }
}
