/*
 * Wraps a WPF GroupBox. It adds nothing to HeaderedContentControl, whose HasHeader and
 * HeaderStringFormat it inherits, and it overrides only the type name.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class GroupBox : HeaderedContentControl
    {
		
        #region Default Methods, Properites and Constructors...
		public GroupBox() : base() {}
		public override string GetRealType()
		{
			return "System.Windows.Controls.GroupBox, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
