/*
 * Wraps a WPF Image for automation directly on WpfTestElement. It exposes ImageSource, Stretch and
 * StretchDirection as typed wrappers over GetProperty and SetProperty, each under its own static
 * AutomationProperty key.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Image : WpfTestElement
    {
		/// <summary>
		/// Unlike the string-typed Source on Frame and MediaElement, this key is typed as
		/// ImageSource, and the property has a setter.
		/// </summary>
		public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(ImageSource));
		public static AutomationProperty StretchProperty = new AutomationProperty("Stretch", typeof(Stretch));
		public static AutomationProperty StretchDirectionProperty = new AutomationProperty("StretchDirection", typeof(StretchDirection));
		
        #region Default Methods, Properites and Constructors...
		public Image() : base() {}
		public ImageSource Source
		{
			get { return (ImageSource)GetProperty(SourceProperty); }
			set { SetProperty(SourceProperty, value);}
		}
		/// <summary>
		/// Stretch and StretchDirection are enum-typed, so their getters unbox and throw on a null
		/// result.
		/// </summary>
		public Stretch Stretch
		{
			get { return (Stretch)GetProperty(StretchProperty); }
			set { SetProperty(StretchProperty, value);}
		}
		public StretchDirection StretchDirection
		{
			get { return (StretchDirection)GetProperty(StretchDirectionProperty); }
			set { SetProperty(StretchDirectionProperty, value);}
		}
		public override string GetRealType()
		{
			return "System.Windows.Controls.Image, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
