using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Web.UI;
using ArtOfTest.WebAii.ObjectModel;
using System.Web.UI.WebControls;
using System.Globalization;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents the Slider control
    /// </summary>
    public class RadSlider : HtmlContainerControl
    {
        #region Fields

        private HtmlFindExpression locator;
        private string sliderId;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public RadSlider()
            : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Constructor called by the framework internally. This constructor is
        /// called when wrapping an existing browser element as a HtmlControl.
        /// </summary>
        /// <param name="element">Element reference that will be wrapped as
        /// an HtmlControl.</param>
        public RadSlider(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Props

        /// <summary>
        /// Find expression used to locate the slider
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return locator; }
        }

        /// <summary>
        /// Client-Side locator
        /// </summary>
        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", SliderId); }
        }

        /// <summary>
        /// The Id of the client slider object
        /// </summary>
        public string SliderId
        {
            get { return sliderId; }
        }

        /// <summary>
        /// Flag that indicates whether selection range is enabled
        /// </summary>
        public bool IsSelectionRangeEnabled
        {
            get { return CallMethod<bool>("get_isSelectionRangeEnabled()"); }
            set
            {
                // The client script expects a lowercase JavaScript literal, so True/False becomes
                // true/false.
                string setIsSelectionRangeExpression = String.Format("set_isSelectionRangeEnabled({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(setIsSelectionRangeExpression);
            }
        }

        /// <summary>
        /// The current value
        /// </summary>
        public decimal CurrentValue
        {
            // The client value is parsed with the invariant culture, matching the setters, so
            // values read back the same under a culture using a decimal comma.
            get { return decimal.Parse(CallMethod<string>("get_value()"), CultureInfo.InvariantCulture); }
            set
            {
                // Invariant culture keeps a dot as decimal separator, so 2.5 is sent as
                // set_value(2.5) and never as 2,5, which would read as two arguments.
                string setCurrentValueExpression = String.Format("set_value({0})", value.ToString(CultureInfo.InvariantCulture));
                CallMethod<string>(setCurrentValueExpression);
            }
        }

        /// <summary>
        /// Represents the height of the selected region
        /// </summary>
        public int SelectedRegionHeight
        {
            // Unit.Parse turns a style string such as "12px" into 12; any fractional part is
            // dropped by the int cast.
            get { return (int)Unit.Parse(CallMethod<string>("_selectedRegionElement.style.height")).Value; }
        }

        /// <summary>
        /// Represents the width of the selected region
        /// </summary>
        public int SelectedRegionWidth
        {
            get { return (int)Unit.Parse(CallMethod<string>("_selectedRegionElement.style.width")).Value; }
        }

        /// <summary>
        /// Represents the current state of the slider
        /// </summary>
        public SliderOrientation Orientation
        {
            // The client returns the orientation as an integer that is cast straight to the enum,
            // so the enum values must match the client numbering.
            get { return (SliderOrientation)CallMethod<int>("get_orientation()"); }
            set
            {
                // Only Vertical maps to 1; every other orientation value is sent as 0.
                int slideValue = 0;
                if (value == SliderOrientation.Vertical)
                    slideValue = 1;

                string setSlideOrientationExpression = String.Format("set_orientation({0})", slideValue);
                CallMethod<string>(setSlideOrientationExpression);
            }
        }

        /// <summary>
        /// Represents the start value of the selection region
        /// </summary>
        public decimal SelectionStart
        {
            get { return decimal.Parse(CallMethod<string>("get_selectionStart()"), CultureInfo.InvariantCulture); }
            set
            {
                string setStartExpression = String.Format("set_selectionStart({0})", value.ToString(CultureInfo.InvariantCulture));
                CallMethod<string>(setStartExpression);
            }
        }

        /// <summary>
        /// Represents the end value of the selection region
        /// </summary>
        public decimal SelectionEnd
        {
            get { return decimal.Parse(CallMethod<string>("get_selectionEnd()"), CultureInfo.InvariantCulture); }
            set
            {
                string setEndExpression = String.Format("set_selectionEnd({0})", value.ToString(CultureInfo.InvariantCulture));
                CallMethod<string>(setEndExpression);
            }
        }

        /// <summary>
        /// Represents the width
        /// </summary>
        public int Width
        {
            get { return (int)Unit.Parse(CallMethod<string>("get_width()")).Value; }
            set
            {
                // The width is sent as a bare integer without a unit.
                string setWidthExpression = String.Format("set_width({0})", value);
                CallMethod<string>(setWidthExpression);
            }
        }

        /// <summary>
        /// Represents the height
        /// </summary>
        public int Height
        {
            get { return (int)Unit.Parse(CallMethod<string>("get_height()")).Value; }
            set
            {
                string setHeightExpression = String.Format("set_height({0})", value);
                CallMethod<string>(setHeightExpression);
            }
        }

        /// <summary>
        /// Falg that indicates whether direction is reversed.
        /// </summary>
        public bool IsDirectionReversed
        {
            get { return CallMethod<bool>("get_isDirectionReversed()"); }
            set
            {
                // Lowercased for the same reason as IsSelectionRangeEnabled: the script needs true
                // or false.
                string setDirectionExpression = String.Format("set_isDirectionReversed({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(setDirectionExpression);
            }
        }

        /// <summary>
        /// Represents the small change
        /// </summary>
        public decimal SmallChange
        {
            get { return decimal.Parse(CallMethod<string>("get_smallChange()"), CultureInfo.InvariantCulture); }
            set
            {
                string setSmallChangeExpression = String.Format("set_smallChange({0})", value.ToString(CultureInfo.InvariantCulture));
                CallMethod<string>(setSmallChangeExpression);
            }
        }

        /// <summary>
        /// Represents the large change value
        /// </summary>
        public decimal LargeChange
        {
            get { return decimal.Parse(CallMethod<string>("get_largeChange()"), CultureInfo.InvariantCulture); }
            set
            {
                string setLargeChangeExpression = String.Format("set_largeChange({0})", value.ToString(CultureInfo.InvariantCulture));
                CallMethod<string>(setLargeChangeExpression);
            }
        }

        /// <summary>
        /// Represents the minimum value
        /// </summary>
        public decimal MinimumValue
        {
            get { return decimal.Parse(CallMethod<string>("get_minimumValue()"), CultureInfo.InvariantCulture); }
            set
            {
                string setMinimumValueExpression = String.Format("set_minimumValue({0})", value.ToString(CultureInfo.InvariantCulture));
                CallMethod<string>(setMinimumValueExpression);
            }
        }

        /// <summary>
        /// Represents the maximum value
        /// </summary>
        public decimal MaximumValue
        {
            get { return decimal.Parse(CallMethod<string>("get_maximumValue()"), CultureInfo.InvariantCulture); }
            set
            {
                string setMaximumValueExpression = String.Format("set_maximumValue({0})", value.ToString(CultureInfo.InvariantCulture));
                CallMethod<string>(setMaximumValueExpression);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Slides to a given value
        /// </summary>
        /// <param name="value">The given value</param>
        public void ChangeValue(decimal value)
        {
            this.CurrentValue = value;
        }

        /// <summary>
        /// Changes the selected region start and end value at once
        /// </summary>
        /// <param name="start">The new start</param>
        /// <param name="end">The new end</param>
        public void ChangeSelectedRegion(decimal start, decimal end)
        {
            // Start is set before end, two separate client calls; the client sees an intermediate
            // state between them.
            this.SelectionStart = start;
            this.SelectionEnd = end;
        }

        /// <summary>
        /// Assigns the Slider html element
        /// </summary>
        /// <param name="e">Element representing this control</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // The client object ID is the wrapper div's ID with the RadSliderWrapper_ prefix
                // removed, for example RadSliderWrapper_Slider1 becomes Slider1. It stays unset if
                // validation fails.
                sliderId = e.IdAttributeValue.Replace("RadSliderWrapper_", string.Empty);
            }
        }

        /// <summary>
        /// Overriding ControlAssert to create its specific asserts.
        /// </summary>
        /// <returns>A RadControlsAssert object</returns>
        new public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Initialize the find expression
        /// </summary>
        private void InitializeLocator()
        {
            // Matches div elements whose id contains RadSliderWrapper_, the wrapper around each
            // slider.
            locator = new HtmlFindExpression("id=~RadSliderWrapper_", "TagName=div");
        }

        #endregion
    }
}
