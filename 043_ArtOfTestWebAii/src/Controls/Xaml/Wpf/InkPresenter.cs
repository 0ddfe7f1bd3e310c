/*
 * Wraps a WPF InkPresenter as a Decorator with no properties of its own; only GetRealType is
 * overridden, naming the PresentationFramework type.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class InkPresenter : Decorator
    {
		
        #region Default Methods, Properites and Constructors...
		public InkPresenter() : base() {}
		public override string GetRealType()
		{
			return "System.Windows.Controls.InkPresenter, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
