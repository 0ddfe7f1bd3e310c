/*
 * Wraps a WPF Grid panel for automation and adds only ShowGridLines, a bool read and written
 * through GetProperty and SetProperty under its static key; everything else comes from Panel.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Grid : Panel
    {
		public static AutomationProperty ShowGridLinesProperty = new AutomationProperty("ShowGridLines", typeof(bool));
		
        #region Default Methods, Properites and Constructors...
		public Grid() : base() {}
		public bool ShowGridLines
		{
			get { return (bool)GetProperty(ShowGridLinesProperty); }
			set { SetProperty(ShowGridLinesProperty, value);}
		}
		public override string GetRealType()
		{
			return "System.Windows.Controls.Grid, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
