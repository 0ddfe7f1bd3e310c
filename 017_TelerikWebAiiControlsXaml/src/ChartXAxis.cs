/*
 * Wraps the horizontal axis of a cartesian chart and its visual parts for test automation.
 * ChartAxisX captures the title text and the axis-line colour once, in AssignReference. Its
 * labels, items, minor ticks and named parts are found by searching its subtree on every access.
 * ChartXAxisItem, ChartXAxisLabel and ChartXAxisMinorTicks each record, when bound, the colour of
 * their own Line stroke or TextBlock foreground, and expose it both as a raw Color and as a string
 * formatted by Helper. Field-backed values are snapshots taken at binding time, whereas the
 * collection and count properties are live queries.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the ChartXAxis.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartAxisX", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartAxisX.png", "ChartAxisX Telerik.WebAii.Controls.Xaml.ChartAxisX")]
    [ControlTestedCommands(TestedCommands.VerifyExists, TestedCommands.VerifyNotExists)]
    public class ChartAxisX : ItemsControl
    {
        /// <summary>
        /// Set only by AssignReference, and only when PART_AxisTitle exists and has children.
        /// Otherwise it stays null on a new instance, so TitleText returns null for an axis without
        /// a title.
        /// </summary>
        private string titleText;
        /// <summary>
        /// Gets the text of the ChartAxisX.
        /// </summary>
        [ControlPublicMember("Gets the text of the ChartAxisX.")]
        [StringMetaData(IsLengthDependable = true, IsUserInput = true, 
                        Description = "Represents the Title Text of the ChartAxisX.", 
                        PerCommand = true)]
        public string TitleText { get { return titleText; } }

        /// <summary>
        /// A snapshot of the PART_AxisLine stroke colour taken in AssignReference. Reading
        /// AxisLineColor later does not query the tree again.
        /// </summary>
        private Color axisLineColor;
        /// <summary>
        /// Gets the AxisLineColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisTickColor value.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisTickColor value of the ChartAxisX.",
                        PerCommand = true)]
        public Color AxisLineColor
        {
            get
            {
                return axisLineColor;
            }
        }

        /// <summary>
        /// Returns the selected AxisLineColorValue in RBG format.
        /// </summary>
        public string SelectedAxisLineColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.AxisLineColor);
            }
        }

        /// <summary>
        /// Returns a collection of all the Axis labels.
        /// </summary>
        [ControlPublicMember("Returns a collection of all the Axis labels.")]
        [CollectionMetaData(Description = "Represents a collection of all ChartAxisX labels.", PerCommand = true)]
        public IList<ChartXAxisLabel> Labels
        {
            get
            {
                // Runs a new search on every read, so reading Labels twice returns two separate
                // lists, each reflecting the tree at the moment it was read.
                return this.Find.AllByType<ChartXAxisLabel>();
            }
        }

        /// <summary>
        /// Returns a collection of all the Axis AxisItems.
        /// </summary>
        [ControlPublicMember("Returns a collection of all the Axis AxisItems.")]
        [CollectionMetaData(Description = "Represents a collection of all ChartAxisX items.", PerCommand = true)]
        public IList<ChartXAxisItem> Items
        {
            get
            {
                // Queried again on every read, like Labels. The items found are ChartXAxisItem
                // wrappers, each with its own tick colour captured when bound.
                return this.Find.AllByType<ChartXAxisItem>();
            }
        }

        /// <summary>
        /// Gets a collection of all minor ticks for the ChartAxisX.
        /// </summary>
        public IList<ChartXAxisMinorTicks> MinorTicks
        {
            get
            {
                // Also a live query. Its elements carry the tag verticalminortick2d.
                return this.Find.AllByType<ChartXAxisMinorTicks>();
            }
        }

        /// <summary>
        /// Gets the instance of the ChartVerticalMinorTicks2D.
        /// </summary>
        [ControlPublicMember("Gets the VerticalMinorTicks2D.")]
        [ElementMetaData(Description = "Represents the VerticalMinorTicks2D of the ChartAxisX.", PerCommand = true)]
        public ChartVerticalMinorTicks2D VerticalMinorTicks2D
        {
            get
            {
                // PART_MinorTickPoints is the same named part that VerticalMinorTickCount
                // searches. Here it is returned typed as ChartVerticalMinorTicks2D.
                return this.Find.ByName<ChartVerticalMinorTicks2D>("PART_MinorTickPoints");
            }
        }

        /// <summary>
        /// Gets the instance of the ChartAxisTitle.
        /// </summary>
        [ControlPublicMember("Gets the ChartAxisTitle.")]
        [ElementMetaData(Description = "Represents the ChartAxisTitle of the ChartAxisX.", PerCommand = true)]
        public ChartAxisTitle AxisTitle 
        {
            get 
            {
                // Looks up the same PART_AxisTitle element that AssignReference reads titleText
                // from. It returns that element typed as ChartAxisTitle so its colour can be
                // verified.
                return this.Find.ByName<ChartAxisTitle>("PART_AxisTitle");
            }
        }

        /// <summary>
        /// Gets the number of all minor ticks for the ChartAxisX.
        /// </summary>
        [ControlPublicMember("Gets the number of all minor ticks for the ChartAxisX.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all minor ticks for the ChartAxisX.",
            PerCommand = true)]
        public int VerticalMinorTickCount
        {
            get
            {
                // Counts by type name rather than by wrapper class. It finds PART_MinorTickPoints,
                // then counts the descendants of type VerticalMinorTick2D, so a part holding four
                // such ticks yields 4. The name matches, apart from casing, the tag of
                // ChartXAxisMinorTicks.
                return this.Find.ByName("PART_MinorTickPoints").Find.AllByType("VerticalMinorTick2D").Count;
            }
        }

        public override string XamlTag
        {
            // Identifies this wrapper as the 2D X axis. The item, label and minor-tick wrappers in
            // this file use tags of their own.
            get { return "axisx2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // The title is fetched untyped here so its Text can be read directly without going
            // through the ChartAxisTitle wrapper.
            FrameworkElement axisTitleCanvas = this.Find.ByName("PART_AxisTitle");
            // Both checks must pass before Text is read. A missing part or a canvas with no
            // children leaves titleText unchanged.
            if(axisTitleCanvas!=null && axisTitleCanvas.Children.Count>0)
            {
                titleText = axisTitleCanvas.Text;
            }
            // If the stroke is not a SolidColorBrush, the as-cast gives null and the
            // null-conditional skips Color.
            axisLineColor = ((this.Find.ByName<Line>("PART_AxisLine").Stroke) as SolidColorBrush)?.Color;
            
        }
    }

    /// <summary>
    /// Represents an item of the ChartAxis.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartXAxisItem", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartXAxisItem.png", "ChartXAxisItem Telerik.WebAii.Controls.Xaml.ChartXAxisItem")]
    [ControlTestedCommands(TestedCommands.VerifyProperty)]
    public class ChartXAxisItem : ContentControl
    {
        /// <summary>
        /// Captured once, when the item is bound, from the stroke of the Line that Find.ByType
        /// returns inside this item.
        /// </summary>
        private Color axisTickColor;
        /// <summary>
        /// Gets the AxisTickColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisTickColor value.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisTickColor value of the ChartAxisX ticks.",
                        PerCommand = true)]
        public Color AxisTickColor
        {
            get
            {
                return axisTickColor;
            }
        }

        /// <summary>
        /// Returns the selected AxisTickColorValue in RBG format.
        /// </summary>
        public string SelectedAxisTickColorValue
        {
            get
            {
                // Formats the stored tick colour through Helper, so the string reflects
                // binding-time state and not the current rendering.
                return Helper.GetColorRGBPatternValue(this.AxisTickColor);
            }
        }

        public override string XamlTag
        {
            // Distinguishes a single X-axis item from the axis itself, which uses axisx2d.
            get { return "axisxitem2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Reads the stroke of the item's Line. A stroke that is not a SolidColorBrush produces
            // null through the as-cast.
            axisTickColor = ((this.Find.ByType<Line>().Stroke) as SolidColorBrush)?.Color;
        }
    }

    /// <summary>
    /// Represents an label of the ChartXAxis.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartXAxisLabel", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartXAxisLabel.png", "ChartXAxisLabel Telerik.WebAii.Controls.Xaml.ChartXAxisLabel")]
    [ControlTestedCommands(TestedCommands.VerifyProperty)]
    public class ChartXAxisLabel : ContentControl
    {
        /// <summary>
        /// Gets the horizontal offset of the ChartXAxisLabel.
        /// </summary>
        [ControlPublicMember("Gets the horizontal offset of the ChartXAxisLabel.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the horizontal offset of the ChartXAxisLabel.",
                        PerCommand = true)]
        public double XOffset 
        {
            get
            {
                // Takes only the X of the rectangle that the base class's GetRectangle returns, so
                // the offset is recomputed on each read rather than stored.
                return GetRectangle().X;
            }
        }

        /// <summary>
        /// Foreground colour of the label's TextBlock, recorded once when the label is bound.
        /// </summary>
        private Color axisLabelColor;
        /// <summary>
        /// Gets the AxisLabelColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisLabelColor value.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisLabelColor value of the ChartAxisX labels.",
                        PerCommand = true)]
        public Color AxisLabelColor
        {
            get
            {
                return axisLabelColor;
            }
        }

        /// <summary>
        /// Returns the selected AxisLabelColorValue in RBG format.
        /// </summary>
        public string SelectedAxisLabelColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.AxisLabelColor);
            }
        }

        public override string XamlTag
        {
            // ChartYAxisLabel returns the same tag, axislabel2d, so the X and Y label wrappers
            // share it.
            get { return "axislabel2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Only a SolidColorBrush foreground yields a colour here. Any other brush type becomes
            // null through the as-cast.
            axisLabelColor = ((this.Find.ByType<TextBlock>().Foreground) as SolidColorBrush)?.Color;
        }
    }

    /// <summary>
    /// Represents an label of the ChartXAxisMinorTicks.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartXAxisMinorTicks", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartXAxisMinorTicks.png", "ChartXAxisMinorTicks Telerik.WebAii.Controls.Xaml.ChartXAxisMinorTicks")]
    [ControlTestedCommands(TestedCommands.VerifyProperty)]
    public class ChartXAxisMinorTicks : ContentControl
    {
        /// <summary>
        /// Stroke colour of this minor tick's Line, captured when the tick is bound.
        /// </summary>
        private Color axisTickColor;
        /// <summary>
        /// Gets the AxisTickColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisTickColor value.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisTickColor value of the ChartAxisX minor ticks.",
                        PerCommand = true)]
        public Color AxisTickColor
        {
            get
            {
                return axisTickColor;
            }
        }

        /// <summary>
        /// Returns the selected AxisTickColorValue in RBG format.
        /// </summary>
        public string SelectedAxisTickColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.AxisTickColor);
            }
        }

        public override string XamlTag
        {
            // Matches, apart from casing, the type name that ChartAxisX.VerticalMinorTickCount
            // counts.
            get { return "verticalminortick2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // The same capture used by ChartXAxisItem, applied here to a minor tick's Line.
            axisTickColor = ((this.Find.ByType<Line>().Stroke) as SolidColorBrush)?.Color;
        }
    }
}
