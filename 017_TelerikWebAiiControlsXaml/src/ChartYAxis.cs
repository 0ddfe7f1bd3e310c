/*
 * Wraps the vertical axis of a cartesian chart and its visual parts for test automation, mirroring
 * the X-axis wrappers. ChartAxisY records the title text and the axis-line colour in
 * AssignReference, and it searches its subtree on every read for items, labels, minor ticks and
 * named parts. ChartYAxisItem, ChartYAxisLabel and ChartYAxisMinorTicks each store, when bound,
 * the colour of a Line stroke or a TextBlock foreground, and expose it raw and through Helper as a
 * string. Stored colours and the title are binding-time snapshots, while the lists and counts are
 * computed afresh each time.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the ChartYAxis.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartAxisY", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartAxisY.png", "ChartAxisY Telerik.WebAii.Controls.Xaml.ChartAxisY")]
    [ControlTestedCommands(TestedCommands.VerifyExists, TestedCommands.VerifyNotExists)]
    public class ChartAxisY : ItemsControl
    {
        /// <summary>
        /// Assigned only when AssignReference finds PART_AxisTitle with at least one child.
        /// Otherwise it remains null on a new instance.
        /// </summary>
        private string titleText;
        /// <summary>
        /// Gets the text of the ChartAxisY.
        /// </summary>
        [ControlPublicMember("Gets the text of the ChartAxisY.")]
        [StringMetaData(IsLengthDependable = true, IsUserInput = true,
                        Description = "Represents the Title Text of the ChartAxisY.",
                        PerCommand = true)]
        public string TitleText { get { return titleText; } }

        /// <summary>
        /// Set once from the PART_AxisLine stroke during AssignReference. It does not follow later
        /// restyling of the axis line.
        /// </summary>
        private Color axisLineColor;
        /// <summary>
        /// Gets the AxisLineColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisTickColor value.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisTickColor value of the ChartAxisY.",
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
                // Formats the stored axis-line colour through Helper into the string form used for
                // comparison.
                return Helper.GetColorRGBPatternValue(this.AxisLineColor);
            }
        }

        /// <summary>
        /// Gets the instance of the ChartYAxisItem.
        /// </summary>
        [ControlPublicMember("Gets the Items.")]
        [CollectionMetaData(Description = "Represents the Items of the ChartAxisY.", PerCommand = true)]
        public IList<ChartYAxisItem> Items
        {
            get
            {
                // A new search on every access. Each ChartYAxisItem in the result carries its own
                // tick colour captured when bound.
                return this.Find.AllByType<ChartYAxisItem>();
            }
        }

        /// <summary>
        /// Gets the instance of the ChartYAxisLabel.
        /// </summary>
        [ControlPublicMember("Gets the Labels.")]
        [CollectionMetaData(Description = "Represents the Labels of the ChartAxisY.", PerCommand = true)]
        public IList<ChartYAxisLabel> Labels
        {
            get
            {
                // Also re-queried on every read. The wrappers found use the tag axislabel2d, which
                // the X-axis label wrapper shares.
                return this.Find.AllByType<ChartYAxisLabel>();
            }
        }

        /// <summary>
        /// Gets the instance of the ChartYAxisMinorTicks.
        /// </summary>
        /// <value>
        /// The minor ticks for the ChartYAxis.
        /// </value>
        public IList<ChartYAxisMinorTicks> MinorTicks
        {
            get
            {
                // Live query for the minor-tick wrappers, whose tag is horizontalminortick2d.
                return this.Find.AllByType<ChartYAxisMinorTicks>();
            }
        }

        /// <summary>
        /// Gets the instance of the ChartHorizontalMinorTicks2D.
        /// </summary>
        [ControlPublicMember("Gets the HorizontalMinorTicks2D.")]
        [ElementMetaData(Description = "Represents the HorizontalMinorTicks2D of the ChartAxisY.", PerCommand = true)]
        public ChartHorizontalMinorTicks2D HorizontalMinorTicks2D 
        {
            get 
            {
                // The same named part that MinorTickCount counts inside, here returned typed as
                // ChartHorizontalMinorTicks2D.
                return this.Find.ByName<ChartHorizontalMinorTicks2D>("PART_MinorTickPoints");
            }
        }

        /// <summary>
        /// Gets the instance of the ChartAxisTitle.
        /// </summary>
        [ControlPublicMember("Gets the ChartAxisTitle.")]
        [ElementMetaData(Description = "Represents the ChartAxisTitle of the ChartAxisY.", PerCommand = true)]
        public ChartAxisTitle AxisTitle
        {
            get
            {
                // Returns the element that AssignReference reads the title text from, typed as
                // ChartAxisTitle so its colour is available.
                return this.Find.ByName<ChartAxisTitle>("PART_AxisTitle");
            }
        }

        /// <summary>
        /// Gets the number of all minor ticks for the ChartAxisY.
        /// </summary>
        [ControlPublicMember("Gets the number of all minor ticks for the ChartAxisY.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all minor ticks for the ChartAxisY.",
            PerCommand = true)]
        public int MinorTickCount
        {
            get
            {
                // Finds PART_MinorTickPoints, then counts its descendants of type
                // HorizontalMinorTick2D. For example, five ticks give 5. The type name matches,
                // apart from casing, the tag of ChartYAxisMinorTicks.
                return this.Find.ByName("PART_MinorTickPoints").Find.AllByType("HorizontalMinorTick2D").Count;
            }
        }

        public override string XamlTag
        {
            // Distinguishes the Y axis from the X axis, whose tag is axisx2d.
            get { return "axisy2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Fetched as a plain FrameworkElement so Text can be read without the ChartAxisTitle
            // wrapper.
            FrameworkElement axisTitleCanvas = this.Find.ByName("PART_AxisTitle");
            // A missing title part or an empty canvas skips the read, leaving titleText as it was.
            if (axisTitleCanvas != null && axisTitleCanvas.Children.Count > 0)
            {
                titleText = axisTitleCanvas.Text;
            }
            // A stroke that is not a SolidColorBrush produces null through the as-cast, and the
            // null-conditional skips Color.
            axisLineColor = ((this.Find.ByName<Line>("PART_AxisLine").Stroke) as SolidColorBrush)?.Color;
        }
    }

    /// <summary>
    /// Represents an item of the ChartYAxis.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartYAxisItem", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartYAxisItem.png", "ChartYAxisItem Telerik.WebAii.Controls.Xaml.ChartYAxisItem")]
    [ControlTestedCommands(TestedCommands.VerifyProperty)]
    public class ChartYAxisItem : ContentControl
    {
        /// <summary>
        /// Recorded at binding time from the stroke of the Line found inside this item.
        /// </summary>
        private Color axisTickColor;
        /// <summary>
        /// Gets the AxisTickColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisTickColor value.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisTickColor value of the ChartAxisY ticks.",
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
            // The tag of an individual Y-axis item, as opposed to the axis itself.
            get { return "axisyitem2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Reads the stroke of the Line that Find.ByType returns. Only a SolidColorBrush
            // produces a colour.
            axisTickColor = ((this.Find.ByType<Line>().Stroke) as SolidColorBrush)?.Color;
        }
    }

    /// <summary>
    /// Represents an label of the ChartYAxis.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartYAxisLabel", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartYAxisLabel.png", "ChartYAxisLabel Telerik.WebAii.Controls.Xaml.ChartYAxisLabel")]
    [ControlTestedCommands(TestedCommands.VerifyProperty)]
    public class ChartYAxisLabel : ContentControl
    {
        /// <summary>
        /// Foreground of the label's TextBlock, stored when the label is bound.
        /// </summary>
        private Color axisLabelColor;
        /// <summary>
        /// Gets the AxisLabelColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisLabelColor value.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisLabelColor value of the ChartAxisY labels.",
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
            // Identical to the X-axis label tag, so this tag alone does not tell X labels from Y
            // labels.
            get { return "axislabel2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // A non-solid foreground brush becomes null through the as-cast.
            axisLabelColor = ((this.Find.ByType<TextBlock>().Foreground) as SolidColorBrush)?.Color;
        }
    }

    /// <summary>
    /// Visual part of ChartYAxis.MinorTicks.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartYAxisMinorTicks", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartYAxisMinorTicks.png", "ChartYAxisMinorTicks Telerik.WebAii.Controls.Xaml.ChartYAxisMinorTicks")]
    [ControlTestedCommands(TestedCommands.VerifyProperty)]
    public class ChartYAxisMinorTicks : ContentControl
    {
        /// <summary>
        /// Stroke colour of this minor tick's Line, taken at binding time.
        /// </summary>
        private Color axisTickColor;
        /// <summary>
        /// Gets the AxisTickColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisTickColor value.")]
        [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisTickColor value of the ChartAxisY minor ticks.",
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
            // Matches, apart from casing, the type name that ChartAxisY.MinorTickCount counts.
            get { return "horizontalminortick2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // The same stroke capture used by ChartYAxisItem, applied to a minor tick.
            axisTickColor = ((this.Find.ByType<Line>().Stroke) as SolidColorBrush)?.Color;
        }
    }
}
