/*
 * Wraps a WPF Label as a plain ContentControl, adding no properties and overriding only
 * GetRealType to name the PresentationFramework type.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Label : ContentControl
    {
		
        #region Default Methods, Properites and Constructors...
		public Label() : base() {}
		public override string GetRealType()
		{
			return "System.Windows.Controls.Label, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
