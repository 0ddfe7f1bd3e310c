/*
 * Wraps a WPF GroupItem as a plain ContentControl with no properties of its own; only GetRealType
 * is overridden, to name the PresentationFramework type.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class GroupItem : ContentControl
    {
		
        #region Default Methods, Properites and Constructors...
		public GroupItem() : base() {}
		public override string GetRealType()
		{
			return "System.Windows.Controls.GroupItem, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
