/*
 * Wraps the main window of the launched WPF application and exposes its button and check box by
 * XAML path. Each property access runs a new lookup, so nothing is cached between reads.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.TestTemplates;

namespace AutomationExample {
    public class MainWindow : XamlElementContainer {
        public const string WINDOW_NAME = "MainWindow";
        /// <summary>
        /// ButtonByGet and ButtonByFind share this path, so both lookups target the same element.
        /// </summary>
        private string buttonXamlFindExpression = "XamlPath=/Border[0]/AdornerDecorator[0]/ContentPresenter[0]/Grid[0]/Button[0]";

        public MainWindow(VisualFind find)
            : base(find) {
        }

        public FrameworkElement ButtonByGet {
            get {
                return this.Get(this.buttonXamlFindExpression);
            }
        }

		public FrameworkElement ButtonByFind {
			get {
                return this.Find.ByExpression(new XamlFindExpression(this.buttonXamlFindExpression));
			}
		}

        public CheckBox CheckBox {
            get {
                return this.Get<CheckBox>("XamlPath=/Border[0]/AdornerDecorator[0]/ContentPresenter[0]/Grid[0]/CheckBox[0]");
            }
        }
    }
}
