/*
 * Drives the target application. The constructor starts a WebAii manager and launches the
 * executable, and each method then reaches the main window through ValueConverterApp to click the
 * check box or read the button's visibility.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace AutomationExample {
	internal class Test {
        protected ValueConverterApp VCApp { get; set; }

		public Test(string appPath) {
            Manager appManager = new Manager(false);
            appManager.Start();
			this.VCApp = new ValueConverterApp(appManager.LaunchNewApplication(appPath));
        }

        public void ToggleCheckBox() {
            this.VCApp.MainWindow.CheckBox.User.Click();
        }

        public string GetVisibilityByGet() {
            return this.VCApp.MainWindow.ButtonByGet.IsVisible.ToString();
        }

        public string GetVisibilityByFind() {
            return this.VCApp.MainWindow.ButtonByFind.IsVisible.ToString();
        }
	}
}
