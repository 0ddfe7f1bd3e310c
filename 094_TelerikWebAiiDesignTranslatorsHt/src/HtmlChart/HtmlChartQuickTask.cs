using System;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.HtmlChart
{

    /// <summary>
    /// This is a quick task for the series number
    /// </summary>
    public class HtmlChartSeriesNumberQuicktask : RadControlQuickTask 
    {
        /// <summary>
        /// The series count is captured once in Initialize and reused by both the message and the
        /// task.
        /// </summary>
        private int seriesNumberValue;

        /// <summary>
        /// property showed on quick task display
        /// </summary>
        protected override string DisplayMessage
        {
            // Shows the count captured at initialization, for example "RadHtmlChartcontrol has '3'
            // series".
            get { return string.Format("RadHtmlChartcontrol has '{0}' series", seriesNumberValue); }
        }

        /// <summary>
        /// This method is called by quick task UI to initialize base class with element
        /// for which the quick task should be built.
        /// </summary>
        /// <param name="currentElement">Current running element.</param>
        /// <returns>Return Tru or False</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement, which the following line reads.
            base.Initialize(currentElement);

            RadHtmlChart htmlChart = this.ControlElement.As<RadHtmlChart>();
            // The value is a snapshot; later changes to the chart do not reach this quick task.
            seriesNumberValue = htmlChart.SeriesNumber;

            return true;
        }
        
        /// <summary>
        /// This is the main verification descriptor
        /// </summary>
        /// <returns>returns the verification descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor receives the snapshot count as its expected value.
            return new HtmlChartSeriesNumberDescriptor(this.ControlElement, seriesNumberValue);
        }
    }


    /// <summary>
    /// This is a quick task for the html chart YAxis title
    /// </summary>
    public class HtmlChartYAxisTitleQuickTask : RadControlQuickTask
    {
        private string htmlChartYAxisTitle;
       
        /// <summary>
        /// property showed on quick task display
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // A null or empty axis title gives a fixed message instead of a pair of empty
                // quotes.
                if (!string.IsNullOrEmpty(htmlChartYAxisTitle))
                    return string.Format("YAxisTitle is '{0}'.", htmlChartYAxisTitle);
                else
                    return "there is no YAxisTitle.";
            }
        }

        /// <summary>
        /// This method is called by quick task UI to initialize base class with element
        /// for which the quick task should be built.
        /// </summary>
        /// <param name="currentElement">Current running element.</param>
        /// <returns>Return Tru or False</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadHtmlChart htmlChart = ControlElement.As<RadHtmlChart>();
            // The title is captured as-is, null included, and then passed on to the descriptor.
            htmlChartYAxisTitle = htmlChart.YAxisTitle;

            return true;
        }

        /// <summary>
        /// This is the main verification descriptor
        /// </summary>
        /// <returns>returns the verification descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            return new HtmlChartYAxisTitleVerificationDescriptor(ControlElement, htmlChartYAxisTitle);
        }
    }

    /// <summary>
    /// This is a quick task for the html chart XAxis title
    /// </summary>
    public class HtmlChartXAxisTitleQuickTask : RadControlQuickTask
    {
        private string htmlChartXAxisTitle;

        /// <summary>
        /// property showed on quick task display
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty titles are both reported as having no XAxisTitle.
                if (!string.IsNullOrEmpty(htmlChartXAxisTitle))
                    return string.Format("XAxisTitle is '{0}'.", htmlChartXAxisTitle);
                else
                    return "there is no XAxisTitle.";
            }
        }

        /// <summary>
        /// This method is called by quick task UI to initialize base class with element
        /// for which the quick task should be built.
        /// </summary>
        /// <param name="currentElement">Current running element.</param>
        /// <returns>Return Tru or False</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadHtmlChart htmlChart = ControlElement.As<RadHtmlChart>();
            // A snapshot of the live X-axis title, used as the expected value in GetTask.
            htmlChartXAxisTitle = htmlChart.XAxisTitle;

            return true;
        }

        /// <summary>
        /// This is the main verification descriptor
        /// </summary>
        /// <returns>returns the verification descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            return new HtmlChartXAxisTitleVerificationDescriptor(ControlElement, htmlChartXAxisTitle);
        }
    }


    /// <summary>
    /// This is a quick task for the HtmlChart width
    /// </summary>
    public class HtmlChartWidthQuicktask : RadControlQuickTask
    {
        private int widthValue;

        /// <summary>
        /// Text displayed in the quick task
        /// </summary>
        protected override string DisplayMessage
        {
            // Shows the captured width, for example 600 gives "RadHtmlChart control width is '600'
            // pixels."
            get { return string.Format("RadHtmlChart control width is '{0}' pixels.", widthValue); }
        }

        /// <summary>
        /// Method to initialize the quick task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            //Sets up the control element of this quick task, based on the unique identifier of the current
            //target element (using AttributesXPath attribute)
            base.Initialize(currentElement);

            RadHtmlChart htmlChart = this.ControlElement.As<RadHtmlChart>();
            // The width is read once; GetTask reuses this value.
            widthValue = htmlChart.Width;

            return true;
        }

        /// <summary>
        /// Method to create the verification descriptor
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new HtmlChartWidthDescriptor(this.ControlElement, widthValue);
        }
    }


    /// <summary>
    /// This is a quick task for the HtmlChart height
    /// </summary>
    public class HtmlChartHeightQuicktask : RadControlQuickTask
    {
        private int heightValue;

        /// <summary>
        /// Text displayed in the quick task
        /// </summary>
        protected override string DisplayMessage
        {
            // Shows the captured height, for example 400 gives "RadHtmlChart control height is
            // '400' pixels."
            get { return string.Format("RadHtmlChart control height is '{0}' pixels.", heightValue); }
        }

        /// <summary>
        /// Method to initialize the quick task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            //Sets up the control element of this quick task, based on the unique identifier of the current
            //target element (using AttributesXPath attribute)
            base.Initialize(currentElement);

            RadHtmlChart htmlChart = this.ControlElement.As<RadHtmlChart>();
            // The height is read once; GetTask reuses this value.
            heightValue = htmlChart.Height;

            return true;
        }

        /// <summary>
        /// Method to create the verification descriptor
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new HtmlChartHeightDescriptor(this.ControlElement, heightValue);
        }
    }

    /// <summary>
    /// This is a quick task for the HtmlChart visible
    /// </summary>
    public class HtmlChartVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isVisible;

        /// <summary>
        /// Text displayed in the quick task
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // The text follows the captured flag: "control is visible." or "control is not
                // visible."
                return string.Format("control {0} visible.", isVisible ? "is" : "is not");
            }
        }

        /// <summary>
        /// Initialize quick task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            //Sets up the control element of this quick task, based on the unique identifier of the current
            //target element (using AttributesXPath attribute)
            base.Initialize(currentElement);

            RadHtmlChart htmlChart = this.ControlElement.As<RadHtmlChart>();
            isVisible = htmlChart.Visible;

            // Reports success for both states; the captured visibility decides the expectation.
            return true;
        }

        /// <summary>
        /// Method to create the verification descriptor
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new HtmlChartVisibleVerificationDescriptor(this.ControlElement, isVisible);
        }
    }

    /// <summary>
    /// This is a quick task for the HtmlChart animation
    /// </summary>
    public class HtmlChartAnimationQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool animation;

        /// <summary>
        /// Text displayed in the quick task
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Shows the animation flag captured in Initialize.
                return string.Format("Animation {0} enabled.", animation ? "is" : "is not");
            }
        }

        /// <summary>
        /// Initialize quick task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            //Sets up the control element of this quick task, based on the unique identifier of the current
            //target element (using AttributesXPath attribute)
            base.Initialize(currentElement);

            RadHtmlChart htmlChart = this.ControlElement.As<RadHtmlChart>();
            animation = htmlChart.Animation;

            // Always returns true, so this task is offered whether animation is on or off.
            return true;
        }

        /// <summary>
        /// Method to create the verification descriptor
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new HtmlChartAnimationVerificationDescriptor(this.ControlElement, animation);
        }
    }

     /// <summary>
    /// This is a quick task for the html chart title
    /// </summary>
    public class HtmlChartTitleQuickTask : RadControlQuickTask
    {
        private string htmlChartTitle;
       
        /// <summary>
        /// property showed on quick task display
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null or empty chart titles give "there is no Title." instead of an empty quoted
                // value.
                if (!string.IsNullOrEmpty(htmlChartTitle))
                    return string.Format("Title is '{0}'.", htmlChartTitle);
                else
                    return "there is no Title.";
            }
        }

        /// <summary>
        /// This method is called by quick task UI to initialize base class with element
        /// for which the quick task should be built.
        /// </summary>
        /// <param name="currentElement">Current running element.</param>
        /// <returns>Return Tru or False</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadHtmlChart htmlChart = ControlElement.As<RadHtmlChart>();
            // This title becomes the expected value of HtmlChartTitleVerificationDescriptor.
            htmlChartTitle = htmlChart.Title;

            return true;
        }

        /// <summary>
        /// This is the main verification descriptor
        /// </summary>
        /// <returns>returns the verification descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            return new HtmlChartTitleVerificationDescriptor(ControlElement, htmlChartTitle);
        }
    }

    /// <summary>
    /// This is a quick task for the HtmlChart type
    /// </summary>
    public class HtmlChartTypeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private HtmlChartType htmlChartType;
        // Methods
        // -------------------------------------
        /// <summary>
        /// Get quick task display message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Shows the enum member name, for example "Type is 'Pie'".
                return string.Format("Type is '{0}'", htmlChartType.ToString());
            }
        }

        /// <summary>
        /// Initialize quick task.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadHtmlChart htmlChart = this.ControlElement.As<RadHtmlChart>();
            // The chart type is captured once and passed to the IsOrIsNot descriptor.
            htmlChartType = htmlChart.ChartType;
            return true;
        }

        /// <summary>
        /// Method to create the verification descriptor
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new HtmlChartTypeIsOrIsNotVerificationDescriptor(this.ControlElement, htmlChartType);
        }
    }

    /// <summary>
    /// This is a quick task for the HtmlChartTooltip Text
    /// </summary>
    public class HtmlChartTooltipTextQuickTask : RadControlQuickTask
    {
        string tooltipText;
        
        /// <summary>
        /// Returns the Quick Task message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // ToString on a null tooltipText throws, so this message needs the tooltip text to
                // be non-null.
                return string.Format("RadHtmlChart Tooltip text is '{0}'", tooltipText.ToString());
            }
        }

        /// <summary>
        /// Inializes the Quick Task itself
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            HtmlChartTooltip tooltip = this.ControlElement.As<HtmlChartTooltip>();
            // A snapshot of the text shown, used both for the message and as the expected value.
            tooltipText = tooltip.TooltipText;
            return true;
        }

        /// <summary>
        /// Method to create the verification descriptor
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor must target the tooltip element, matching the HtmlChartTooltip type
            // it registers.
            return new HtmlChartTooltipTextVerificationDescriptor(this.ControlElement, tooltipText);
        }
    }
}
