/*
 * Wraps a WPF ListViewItem as a ListBoxItem with no added properties, overriding only GetRealType
 * to name the PresentationFramework type.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class ListViewItem : ListBoxItem
    {
		
        #region Default Methods, Properites and Constructors...
		public ListViewItem() : base() {}
		public override string GetRealType()
		{
			return "System.Windows.Controls.ListViewItem, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
