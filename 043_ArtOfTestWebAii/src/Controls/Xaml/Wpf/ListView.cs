/*
 * Wraps a WPF ListView as a ListBox subclass, so it inherits the item-panel lookup and the cached
 * ListBoxItems. It adds View, a ViewBase read and written through GetProperty and SetProperty.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class ListView : ListBox
    {
		public static AutomationProperty ViewProperty = new AutomationProperty("View", typeof(ViewBase));
		
        #region Default Methods, Properites and Constructors...
		public ListView() : base() {}
		public ViewBase View
		{
			get { return (ViewBase)GetProperty(ViewProperty); }
			set { SetProperty(ViewProperty, value);}
		}
		public override string GetRealType()
		{
			return "System.Windows.Controls.ListView, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
