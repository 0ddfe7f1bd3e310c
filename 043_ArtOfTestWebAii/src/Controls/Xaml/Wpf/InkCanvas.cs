/*
 * Wraps a WPF InkCanvas for automation. It exposes the background Brush and three editing-mode
 * properties as typed wrappers over GetProperty and SetProperty, each keyed by a static
 * AutomationProperty whose name matches the property.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class InkCanvas : WpfTestElement
    {
		/// <summary>
		/// Background is a Brush reference, so a null from GetProperty passes through the cast.
		/// </summary>
		public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
		/// <summary>
		/// ActiveEditingMode, EditingMode and EditingModeInverted all use the InkCanvasEditingMode
		/// enum, and each has its own key, so setting one does not touch the others in this class.
		/// </summary>
		public static AutomationProperty ActiveEditingModeProperty = new AutomationProperty("ActiveEditingMode", typeof(InkCanvasEditingMode));
		public static AutomationProperty EditingModeProperty = new AutomationProperty("EditingMode", typeof(InkCanvasEditingMode));
		public static AutomationProperty EditingModeInvertedProperty = new AutomationProperty("EditingModeInverted", typeof(InkCanvasEditingMode));
		
        #region Default Methods, Properites and Constructors...
		public InkCanvas() : base() {}
		public Brush Background
		{
			get { return (Brush)GetProperty(BackgroundProperty); }
			set { SetProperty(BackgroundProperty, value);}
		}
		public InkCanvasEditingMode ActiveEditingMode
		{
			get { return (InkCanvasEditingMode)GetProperty(ActiveEditingModeProperty); }
			set { SetProperty(ActiveEditingModeProperty, value);}
		}
		public InkCanvasEditingMode EditingMode
		{
			get { return (InkCanvasEditingMode)GetProperty(EditingModeProperty); }
			set { SetProperty(EditingModeProperty, value);}
		}
		public InkCanvasEditingMode EditingModeInverted
		{
			get { return (InkCanvasEditingMode)GetProperty(EditingModeInvertedProperty); }
			set { SetProperty(EditingModeInvertedProperty, value);}
		}
		/// <summary>
		/// Names the Controls namespace InkCanvas type.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.InkCanvas, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
