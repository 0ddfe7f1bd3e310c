/*
 * Wraps one area element of a chart and reads its geometry, fill color and label. AssignReference
 * binds the wrapper and then snapshots the fill of the PART_AreaRectangle child and the four start
 * and end automation properties into fields. Color, StartPoint and EndPoint return those
 * snapshots, while StartPointX and its siblings read or write the live property on each call.
 * LabelText and SeriesIndex walk up to the ChartPanel ancestor to find this area's series and work
 * out which entry of the shared LabelsPanel belongs to it.
 */
namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region Using

    using System;
    using System.Linq;    
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using UI = ArtOfTest.WebAii.Silverlight.UI;

    #endregion    

    /// <summary> Area series element</summary>
    public class ChartSeriesArea : ContentControl
    {
        #region ctr
        private static AutomationProperty startPointXProperty = new AutomationProperty("StartPointX", typeof(double));
        private static AutomationProperty startPointYProperty = new AutomationProperty("StartPointY", typeof(double));
        private static AutomationProperty endPointXProperty = new AutomationProperty("EndPointX", typeof(double));
        private static AutomationProperty endPointYProperty = new AutomationProperty("EndPointY", typeof(double));

        private UI.Color color;
        UI.Point startPoint;
        UI.Point endPoint;

        /// <summary>!internal!  Do not use! It is used by WebAii framework internally.</summary>
        public ChartSeriesArea()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// text of the label that belongs to this area item
        /// </summary>
        public virtual string LabelText { get {

            // The labels of all series sit in one LabelsPanel, so the label index is an offset
            // past the items of every earlier series.
            var itemIndex = SeriesIndex;
            // This keeps the ChartPanel children that come before this series. A negative index
            // makes Take yield nothing.
            var preceedBarElements = this.Parent("ChartPanel").Children.Take(itemIndex);
            int elementToSkip = 0;
         
            if(preceedBarElements.Count<FrameworkElement>() > 0)
            {
                // Each earlier series counts the children found two levels down, under its first
                // child's first child. For example, if series 0 and 1 hold 3 and 4 items, area 1
                // of series 2 reads label 3 + 4 + 1 = 8.
                elementToSkip = preceedBarElements.Select(c => c.Children[0]).Select(c => c.Children[0]).Sum(c => c.Children.Count());                                  
            }

            elementToSkip += this.AbsoluteSiblingTagIndex;

            // An offset at or past the LabelsPanel's child count makes the indexer fail.
            return this.Parent("ClipPanel").Find.ByType("LabelsPanel").Children[elementToSkip].Find.ByType<UI.TextBlock>().Text;            
        } }

        /// <summary>Index of the parent series within the chart panel.</summary>
        public int SeriesIndex { get { return FindXIndex(); } }

        /// <summary>FindXIndex </summary>        
        private int FindXIndex()
        {
            var chartPanel = this.Parent("ChartPanel");
            var series = this.Parent("Series");
            // This is the position of the Series ancestor among the ChartPanel children.
            return chartPanel.Children.IndexOf(series);
        }

        /// <summary>Returns the chart series type: Area</summary>        
        public ChartTypes ChartType
        {
            get
            {
                // Enum.Parse is case-sensitive here, so it succeeds only if a ChartTypes member is
                // spelled exactly like the tag. Otherwise it throws ArgumentException.
                return (ChartTypes)Enum.Parse(typeof(ChartTypes), this.XamlTag);
            }
        }

        /// <summary>StartPoint.X</summary>
        public double StartPointX
        {
            get
            {
                // Each read fetches the live value and unboxes it. StartPoint instead keeps the
                // value captured at the last AssignReference.
                return (double)GetProperty(startPointXProperty);
            }
            set
            {
                // Writing here does not update the startPoint field, so StartPoint keeps the old
                // value until AssignReference runs again.
                SetProperty(startPointXProperty, value);
            }
        }

        /// <summary>StartPoint.Y</summary>
        public double StartPointY
        {
            get
            {
                return (double)GetProperty(startPointYProperty);
            }
            set
            {
                SetProperty(startPointYProperty, value);
            }
        }

        /// <summary>EndPoint.X</summary>
        public double EndPointX
        {
            get
            {
                return (double)GetProperty(endPointXProperty);
            }
            set
            {
                SetProperty(endPointXProperty, value);
            }
        }

        /// <summary>EndPoint.Y</summary>
        public double EndPointY
        {
            get
            {
                return (double)GetProperty(endPointYProperty);
            }
            set
            {
                SetProperty(endPointYProperty, value);
            }
        }

        /// <summary>Area color</summary>
        public UI.Color Color
        {
            get
            {
                // Null when the rectangle's fill is not a SolidColorBrush.
                return color;
            }
        }    

        /// <summary>Area color value</summary>
        public string AreaSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(Color);
            }
        }

        /// <summary>Start point</summary>
        public UI.Point StartPoint
        {
            get
            {
                return startPoint;
            }
            set
            {
                startPoint = value;
            }
        }

        /// <summary>End point</summary>
        public UI.Point EndPoint
        {
            get
            {
                return endPoint;
            }
            set
            {
                endPoint = value;
            }
        }
        /// <summary>
        /// the value is 'area' because it is referring to the actual XamlTag value in the Xaml file parsed    
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "area";
            }
        } 

        #endregion

        #region Methods

        /// <summary>
        /// Overriden to reset cached references.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {	
            base.AssignReference(reference);            
            // The rectangle is looked up twice. The brush's color is stored for a solid fill, and
            // null for any other kind of fill.
            this.color = (this.Find.ByName<UI.Rectangle> ("PART_AreaRectangle").Fill as UI.SolidColorBrush == null)? null :(this.Find.ByName<UI.Rectangle> ("PART_AreaRectangle").Fill as UI.SolidColorBrush).Color;
            // The points are built only after base binding, because the X and Y properties read
            // from the newly assigned reference.
            this.startPoint = new UI.Point();
            this.startPoint.X = this.StartPointX;
            this.startPoint.Y = this.StartPointY;
            this.endPoint = new UI.Point();
            this.endPoint.X = this.EndPointX;
            this.endPoint.Y = this.EndPointY;
        }
        #endregion

    }
}
