using System;
using System.Linq;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Core = ArtOfTest.WebAii.Core;
using Silverlight = ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Automation wrapper over a slider with single or range selection. Every handle and thumb is
    /// looked up by template part name on each access, so a template that renames a part makes the
    /// matching property fail to resolve.
    /// </summary>
    public class RadSlider : RangeBase, IRadSlider
    {
        static AutomationProperty selectionStartProperty = new AutomationProperty("SelectionStart", typeof(double));
        static AutomationProperty selectionEndProperty = new AutomationProperty("SelectionEnd", typeof(double));
        static AutomationProperty isSelectionRangeEnabledProperty = new AutomationProperty("IsSelectionRangeEnabled", typeof(bool));
        static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(Orientation));
        static AutomationProperty minimumRangeSpanProperty = new AutomationProperty("MinimumRangeSpan", typeof(System.Double));
        static AutomationProperty maximumRangeSpanProperty = new AutomationProperty("MaximumRangeSpan", typeof(System.Double));
        /// <summary>
        /// Constructor
        /// This is the internal constructor called by WebAii
        /// </summary>
        public RadSlider()
        {

        }

		#region Properties
        /// <summary>
        /// Gets RadTickBar on the left side of the slider and represents same
        /// object with TopTickBar.
        /// </summary>
		public RadTickBar LeftTickBar
		{
			get
			{
                // "Left" maps to the "TopTickBar" part, so LeftTickBar and TopTickBar always
                // return the same element.
                return this.Find.ByName<RadTickBar>("TopTickBar");
			}
		}

		/// <summary>
		/// Gets RadTickBar on the right side of the slider and represents same
		/// object with BottomTickBar.
		/// </summary>
		public RadTickBar RightTickBar
		{
			get
			{
                // "Right" maps to the "BottomTickBar" part, the same element BottomTickBar
                // returns.
                return this.Find.ByName<RadTickBar>("BottomTickBar");
			}
		}

        /// <summary>
        /// Gets RadTickBar on the bottom side of the slider and represents same
        /// object with RightTickBar.
        /// </summary>
        public RadTickBar BottomTickBar
        {
            get
            {
                return this.Find.ByName<RadTickBar>("BottomTickBar");
            }
        }

        /// <summary>
        /// Gets RadTickBar on the top side of the slider and represents same
        /// object with LeftTickBar.
        /// </summary>
        public RadTickBar TopTickBar
        {
            get
            {
                return this.Find.ByName<RadTickBar>("TopTickBar");
            }
        }

        #region AutomationProperties Mapping

        /// <summary>
        /// Gets the Orientation of the slider.
        /// </summary>
        public Orientation Orientation
        {
            get {
                return (Orientation)GetProperty(orientationProperty);
            }
        }

        /// <summary>
        /// Gets the selection start position of the slider.
        /// </summary>
        public double SelectionStart
        {
            get {
                return (double)GetProperty(selectionStartProperty);
            }
        }

        /// <summary>
        /// Gets the selection end position of the slider.
        /// </summary>
        public double SelectionEnd
        {
            get {
                return (double)GetProperty(selectionEndProperty);
            }
        }

        /// <summary>
        /// Gets whether the selection is enabled or not.
        /// </summary>
        public Boolean IsSelectionRangeEnabled
        {
            get {
                return (bool)(GetProperty(isSelectionRangeEnabledProperty));
            }
        }

        /// <summary>
        /// Gets or sets the MinimumRangeSpan of the slider in pixel.
        /// </summary>
        public double MinimumRangeSpan
        {
            get {
                return (double)GetProperty(minimumRangeSpanProperty);
            }
            set {
                SetProperty(minimumRangeSpanProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the MaximumRangeSpan of the slider in pixel.
        /// </summary>
        public double MaximumRangeSpan
        {
            get {
                return (double)GetProperty(maximumRangeSpanProperty);
            }
            set {
                SetProperty(maximumRangeSpanProperty, value);
            }
        }

        #endregion

        #region AutomationObjects

        /// <summary>
        /// Gets RepeatButton which represents the increase handle when slider orientation is horizontal.
        /// </summary>
        public RepeatButton HorizontalIncreaseHandle
        {
            // The horizontal handles use the generic part names "IncreaseButton" and
            // "DecreaseButton", while the vertical ones use "VerticalIncreaseHandle" and
            // "VerticalDecreaseHandle".
            get { return this.Find.ByName<RepeatButton>("IncreaseButton"); }
        }

        /// <summary>
        /// Gets RepeatButton which represents the decrease handle when slider orientation is horizontal.
        /// </summary>
        public RepeatButton HorizontalDecreaseHandle
        {
            get { return this.Find.ByName<RepeatButton>("DecreaseButton"); }
        }
                
        /// <summary>
        /// Gets Thumb which generates single selection when selectionmode is single and
        /// orientation is horizontal.
        /// </summary>
        public Thumb HorizontalSingleThumb
        {
            get { return this.Find.ByName<Thumb>("SingleThumbHost"); }
        }

        /// <summary>
        /// Gets Thumb which represents the left region of double selection of crossed or not
        /// crossed type when selectionmode is range and orientation is horizontal.
        /// </summary>
        public Thumb HorizontalRangeStartThumb
        {
            get { return this.Find.ByName<Thumb>("RangeStartThumb"); }
        }

        /// <summary>
        /// Gets Thumb which represents the right region of double selection of crossed or not
        /// crossed type when selectionmode is range and orientation is horizontal.
        /// </summary>
        public Thumb HorizontalRangeEndThumb
        {
            get { return this.Find.ByName<Thumb>("RangeEndThumb"); }
        }

        /// <summary>
        /// Gets Thumb which represents the middle region of non-crossed selection double selection type
        /// when selectionmode is range and orientation is horizontal. 
        /// </summary>
        public Thumb HorizontalRangeMiddleThumb
        {
            get { return this.Find.ByName<Thumb>("RangeMiddleThumb"); }
        }
        
        /// <summary>
        /// Gets Grid which represents the RangeTemplate track when slider orientation is horizontal.
        /// </summary>
        private Grid HorizontalRangeTemplate
        {
            get { return this.Find.ByName<Grid>("HorizontalRangeTemplate"); }
        }

        /// <summary>
        /// Gets Grid which represents the SingleThumbTemplate track when slider orientation is horizontal.
        /// </summary>
        private Grid HorizontalSingleThumbTemplate
        {
            get { return this.Find.ByName<Grid>("HorizontalSingleThumbTemplate"); }
        }

        /// <summary>
        /// Gets RepeatButton which represents the increase handle when slider orientation is vertical.
        /// </summary>
        public RepeatButton VerticalIncreaseHandle
        {
            get { return this.Find.ByName<RepeatButton>("VerticalIncreaseHandle"); }
        }

        /// <summary>
        /// Gets RepeatButton which represents the decrease handle when slider orientation is vertical.
        /// </summary>
        public RepeatButton VerticalDecreaseHandle
        {
            get { return this.Find.ByName<RepeatButton>("VerticalDecreaseHandle"); }
        }

        /// <summary>
        /// Gets Thumb which generates single selection when selectionmode is single and
        /// orientation is vertical.
        /// </summary>
        public Thumb VerticalSingleThumb
        {
            // Same part name as HorizontalSingleThumb, so both orientations resolve to the same
            // "SingleThumbHost" element.
            get { return this.Find.ByName<Thumb>("SingleThumbHost"); }
        }

        /// <summary>
        /// Gets Thumb which represents one of the selections in crossed or not crossed range type
        /// when selectionmode is range and orientation is vertical.
        /// </summary>
        public Thumb VerticalRangeStartThumb
        {
            get { return this.Find.ByName<Thumb>("RangeStartThumb"); }
        }

        /// <summary>
        /// Gets Thumb which represents one of the selections in crossed or not crossed range type
        /// when selectionmode is range and orientation is vertical.
        /// </summary>
        public Thumb VerticalRangeEndThumb
        {
            get { return this.Find.ByName<Thumb>("RangeEndThumb"); }
        }

        /// <summary>
        /// Gets Thumb which represents the third selection (middle one) in non-crossed range type
        /// when selectionmode is range and orientation is vertical. 
        /// </summary>
        public Thumb VerticalRangeMiddleThumb
        {
            get { return this.Find.ByName<Thumb>("RangeMiddleThumb"); }
        }


        /// <summary>
        /// Gets Grid which represents the RangeTemplate track when slider orientation is vertical.
        /// </summary>
        private Grid VerticalRangeTemplate
        {
            get { return this.Find.ByName<Grid>("VerticalRangeTemplate"); }
        }

        /// <summary>
        /// Gets Grid which represents the SingleThumbTemplate track when slider orientation is vertical.
        /// </summary>
        private Grid VerticalSingleThumbTemplate
        {
            get { return this.Find.ByName<Grid>("VerticalSingleThumbTemplate"); }
        }

        #endregion
		#endregion

        #region Drag Element Methods

        /// <summary>
        /// This methods is used to drag \ move thumbs in specified orientation.
        /// </summary>
        /// <param name="thumbName">Thumb to be dragged.</param>
        /// <param name="offset">The offset of drag.</param>
        public void DragBy(ThumbName thumbName, int offset)
        {
            // The slider's Orientation is read from the application on every call. Horizontal
            // moves along X only and every other value moves along Y only.
            if (Orientation == Silverlight.UI.Orientation.Horizontal)
            {                                
                switch (thumbName)
                {
                    case ThumbName.SingleThumb:
                        // The offset is passed straight to DragTo as the movement along the
                        // slider's axis, with zero on the other axis.
                        HorizontalSingleThumb.User.DragTo(offset, 0);
                        break;
                    case ThumbName.StartThumb:
                        HorizontalRangeStartThumb.User.DragTo(offset, 0);
                        break;
                    case ThumbName.MiddleThumb:
                        HorizontalRangeMiddleThumb.User.DragTo(offset, 0);
                        break;
                    case ThumbName.EndThumb:
                        HorizontalRangeEndThumb.User.DragTo(offset, 0);
                        break;
                    // An unrecognised thumb name only writes to the console and drags nothing, so
                    // the test carries on without an exception.
                    default:
                        Console.WriteLine("Invalid selection. Please select SingleThumb,StartThumb,MiddleThumb,EndThumb.");
                        break;
                }
            }
            else
            {
                switch (thumbName)
                {
                    case ThumbName.SingleThumb:
                        VerticalSingleThumb.User.DragTo(0, offset);
                        break;
                    case ThumbName.StartThumb:
                        VerticalRangeStartThumb.User.DragTo(0, offset);
                        break;
                    case ThumbName.MiddleThumb:
                        VerticalRangeMiddleThumb.User.DragTo(0, offset);
                        break;
                    case ThumbName.EndThumb:
                        VerticalRangeEndThumb.User.DragTo(0, offset);
                        break;
                    default:
                        Console.WriteLine("Invalid selection. Please select SingleThumb,StartThumb,MiddleThumb,EndThumb.");
                        break;
                }
            }
        }

        /// <summary>
        /// This methods is used to drag \ move thumbs to specific tick index in specified orientation.
        /// </summary>
        /// <param name="thumbName">Thumb to be dragged.</param>
        /// <param name="tickIndex">Tick index to be dragged to.</param>
        public void DragToTick(ThumbName thumbName, int tickIndex)
        {
            if (Orientation == Silverlight.UI.Orientation.Horizontal)
            {
                
                switch (thumbName)
                {
                    case ThumbName.SingleThumb:
                        // DragToTick goes through DragThumbByX or DragThumbByY, which turn a tick
                        // index into a pixel offset before dragging.
                        DragThumbByX(HorizontalSingleThumb, tickIndex);
                        break;
                    case ThumbName.StartThumb:
                        DragThumbByX(HorizontalRangeStartThumb, tickIndex);
                        break;
                    case ThumbName.MiddleThumb:
                        DragThumbByX(HorizontalRangeMiddleThumb, tickIndex);
                        break;
                    case ThumbName.EndThumb:
                        DragThumbByX(HorizontalRangeEndThumb, tickIndex);
                        break;
                    default:
                        Console.WriteLine("Invalid selection. Please select SingleThumb,StartThumb,MiddleThumb,EndThumb.");
                        break;
                }
            }
            else
            {
                switch (thumbName)
                {
                    case ThumbName.SingleThumb:
                        DragThumbByY(VerticalSingleThumb, tickIndex);
                        break;
                    case ThumbName.StartThumb:
                        DragThumbByY(VerticalRangeStartThumb, tickIndex);
                        break;
                    case ThumbName.MiddleThumb:
                        DragThumbByY(VerticalRangeMiddleThumb, tickIndex);
                        break;
                    case ThumbName.EndThumb:
                        DragThumbByY(VerticalRangeEndThumb, tickIndex);
                        break;
                    default:
                        Console.WriteLine("Invalid selection. Please select SingleThumb,StartThumb,MiddleThumb,EndThumb.");
                        break;
                }
            }
        }

        /// <summary>
        /// This method is used to click to the slider path at specific xy position offset from the start of it.
        /// </summary>        
        /// <param name="offsetFromStart">Offset positions from ther start (bottom when orientation is vertical, left when orientation is horizontal) of the path.</param>
        public void ClickOnPath(int offsetFromStart)
        {
            // Builds an absolute screen point. One coordinate comes from offsetFromStart and the
            // other from the centre of the visible track template.
            System.Drawing.Point point = new System.Drawing.Point();

            if (Orientation == Silverlight.UI.Orientation.Horizontal)
            {
                // Horizontal offsets are measured from the slider's left edge. For example, with
                // Left = 200 and an offset of 30, the click lands at X = 230.
                point.X = offsetFromStart + GetScreenRectangle().Left;
                // The range and single-thumb modes use different track templates, so the
                // cross-axis centre is read from the one that is currently shown.
                if (IsSelectionRangeEnabled)
                {                    
                    point.Y = UserInteractionHelper.GetCenterPoint(HorizontalRangeTemplate.GetScreenRectangle()).Y;
                    User.ClickPoint(Core.MouseClickType.LeftClick, point);
                }
                else
                {                    
                    point.Y = UserInteractionHelper.GetCenterPoint(HorizontalSingleThumbTemplate.GetScreenRectangle()).Y;
                    User.ClickPoint(Core.MouseClickType.LeftClick, point);                 
                }
            }
            else
            {
                // Vertical offsets are measured upward from the bottom edge. For example, with
                // Bottom = 500 and an offset of 30, the click lands at Y = 470.
                point.Y = GetScreenRectangle().Bottom - offsetFromStart;
                if (IsSelectionRangeEnabled)
                {                    
                    point.X = UserInteractionHelper.GetCenterPoint(VerticalRangeTemplate.GetScreenRectangle()).X;
                    User.ClickPoint(Core.MouseClickType.LeftClick, point);                    
                }
                else
                {                    
                    point.X = UserInteractionHelper.GetCenterPoint(VerticalSingleThumbTemplate.GetScreenRectangle()).X;
                    User.ClickPoint(Core.MouseClickType.LeftClick, point);                  
                }
            }
        }

        /// <summary>
        /// This method is used to increase slider value by one click.
        /// </summary>
        public void Increase()
        {
            Increase(1);
        }
        
        /// <summary>
        /// This method is used to increase slider value by specified number of click.
        /// </summary>
        /// <param name="numberOfClicks"></param>
        public void Increase(int numberOfClicks)
        {
            // Each click is one separate mouse click on the handle. A count of zero or less
            // performs no clicks.
            if (Orientation == Silverlight.UI.Orientation.Horizontal)
            {
                for (int i = 0; i < numberOfClicks; i++)
                {
                    HorizontalIncreaseHandle.User.Click(Core.MouseClickType.LeftClick);
                }
            }
            else
            {
                for (int i = 0; i < numberOfClicks; i++)
                {
                    VerticalIncreaseHandle.User.Click(Core.MouseClickType.LeftClick);
                }
            }
        }

        /// <summary>
        /// This method is used to decrease slider value by one click.
        /// </summary>
        public void Decrease()
        {
            Decrease(1);
        }
        
        /// <summary>
        /// This method is used to decrease slider value by specified number of click.
        /// </summary>
        /// <param name="numberOfClicks"></param>
        public void Decrease(int numberOfClicks)
        {
            if (Orientation == Silverlight.UI.Orientation.Horizontal)
            {
                for (int i = 0; i < numberOfClicks; i++)
                {
                    HorizontalDecreaseHandle.User.Click(Core.MouseClickType.LeftClick);
                }
            }
            else
            {
                for (int i = 0; i < numberOfClicks; i++)
                {
                    VerticalDecreaseHandle.User.Click(Core.MouseClickType.LeftClick);
                }
            }
        }

        /// <summary>
        /// Private method of DragToTickByX which uses screen rectangle property to start dragging.
        /// </summary>
        /// <param name="sliderHorizontalThumb"></param>
        /// <param name="tickIndex"></param>
        void DragThumbByX(Thumb sliderHorizontalThumb, int tickIndex)
        {            
            // Horizontal ticks are read from TopTickBar, so that tick bar must exist in the
            // template. An index outside Ticks throws.
            int xValueOfTickCenter = TopTickBar.Ticks[tickIndex].GetScreenRectangle().X; 

            // The drag distance is the difference between the tick's left edge and the thumb's
            // left edge. For example, a tick at X = 340 and a thumb at X = 300 gives a drag of
            // +40.
            sliderHorizontalThumb.User.DragTo(xValueOfTickCenter - sliderHorizontalThumb.GetScreenRectangle().X, 0);
        }

        /// <summary>
        /// Private method of DragToTickByY which uses screen rectangle property to start dragging.
        /// </summary>
        /// <param name="sliderVerticalThumb"></param>
        /// <param name="tickIndex"></param>
        void DragThumbByY(Thumb sliderVerticalThumb, int tickIndex)
        {            
            // Vertical ticks are read from LeftTickBar, which is the same "TopTickBar" part that
            // the horizontal path uses.
            int yValueOfTickCenter = LeftTickBar.Ticks[tickIndex].GetScreenRectangle().Y;

            // The drag distance is the difference between the top edges. For example, a tick at Y
            // = 120 and a thumb at Y = 180 gives a drag of -60, which moves the thumb up.
            sliderVerticalThumb.User.DragTo(0, yValueOfTickCenter - sliderVerticalThumb.GetScreenRectangle().Y);
        }

        #endregion        
    }
}
