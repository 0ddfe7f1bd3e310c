/*
 * Wraps a WPF MediaElement for automation with a read-only Source and settable volume, balance,
 * mute, scrubbing, loaded and unloaded behavior, and stretch settings. Each property pairs with a
 * static AutomationProperty whose name matches it. Getters pass that key to GetProperty and cast
 * the result, and setters pass the key and value to SetProperty.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class MediaElement : WpfTestElement
    {
		/// <summary>
		/// Source is typed as string and the property has no setter, so test code reads it but
		/// cannot assign a new source through this wrapper.
		/// </summary>
		public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(string));
		/// <summary>
		/// Volume and Balance are doubles passed to SetProperty unchecked; this class applies no
		/// range.
		/// </summary>
		public static AutomationProperty VolumeProperty = new AutomationProperty("Volume", typeof(double));
		public static AutomationProperty BalanceProperty = new AutomationProperty("Balance", typeof(double));
		public static AutomationProperty IsMutedProperty = new AutomationProperty("IsMuted", typeof(bool));
		public static AutomationProperty ScrubbingEnabledProperty = new AutomationProperty("ScrubbingEnabled", typeof(bool));
		/// <summary>
		/// Both behavior keys share the MediaState enum, with separate keys for the unloaded and
		/// loaded cases.
		/// </summary>
		public static AutomationProperty UnloadedBehaviorProperty = new AutomationProperty("UnloadedBehavior", typeof(MediaState));
		public static AutomationProperty LoadedBehaviorProperty = new AutomationProperty("LoadedBehavior", typeof(MediaState));
		/// <summary>
		/// Same key names and enum types as on Image, but these are separate static fields
		/// belonging to MediaElement.
		/// </summary>
		public static AutomationProperty StretchProperty = new AutomationProperty("Stretch", typeof(Stretch));
		public static AutomationProperty StretchDirectionProperty = new AutomationProperty("StretchDirection", typeof(StretchDirection));
		
        #region Default Methods, Properites and Constructors...
		public MediaElement() : base() {}
		public string Source
		{
			get { return (string)GetProperty(SourceProperty); }
		}
		public double Volume
		{
			get { return (double)GetProperty(VolumeProperty); }
			set { SetProperty(VolumeProperty, value);}
		}
		public double Balance
		{
			get { return (double)GetProperty(BalanceProperty); }
			set { SetProperty(BalanceProperty, value);}
		}
		public bool IsMuted
		{
			get { return (bool)GetProperty(IsMutedProperty); }
			set { SetProperty(IsMutedProperty, value);}
		}
		public bool ScrubbingEnabled
		{
			get { return (bool)GetProperty(ScrubbingEnabledProperty); }
			set { SetProperty(ScrubbingEnabledProperty, value);}
		}
		public MediaState UnloadedBehavior
		{
			get { return (MediaState)GetProperty(UnloadedBehaviorProperty); }
			set { SetProperty(UnloadedBehaviorProperty, value);}
		}
		public MediaState LoadedBehavior
		{
			get { return (MediaState)GetProperty(LoadedBehaviorProperty); }
			set { SetProperty(LoadedBehaviorProperty, value);}
		}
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
		/// <summary>
		/// Names the Controls namespace MediaElement type.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.MediaElement, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
