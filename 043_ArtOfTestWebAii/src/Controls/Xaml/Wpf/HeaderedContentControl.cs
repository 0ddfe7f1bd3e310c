/*
 * Base for header-bearing content wrappers such as Expander and GroupBox. It adds HasHeader and
 * HeaderStringFormat on top of ContentControl through GetProperty and SetProperty under two static
 * keys.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class HeaderedContentControl : ContentControl
    {
		public static AutomationProperty HasHeaderProperty = new AutomationProperty("HasHeader", typeof(bool));
		public static AutomationProperty HeaderStringFormatProperty = new AutomationProperty("HeaderStringFormat", typeof(string));

        #region Default Methods, Properites and Constructors...
		public HeaderedContentControl() : base() {}
		/// <summary>
		/// Has a setter like the other properties here; the bool cast throws if GetProperty returns
		/// null, while HeaderStringFormat passes null through.
		/// </summary>
		public bool HasHeader
		{
			get { return (bool)GetProperty(HasHeaderProperty); }
			set { SetProperty(HasHeaderProperty, value);}
		}
		public string HeaderStringFormat
		{
			get { return (string)GetProperty(HeaderStringFormatProperty); }
			set { SetProperty(HeaderStringFormatProperty, value);}
		}
		public override string GetRealType()
		{
			return "System.Windows.Controls.HeaderedContentControl, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
