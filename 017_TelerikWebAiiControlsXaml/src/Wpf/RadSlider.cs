/*
 * Drives a slider control in UI tests. Its dependency properties are read through static
 * automation descriptors, and its template parts (tick bars, repeat-button handles, thumbs and
 * layout grids) are found by name on every access, with nothing cached. DragBy and DragToTick
 * choose a horizontal or vertical thumb from the Orientation property, then drag it along the
 * matching axis. DragToTick computes the offset from a tick's screen position. ClickOnPath turns
 * an offset into a screen point centred across the range or single-thumb layout grid. Increase and
 * Decrease click the drawn path inside the repeat-button handles a given number of times.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Drawing;
    using Orientation = ArtOfTest.WebAii.Silverlight.UI.Orientation;
    
    
    /// <summary>
    /// Telerik RadSlider control
    /// </summary>
    public class RadSlider : ArtOfTest.WebAii.Controls.Xaml.Wpf.RangeBase, IRadSlider {
        
        /// <summary>
        /// Each descriptor pairs a dependency property name with the type its value is unboxed to
        /// in the getters below. The two selection bounds are read as double.
        /// </summary>
        private static AutomationProperty selectionStartProperty = new AutomationProperty("SelectionStart", typeof(double));
        
        private static AutomationProperty selectionEndProperty = new AutomationProperty("SelectionEnd", typeof(double));
        
        /// <summary>
        /// Chooses which layout grid ClickOnPath uses to centre its click.
        /// </summary>
        private static AutomationProperty isSelectionRangeEnabledProperty = new AutomationProperty("IsSelectionRangeEnabled", typeof(bool));
        
        /// <summary>
        /// Chooses the axis for DragBy, DragToTick and ClickOnPath.
        /// </summary>
        private static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(ArtOfTest.WebAii.Silverlight.UI.Orientation));
        
        /// <summary>
        /// Read and written as double, like MaximumRangeSpan below.
        /// </summary>
        private static AutomationProperty minimumRangeSpanProperty = new AutomationProperty("MinimumRangeSpan", typeof(double));
        
        private static AutomationProperty maximumRangeSpanProperty = new AutomationProperty("MaximumRangeSpan", typeof(double));
        
        /// <summary>
        /// Initializes a new instance of the RadSlider class
        /// </summary>
        public RadSlider() {
        }
        
        /// <summary>
        /// Gets the left tickbar
        /// </summary>
        public RadTickBar LeftTickBar {
            get {
                // Looks up the part named TopTickBar, the same part TopTickBar returns.
                // DragThumbByY reads tick positions from it.
                return this.Find.ByName<RadTickBar>("TopTickBar");
            }
        }
        
        /// <summary>
        /// Gets the right tickbar
        /// </summary>
        public RadTickBar RightTickBar {
            get {
                // Looks up the part named BottomTickBar, the same part BottomTickBar returns.
                return this.Find.ByName<RadTickBar>("BottomTickBar");
            }
        }
        
        /// <summary>
        /// Gets the bottom tickbar
        /// </summary>
        public RadTickBar BottomTickBar {
            get {
                // A new lookup runs on each access, so the result reflects the template at call
                // time.
                return this.Find.ByName<RadTickBar>("BottomTickBar");
            }
        }
        
        /// <summary>
        /// Gets the top tickbar
        /// </summary>
        public RadTickBar TopTickBar {
            get {
                // DragThumbByX takes the tick positions for horizontal drags from this bar.
                return this.Find.ByName<RadTickBar>("TopTickBar");
            }
        }
        
        /// <summary>
        /// Gets the value of 'Orientation' dependency property from the Orientation type.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Orientation Orientation {
            get {
                // Only Horizontal is tested for explicitly in this class. Every other value takes
                // the vertical branches.
                return ((ArtOfTest.WebAii.Silverlight.UI.Orientation)(this.GetProperty(orientationProperty)));
            }
        }
        
        /// <summary>
        /// Gets the value of 'SelectionStart' dependency property from the double type.
        /// </summary>
        public double SelectionStart {
            get {
                // Unboxed to double as declared in its descriptor.
                return ((double)(this.GetProperty(selectionStartProperty)));
            }
        }
        
        /// <summary>
        /// Gets the value of 'SelectionEnd' dependency property from the double type.
        /// </summary>
        public double SelectionEnd {
            get {
                return ((double)(this.GetProperty(selectionEndProperty)));
            }
        }
        
        /// <summary>
        /// Gets the value of 'IsSelectionRangeEnabled' dependency property from the bool type.
        /// </summary>
        public bool IsSelectionRangeEnabled {
            get {
                // When true, ClickOnPath centres on a range template grid. Otherwise it centres on
                // a single-thumb template grid.
                return ((bool)(this.GetProperty(isSelectionRangeEnabledProperty)));
            }
        }
        
        /// <summary>
        /// Gets or sets the value of 'MinimumRangeSpan' dependency property from the double type.
        /// </summary>
        public double MinimumRangeSpan {
            get {
                return ((double)(this.GetProperty(minimumRangeSpanProperty)));
            }
            set {
                // Written back to the control through the automation bridge.
                this.SetProperty(minimumRangeSpanProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the value of 'MaximumRangeSpan' dependency property from the double type.
        /// </summary>
        public double MaximumRangeSpan {
            get {
                return ((double)(this.GetProperty(maximumRangeSpanProperty)));
            }
            set {
                // Written back the same way as MinimumRangeSpan.
                this.SetProperty(maximumRangeSpanProperty, value);
            }
        }
        
        /// <summary>
        /// Increase clicks the Path inside this handle whatever the Orientation.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton HorizontalIncreaseHandle {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton>("IncreaseButton");
            }
        }
        
        /// <summary>
        /// Decrease clicks the Path inside this handle whatever the Orientation.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton HorizontalDecreaseHandle {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton>("DecreaseButton");
            }
        }
        
        /// <summary>
        /// Used by DragBy and DragToTick for a single-thumb drag when Orientation is Horizontal.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb HorizontalSingleThumb {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("SingleThumbHost");
            }
        }
        
        /// <summary>
        /// The range thumbs are found by name, so their names must match the control template.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb HorizontalRangeStartThumb {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("RangeStartThumb");
            }
        }
        
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb HorizontalRangeEndThumb {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("RangeEndThumb");
            }
        }
        
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb HorizontalRangeMiddleThumb {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("RangeMiddleThumb");
            }
        }
        
        /// <summary>
        /// ClickOnPath takes the vertical centre of this grid when a selection range is enabled on
        /// a horizontal slider.
        /// </summary>
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid HorizontalRangeTemplate {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>("HorizontalRangeTemplate");
            }
        }
        
        /// <summary>
        /// ClickOnPath takes the vertical centre of this grid when no range is enabled on a
        /// horizontal slider.
        /// </summary>
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid HorizontalSingleThumbTemplate {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>("HorizontalSingleThumbTemplate");
            }
        }
        
        /// <summary>
        /// Looked up by its own name. Nothing else in this class calls it.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton VerticalIncreaseHandle {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton>("VerticalIncreaseHandle");
            }
        }
        
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton VerticalDecreaseHandle {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton>("VerticalDecreaseHandle");
            }
        }
        
        /// <summary>
        /// Looked up by the same name, SingleThumbHost, as HorizontalSingleThumb, so both return
        /// whatever element that name resolves to.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb VerticalSingleThumb {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("SingleThumbHost");
            }
        }
        
        /// <summary>
        /// Shares the name RangeStartThumb with the horizontal property. The same applies to the
        /// end and middle thumbs below.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb VerticalRangeStartThumb {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("RangeStartThumb");
            }
        }
        
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb VerticalRangeEndThumb {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("RangeEndThumb");
            }
        }
        
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb VerticalRangeMiddleThumb {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("RangeMiddleThumb");
            }
        }
        
        /// <summary>
        /// ClickOnPath takes the horizontal centre of this grid for a vertical slider with a range
        /// enabled.
        /// </summary>
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid VerticalRangeTemplate {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>("VerticalRangeTemplate");
            }
        }
        
        /// <summary>
        /// ClickOnPath takes the horizontal centre of this grid for a vertical slider without a
        /// range.
        /// </summary>
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid VerticalSingleThumbTemplate {
            get {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>("VerticalSingleThumbTemplate");
            }
        }
        
        /// <summary>
        /// Drags the specified thumb with a given offset
        /// </summary>
        /// <param name="thumbName">Thumb type</param>
        /// <param name="offset">
        /// Offset to drag the thumb. When orientation is horizontal, a positive value moves the thumb right, 
        /// a negative value moves - left. When orientation is vertical, a positive value moves the thumb down, 
        /// a negative value moves - up.
        /// </param>
        public void DragBy(ThumbName thumbName, int offset) {
            // A horizontal slider drags along X only, passing 0 for Y. The other branch drags
            // along Y only.
            if ((this.Orientation == ArtOfTest.WebAii.Silverlight.UI.Orientation.Horizontal)) {
                if ((thumbName == ThumbName.SingleThumb)) {
                    // Each call to the thumb property runs a fresh Find, so the thumb is located
                    // at drag time.
                    this.HorizontalSingleThumb.User.DragTo(offset, 0);
                }
                else if ((thumbName == ThumbName.StartThumb)) {
                    this.HorizontalRangeStartThumb.User.DragTo(offset, 0);
                }
                else if ((thumbName == ThumbName.MiddleThumb)) {
                    this.HorizontalRangeMiddleThumb.User.DragTo(offset, 0);
                }
                else if ((thumbName == ThumbName.EndThumb)) {
                    this.HorizontalRangeEndThumb.User.DragTo(offset, 0);
                }
                else {
                    // An unrecognised ThumbName only writes a console message. No drag happens and
                    // no exception is thrown.
                    Console.WriteLine("Invalid selection. Please select SingleThumb,StartThumb,MiddleThumb,EndThumb.");
                }
            }
            else {
                if ((thumbName == ThumbName.SingleThumb)) {
                    // Vertical drags pass offset as the Y delta, so a positive value moves the
                    // thumb down the screen.
                    this.VerticalSingleThumb.User.DragTo(0, offset);
                }
                else if ((thumbName == ThumbName.StartThumb)) {
                    this.VerticalRangeStartThumb.User.DragTo(0, offset);
                }
                else if ((thumbName == ThumbName.MiddleThumb)) {
                    this.VerticalRangeMiddleThumb.User.DragTo(0, offset);
                }
                else if ((thumbName == ThumbName.EndThumb)) {
                    this.VerticalRangeEndThumb.User.DragTo(0, offset);
                }
                else {
                    // Same console-only handling as the horizontal branch.
                    Console.WriteLine("Invalid selection. Please select SingleThumb,StartThumb,MiddleThumb,EndThumb.");
                }
            }
        }
        
        /// <summary>
        /// This method drags the specified thumb to the specified tick.
        /// </summary>
        /// <param name="thumbName">The name of the thumb.</param>
        /// <param name="tickIndex">The index of the tick to drag to.</param>
        public void DragToTick(ThumbName thumbName, int tickIndex) {
            // Chooses between DragThumbByX and DragThumbByY by orientation, then picks the thumb
            // from the name. An unknown name only prints a message.
            if ((this.Orientation == ArtOfTest.WebAii.Silverlight.UI.Orientation.Horizontal)) {
                if ((thumbName == ThumbName.SingleThumb)) {
                    // The helper computes the pixel offset from the tick's position, so the caller
                    // passes an index rather than a distance.
                    this.DragThumbByX(this.HorizontalSingleThumb, tickIndex);
                }
                else if ((thumbName == ThumbName.StartThumb)) {
                    this.DragThumbByX(this.HorizontalRangeStartThumb, tickIndex);
                }
                else if ((thumbName == ThumbName.MiddleThumb)) {
                    this.DragThumbByX(this.HorizontalRangeMiddleThumb, tickIndex);
                }
                else if ((thumbName == ThumbName.EndThumb)) {
                    this.DragThumbByX(this.HorizontalRangeEndThumb, tickIndex);
                }
                else {
                    Console.WriteLine("Invalid selection. Please select SingleThumb,StartThumb,MiddleThumb,EndThumb.");
                }
            }
            else {
                if ((thumbName == ThumbName.SingleThumb)) {
                    // The vertical path reads its ticks through LeftTickBar.
                    this.DragThumbByY(this.VerticalSingleThumb, tickIndex);
                }
                else if ((thumbName == ThumbName.StartThumb)) {
                    this.DragThumbByY(this.VerticalRangeStartThumb, tickIndex);
                }
                else if ((thumbName == ThumbName.MiddleThumb)) {
                    this.DragThumbByY(this.VerticalRangeMiddleThumb, tickIndex);
                }
                else if ((thumbName == ThumbName.EndThumb)) {
                    this.DragThumbByY(this.VerticalRangeEndThumb, tickIndex);
                }
                else {
                    // Reached only for a ThumbName outside the four handled values.
                    Console.WriteLine("Invalid selection. Please select SingleThumb,StartThumb,MiddleThumb,EndThumb.");
                }
            }
        }
        
        /// <summary>
        /// Clicks on a given offset from the start of the slider path.
        /// </summary>
        /// <param name="offsetFromStart">
        /// The offset from the start. For horizontal slider the offset is from the left. For 
        /// vertical slider the offset is measured from the bottom.
        /// </param>
        public void ClickOnPath(int offsetFromStart) {
            // Starts at (0,0). Each branch fills one coordinate from the offset and the other from
            // a template grid's centre.
            System.Drawing.Point point = default(System.Drawing.Point);
            if ((this.Orientation == ArtOfTest.WebAii.Silverlight.UI.Orientation.Horizontal)) {
                // Measured from the control's own left edge. For example, with Left=100 and
                // offsetFromStart=50, X becomes 150. An offset of 0 clicks on the left edge.
                point.X = (offsetFromStart + this.GetScreenRectangle().Left);
                if (this.IsSelectionRangeEnabled) {
                    // Centring on the range grid keeps the click inside the track height when a
                    // selection range is shown.
                    point.Y = UserInteractionHelper.GetCenterPoint(this.HorizontalRangeTemplate.GetScreenRectangle()).Y;
                    this.User.ClickPoint(MouseClickType.LeftClick, point);
                }
                else {
                    point.Y = UserInteractionHelper.GetCenterPoint(this.HorizontalSingleThumbTemplate.GetScreenRectangle()).Y;
                    this.User.ClickPoint(MouseClickType.LeftClick, point);
                }
            }
            else {
                // Measured upward from the bottom edge. For example, with Bottom=400 and
                // offsetFromStart=30, Y becomes 370.
                point.Y = (this.GetScreenRectangle().Bottom - offsetFromStart);
                if (this.IsSelectionRangeEnabled) {
                    // X is centred across the vertical range grid, so the click lands on the
                    // track.
                    point.X = UserInteractionHelper.GetCenterPoint(this.VerticalRangeTemplate.GetScreenRectangle()).X;
                    this.User.ClickPoint(MouseClickType.LeftClick, point);
                }
                else {
                    point.X = UserInteractionHelper.GetCenterPoint(this.VerticalSingleThumbTemplate.GetScreenRectangle()).X;
                    this.User.ClickPoint(MouseClickType.LeftClick, point);
                }
            }
        }
        
        public void Increase() {
            // A single click on the increase handle.
            this.Increase(1);
        }
        
        public void Increase(int numberOfClicks) {
            // A zero or negative count makes no clicks. Each pass runs new lookups for the handle
            // and its Path.
            for (int i = 0; (i < numberOfClicks); i = (i + 1)) {
                // The click targets the Path element inside the repeat button rather than the
                // button itself.
                this.HorizontalIncreaseHandle.Find.ByType("Path").User.Click(MouseClickType.LeftClick);
            }
        }
        
        public void Decrease() {
            // A single click on the decrease handle.
            this.Decrease(1);
        }
        
        public void Decrease(int numberOfClicks) {
            for (int i = 0; (i < numberOfClicks); i = (i + 1)) {
                // Same per-click lookup and Path targeting as Increase.
                this.HorizontalDecreaseHandle.Find.ByType("Path").User.Click(MouseClickType.LeftClick);
            }
        }
        
        private void DragThumbByX(ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb sliderHorizontalThumb, int tickIndex) {
            // Aligns left edges rather than centres. For example, if the tick's X is 300 and the
            // thumb's X is 220, the thumb is dragged 80 pixels right. An index outside the Ticks
            // list makes the List indexer throw ArgumentOutOfRangeException.
            int x = this.TopTickBar.Ticks[tickIndex].GetScreenRectangle().X;
            int xOffset = (x - sliderHorizontalThumb.GetScreenRectangle().X);
            sliderHorizontalThumb.User.DragTo(xOffset, 0);
        }
        
        private void DragThumbByY(ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb sliderVerticalThumb, int tickIndex) {
            // Same calculation on the Y axis using LeftTickBar's ticks. For example, a tick at
            // Y=150 and a thumb at Y=210 give a drag of -60, moving the thumb up.
            int y = this.LeftTickBar.Ticks[tickIndex].GetScreenRectangle().Y;
            int yOffset = (y - sliderVerticalThumb.GetScreenRectangle().Y);
            sliderVerticalThumb.User.DragTo(0, yOffset);
        }
    }
}
