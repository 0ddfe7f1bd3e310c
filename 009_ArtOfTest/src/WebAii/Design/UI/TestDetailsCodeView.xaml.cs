/*
 * Handles clicks on a path text block by opening Explorer with the bound model's path selected;
 * any exception, including a wrong DataContext type, goes to ReportException.
 */
namespace ArtOfTest.WebAii.Design.UI {
	using System;
	using System.Windows.Controls;
	using System.Windows.Input;


	using Common;


	public partial class TestDetailsCodeView : UserControl {

		public TestDetailsCodeView(){
			InitializeComponent();
		}

		private void PathTextBlockMouseDown(object sender, MouseButtonEventArgs e) {
			try {
				var tb = sender as TextBlock;
				if (tb != null) {
					var path = ((TestDetailsCodeModel)tb.DataContext).Path;
					// Quoting keeps paths with spaces whole.
					System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
				}
			} catch (Exception ex) {
				TraceInfo.TestStudio.ReportException(ex);
			}
		}

	}
}
