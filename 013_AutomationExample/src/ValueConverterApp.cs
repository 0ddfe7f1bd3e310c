/*
 * Holds the launched WPF application and hands out wrappers for its main window.
 */
using ArtOfTest.WebAii.Wpf;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace AutomationExample {
    internal class ValueConverterApp {
        public WpfApplication ApplicationWebAii { get; private set; }

        public ValueConverterApp(WpfApplication webAiiApp) {
            this.ApplicationWebAii = webAiiApp;
        }

        /// <summary>
        /// Each access waits again for the window named WINDOW_NAME and builds a new wrapper from
        /// that window's Find object.
        /// </summary>
        public MainWindow MainWindow {
            get {
                return new MainWindow(this.ApplicationWebAii.WaitForWindow(MainWindow.WINDOW_NAME).Find);
            }
        }
    }
}
