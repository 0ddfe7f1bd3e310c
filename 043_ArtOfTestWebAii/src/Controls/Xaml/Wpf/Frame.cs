/*
 * Wraps a WPF Frame, the navigation host, for automation. Source is read-only here, while the
 * navigation flags, navigation UI visibility, external-content sandboxing and journal ownership
 * are read and written through GetProperty and SetProperty, keyed by the static AutomationProperty
 * fields.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Frame : ContentControl
    {
		/// <summary>
		/// Source is typed as string, so the getter's cast expects a string value from GetProperty
		/// and passes null through.
		/// </summary>
		public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(string));
		public static AutomationProperty CanGoBackProperty = new AutomationProperty("CanGoBack", typeof(bool));
		public static AutomationProperty CanGoForwardProperty = new AutomationProperty("CanGoForward", typeof(bool));
		/// <summary>
		/// Both enum-typed keys, NavigationUIVisibility and JournalOwnership, name the WPF enums
		/// their getters cast to.
		/// </summary>
		public static AutomationProperty NavigationUIVisibilityProperty = new AutomationProperty("NavigationUIVisibility", typeof(NavigationUIVisibility));
		public static AutomationProperty SandboxExternalContentProperty = new AutomationProperty("SandboxExternalContent", typeof(bool));
		public static AutomationProperty JournalOwnershipProperty = new AutomationProperty("JournalOwnership", typeof(JournalOwnership));
		
        #region Default Methods, Properites and Constructors...
		public Frame() : base() {}
		/// <summary>
		/// Has no setter, so test code can read the current source but cannot assign one through
		/// this wrapper.
		/// </summary>
		public string Source
		{
			get { return (string)GetProperty(SourceProperty); }
		}
		public bool CanGoBack
		{
			get { return (bool)GetProperty(CanGoBackProperty); }
			set { SetProperty(CanGoBackProperty, value);}
		}
		public bool CanGoForward
		{
			get { return (bool)GetProperty(CanGoForwardProperty); }
			set { SetProperty(CanGoForwardProperty, value);}
		}
		public NavigationUIVisibility NavigationUIVisibility
		{
			get { return (NavigationUIVisibility)GetProperty(NavigationUIVisibilityProperty); }
			set { SetProperty(NavigationUIVisibilityProperty, value);}
		}
		public bool SandboxExternalContent
		{
			get { return (bool)GetProperty(SandboxExternalContentProperty); }
			set { SetProperty(SandboxExternalContentProperty, value);}
		}
		public JournalOwnership JournalOwnership
		{
			get { return (JournalOwnership)GetProperty(JournalOwnershipProperty); }
			set { SetProperty(JournalOwnershipProperty, value);}
		}
		/// <summary>
		/// Assembly-qualified PresentationFramework Frame type name.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.Frame, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
