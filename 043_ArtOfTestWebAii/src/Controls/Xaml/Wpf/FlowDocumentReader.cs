/*
 * Wraps a WPF FlowDocumentReader for automation with typed properties over viewing mode, page
 * navigation, the find and print switches, the hosted FlowDocument and zoom. Each property pairs
 * with one static AutomationProperty whose name string matches the property name. The getter hands
 * that key to GetProperty and casts the result, and the setter passes the key and value to
 * SetProperty. The class keeps no instance fields, so every access goes through those base-class
 * calls.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Windows.Documents;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class FlowDocumentReader : Control
    {
		/// <summary>
		/// Key for the reader's display mode, typed as the WPF FlowDocumentReaderViewingMode enum
		/// so the getter's cast yields that enum.
		/// </summary>
		public static AutomationProperty ViewingModeProperty = new AutomationProperty("ViewingMode", typeof(FlowDocumentReaderViewingMode));
		/// <summary>
		/// Flags for the page, two-page and scroll views; like every bool here, a null from
		/// GetProperty would make the unboxing cast in the getter throw.
		/// </summary>
		public static AutomationProperty IsPageViewEnabledProperty = new AutomationProperty("IsPageViewEnabled", typeof(bool));
		public static AutomationProperty IsTwoPageViewEnabledProperty = new AutomationProperty("IsTwoPageViewEnabled", typeof(bool));
		public static AutomationProperty IsScrollViewEnabledProperty = new AutomationProperty("IsScrollViewEnabled", typeof(bool));
		/// <summary>
		/// PageCount and PageNumber are int keys, and both get setters here like every other
		/// property in the class.
		/// </summary>
		public static AutomationProperty PageCountProperty = new AutomationProperty("PageCount", typeof(int));
		public static AutomationProperty PageNumberProperty = new AutomationProperty("PageNumber", typeof(int));
		/// <summary>
		/// Bool keys for whether paging back or forward is possible, read through the same
		/// cast-and-unbox path.
		/// </summary>
		public static AutomationProperty CanGoToPreviousPageProperty = new AutomationProperty("CanGoToPreviousPage", typeof(bool));
		public static AutomationProperty CanGoToNextPageProperty = new AutomationProperty("CanGoToNextPage", typeof(bool));
		/// <summary>
		/// Switches for the reader's find and print features.
		/// </summary>
		public static AutomationProperty IsFindEnabledProperty = new AutomationProperty("IsFindEnabled", typeof(bool));
		public static AutomationProperty IsPrintEnabledProperty = new AutomationProperty("IsPrintEnabled", typeof(bool));
		/// <summary>
		/// Key for the hosted document, typed as the WPF FlowDocument class, so the getter does a
		/// reference cast rather than an unbox, and a null result passes through as null.
		/// </summary>
		public static AutomationProperty DocumentProperty = new AutomationProperty("Document", typeof(FlowDocument));
		/// <summary>
		/// Zoom and its bounds and step are doubles; this class does not check that Zoom stays
		/// between MinZoom and MaxZoom, it passes values straight to SetProperty.
		/// </summary>
		public static AutomationProperty ZoomProperty = new AutomationProperty("Zoom", typeof(double));
		public static AutomationProperty MaxZoomProperty = new AutomationProperty("MaxZoom", typeof(double));
		public static AutomationProperty MinZoomProperty = new AutomationProperty("MinZoom", typeof(double));
		public static AutomationProperty ZoomIncrementProperty = new AutomationProperty("ZoomIncrement", typeof(double));
		/// <summary>
		/// Bool keys reporting whether zoom can be raised or lowered further.
		/// </summary>
		public static AutomationProperty CanIncreaseZoomProperty = new AutomationProperty("CanIncreaseZoom", typeof(bool));
		public static AutomationProperty CanDecreaseZoomProperty = new AutomationProperty("CanDecreaseZoom", typeof(bool));
		
        #region Default Methods, Properites and Constructors...
		public FlowDocumentReader() : base() {}
		/// <summary>
		/// The getter casts to the enum; a value of another boxed type would throw
		/// InvalidCastException.
		/// </summary>
		public FlowDocumentReaderViewingMode ViewingMode
		{
			get { return (FlowDocumentReaderViewingMode)GetProperty(ViewingModeProperty); }
			set { SetProperty(ViewingModeProperty, value);}
		}
		public bool IsPageViewEnabled
		{
			get { return (bool)GetProperty(IsPageViewEnabledProperty); }
			set { SetProperty(IsPageViewEnabledProperty, value);}
		}
		public bool IsTwoPageViewEnabled
		{
			get { return (bool)GetProperty(IsTwoPageViewEnabledProperty); }
			set { SetProperty(IsTwoPageViewEnabledProperty, value);}
		}
		public bool IsScrollViewEnabled
		{
			get { return (bool)GetProperty(IsScrollViewEnabledProperty); }
			set { SetProperty(IsScrollViewEnabledProperty, value);}
		}
		public int PageCount
		{
			get { return (int)GetProperty(PageCountProperty); }
			set { SetProperty(PageCountProperty, value);}
		}
		public int PageNumber
		{
			get { return (int)GetProperty(PageNumberProperty); }
			set { SetProperty(PageNumberProperty, value);}
		}
		public bool CanGoToPreviousPage
		{
			get { return (bool)GetProperty(CanGoToPreviousPageProperty); }
			set { SetProperty(CanGoToPreviousPageProperty, value);}
		}
		public bool CanGoToNextPage
		{
			get { return (bool)GetProperty(CanGoToNextPageProperty); }
			set { SetProperty(CanGoToNextPageProperty, value);}
		}
		public bool IsFindEnabled
		{
			get { return (bool)GetProperty(IsFindEnabledProperty); }
			set { SetProperty(IsFindEnabledProperty, value);}
		}
		public bool IsPrintEnabled
		{
			get { return (bool)GetProperty(IsPrintEnabledProperty); }
			set { SetProperty(IsPrintEnabledProperty, value);}
		}
		public FlowDocument Document
		{
			get { return (FlowDocument)GetProperty(DocumentProperty); }
			set { SetProperty(DocumentProperty, value);}
		}
		public double Zoom
		{
			get { return (double)GetProperty(ZoomProperty); }
			set { SetProperty(ZoomProperty, value);}
		}
		public double MaxZoom
		{
			get { return (double)GetProperty(MaxZoomProperty); }
			set { SetProperty(MaxZoomProperty, value);}
		}
		public double MinZoom
		{
			get { return (double)GetProperty(MinZoomProperty); }
			set { SetProperty(MinZoomProperty, value);}
		}
		public double ZoomIncrement
		{
			get { return (double)GetProperty(ZoomIncrementProperty); }
			set { SetProperty(ZoomIncrementProperty, value);}
		}
		public bool CanIncreaseZoom
		{
			get { return (bool)GetProperty(CanIncreaseZoomProperty); }
			set { SetProperty(CanIncreaseZoomProperty, value);}
		}
		public bool CanDecreaseZoom
		{
			get { return (bool)GetProperty(CanDecreaseZoomProperty); }
			set { SetProperty(CanDecreaseZoomProperty, value);}
		}
		/// <summary>
		/// Names the PresentationFramework FlowDocumentReader type in assembly-qualified form.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.FlowDocumentReader, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
