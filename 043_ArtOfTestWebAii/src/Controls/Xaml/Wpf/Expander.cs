/*
 * Wraps a WPF Expander for automation: ExpandDirection and IsExpanded read and write through
 * GetProperty and SetProperty, each keyed by its static AutomationProperty field, and the getters
 * cast the result to the declared type. The header members come from HeaderedContentControl.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Expander : HeaderedContentControl
    {
		public static AutomationProperty ExpandDirectionProperty = new AutomationProperty("ExpandDirection", typeof(ExpandDirection));
		public static AutomationProperty IsExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));
		
        #region Default Methods, Properites and Constructors...
		public Expander() : base() {}
		public ExpandDirection ExpandDirection
		{
			get { return (ExpandDirection)GetProperty(ExpandDirectionProperty); }
			set { SetProperty(ExpandDirectionProperty, value);}
		}
		public bool IsExpanded
		{
			get { return (bool)GetProperty(IsExpandedProperty); }
			set { SetProperty(IsExpandedProperty, value);}
		}
		/// <summary>
		/// Assembly-qualified name of the PresentationFramework Expander type this wrapper
		/// describes.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.Expander, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
