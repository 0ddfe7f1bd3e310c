/*
 * Wraps a WPF Thumb, the draggable primitive that GridSplitter derives from, adding only
 * IsDragging, a bool read and written through GetProperty and SetProperty.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Thumb : Control
    {
		public static AutomationProperty IsDraggingProperty = new AutomationProperty("IsDragging", typeof(bool));
		
        #region Default Methods, Properites and Constructors...
		public Thumb() : base() {}
		public bool IsDragging
		{
			get { return (bool)GetProperty(IsDraggingProperty); }
			set { SetProperty(IsDraggingProperty, value);}
		}
		/// <summary>
		/// Names the Primitives namespace type, unlike the Controls names of most wrappers here.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.Primitives.Thumb, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
