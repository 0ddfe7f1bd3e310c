/*
 * Wraps a WPF GridSplitter for automation. It derives from Thumb, so IsDragging is inherited. It
 * adds the resize direction and behavior enums, the preview flag and the keyboard and drag step
 * sizes, each a typed wrapper over GetProperty and SetProperty with its own static
 * AutomationProperty key.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class GridSplitter : Thumb
    {
		/// <summary>
		/// Both keys are typed as the WPF GridResizeDirection and GridResizeBehavior enums, which
		/// the getters cast to.
		/// </summary>
		public static AutomationProperty ResizeDirectionProperty = new AutomationProperty("ResizeDirection", typeof(GridResizeDirection));
		public static AutomationProperty ResizeBehaviorProperty = new AutomationProperty("ResizeBehavior", typeof(GridResizeBehavior));
		public static AutomationProperty ShowsPreviewProperty = new AutomationProperty("ShowsPreview", typeof(bool));
		/// <summary>
		/// The step sizes are doubles passed to SetProperty as given, with no range check in this
		/// class.
		/// </summary>
		public static AutomationProperty KeyboardIncrementProperty = new AutomationProperty("KeyboardIncrement", typeof(double));
		public static AutomationProperty DragIncrementProperty = new AutomationProperty("DragIncrement", typeof(double));
		
        #region Default Methods, Properites and Constructors...
		public GridSplitter() : base() {}
		public GridResizeDirection ResizeDirection
		{
			get { return (GridResizeDirection)GetProperty(ResizeDirectionProperty); }
			set { SetProperty(ResizeDirectionProperty, value);}
		}
		public GridResizeBehavior ResizeBehavior
		{
			get { return (GridResizeBehavior)GetProperty(ResizeBehaviorProperty); }
			set { SetProperty(ResizeBehaviorProperty, value);}
		}
		public bool ShowsPreview
		{
			get { return (bool)GetProperty(ShowsPreviewProperty); }
			set { SetProperty(ShowsPreviewProperty, value);}
		}
		public double KeyboardIncrement
		{
			get { return (double)GetProperty(KeyboardIncrementProperty); }
			set { SetProperty(KeyboardIncrementProperty, value);}
		}
		public double DragIncrement
		{
			get { return (double)GetProperty(DragIncrementProperty); }
			set { SetProperty(DragIncrementProperty, value);}
		}
		/// <summary>
		/// Names the Controls namespace type, unlike Thumb, which names Primitives.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.GridSplitter, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
