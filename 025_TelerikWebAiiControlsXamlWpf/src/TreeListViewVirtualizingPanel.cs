/*
 * Wraps the tree list view's virtualizing panel. It reads the scroll position from the
 * VerticalOffset automation property and scrolls by invoking SetVerticalOffset by name on the live
 * control. ViewportOffset is that same position cast to int.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Panel = ArtOfTest.WebAii.Controls.Xaml.Wpf.Panel;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: TreeListViewVirtualizingPanel

	public class TreeListViewVirtualizingPanel : Panel, ITreeListViewVirtualizingPanel
	{
		#region Xaml Tag Name

		#endregion

		#region Automation Properties

		/// <summary>
		/// A public static descriptor, so other code can read the remote "VerticalOffset" double
		/// through it.
		/// </summary>
		public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));

		#endregion

		#region Fields
		#endregion

		#region Buttons
		#endregion

		#region Ctors
		#endregion

		#region Public Methods
		#endregion

		#region Properties

		public int ViewportOffset
		{
			// The cast truncates toward zero: 12.9 becomes 12 and -0.5 becomes 0.
			get { return (int)VerticalOffset; }
		}

		public double VerticalOffset
		{
			get { return (double)GetProperty(VerticalOffsetProperty); }
		}
		#endregion

		#region Action Methods

		public void SetVerticalOffset(double offset)
		{
			// The method is invoked by name with the offset as a double, so a method of that name
			// must exist on the live panel.
			InvokeMethod("SetVerticalOffset", offset);
		}

		#endregion

		#region Event Subscription Methods
		#endregion

		#region Sync Methods
		#endregion

		#region Client Validation Methods

		#endregion

		#region Server Validation Methods

		#endregion

		#region Privates

		#endregion
	}
	#endregion
}
