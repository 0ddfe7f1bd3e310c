/*
 * Wraps a tree view's virtualizing panel. It reads the scroll position from the VerticalOffset
 * automation property and scrolls by invoking SetVerticalOffset by name on the live control.
 * ViewportOffset is that position cast to int.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using VirtualizingPanel = ArtOfTest.WebAii.Controls.Xaml.Wpf.VirtualizingPanel;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: TreeViewPanel

	public class TreeViewPanel : VirtualizingPanel, ITreeViewPanel
	{
		#region Xaml Tag Name
		#endregion

		#region Automation Properties

		/// <summary>
		/// A public static descriptor for the remote "VerticalOffset" double, shared by every
		/// instance.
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
			// The cast truncates toward zero, so an offset of 40.7 gives 40.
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
			// The method is called by name with a double argument, so the live panel must expose a
			// method with that name.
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
