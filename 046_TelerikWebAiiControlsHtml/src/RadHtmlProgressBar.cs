namespace Telerik.WebAii.Controls.Html
{
    using System;
    using System.Globalization;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;

    /// <summary>
    /// This is the Telerik.WebAii.Controls.Html.RadHtmlProgressBar class.
    /// </summary>
    public class RadHtmlProgressBar : HtmlContainerControl
    {
        // Private members
        private HtmlFindExpression progressBarLocator;

        #region Constructors

        /// <summary>
        /// Call this construtor if you want to use Telerik.WebAii.Controls.Html.RadHtmlProgressBar outside the
        /// Controls.Initialize() call of your page object model.
        /// </summary>
        public RadHtmlProgressBar()
            : base()
        {
            // Initialize this class search expression
            InitializeProgressBarLocator();
        }

        /// <summary>
        /// Constructor to initialize this control in specific element object. Call this constructor to initialize this control
        /// with the Find methods.
        /// </summary>
        /// <param name="element">Reference to element object</param>
        public RadHtmlProgressBar(Element element)
            : base(element)
        {
            // Initialize this class search expression
            InitializeProgressBarLocator();
        }
        #endregion
		/// <summary>
        /// Gets the LocatorExpression value.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return progressBarLocator; }
        }

        /// <summary>
        /// Gets the ClientSideLocator value.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID);
            }
        }
        public string ClientId
        {
            get { return this.ID; }
            	
        }

        #region ControlAssert()
        /// <summary>
        /// Creates an instance of the RadControlAssert class for the current RadHtmlProgressBar control.
        /// </summary>
        /// <returns>RadControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion
		
        #region Visible
        /// <summary>
        /// Gets or sets the visible state of the select element.
        /// </summary>
        public bool Visible
        {
            get
            {
                return CallMethod<bool>("get_visible()");
            }
            set
            {
                // C# formats booleans as "True" or "False"; lowering them gives the JavaScript
                // literals true and false.
                string script = String.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
            }
        }
        #endregion

        #region Enabled
        /// <summary>
        /// Gets or sets the enabled state of the select element.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CallMethod<bool>("get_enabled()");
            }
            set
            {
                string script = String.Format("set_enabled({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
            }
        }
        #endregion

        #region Value
        /// <summary>
        /// Gets or sets value of the RadProgressBar
        /// </summary>
        public decimal Value
        {
            get
            {
                try
                {
                    // Any failure while reading the client value is reported as 0, so 0 can also
                    // mean the value could not be read.
                    return CallMethod<decimal>("get_value()");
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set
            {
                // The decimal is formatted with the current culture, so a culture that uses ',' as
                // the decimal separator puts an invalid number in the script, for example 2,5.
                string script = String.Format("set_value({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
            }
        }
        #endregion

        #region IsIndeterminate
        /// <summary>
        /// Gets value indicating whether the progress animation is indeterminate
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return this.CssClass.Contains("rpbIndeterminate");
            }
        }
        #endregion

        #region ShowLabel
        /// <summary>
        /// Gets or sets whether the label text is visible
        /// </summary>
        public bool ShowLabel
        {
            get
            {
                return CallMethod<bool>("get_showLabel()");
            }
            set
            {
                string script = String.Format("set_showLabel({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
            }
        }
        #endregion

        #region Label
        /// <summary>
        /// Gets or sets the label text
        /// </summary>
        public string Label
        {
            get
            {
                return CallMethod<string>("get_label()");
            }
            set
            {
                // The text is escaped and written into the script as a quoted JavaScript string
                // literal, so it is passed as a string rather than evaluated.
                string script = String.Format("set_label('{0}')", value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n"));
                CallMethod<string>(script);
            }
        }
        #endregion

        #region MaxValue
        /// <summary>
        /// Gets or sets the max value
        /// </summary>
        public decimal MaxValue
        {
            get
            {
                return CallMethod<decimal>("get_maxValue()");
            }
            set
            {
                string script = String.Format("set_maxValue({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
                try
                {
                    // Called after the bound changes so the displayed label reflects the new
                    // range; any failure here is rethrown with a fixed message.
                    CallMethod<string>("_updateLabelText()");

                }
                catch (Exception)
                {
                    throw new Exception("_updateLabelText() is undefined");
                }
            }
        }
        #endregion

        #region MinValue
        /// <summary>
        /// Gets or sets the min value
        /// </summary>
        public decimal MinValue
        {
            get
            {
                return CallMethod<decimal>("get_minValue()");
            }
            set
            {
                string script = String.Format("set_minValue({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
                try
                {
                    // Recomputes the label after the minimum changes; failures surface as a
                    // generic Exception.
                    CallMethod<string>("_updateLabelText()");

                }
                catch (Exception)
                {
                    throw new Exception("_updateLabelText() is undefined");
                }
            }
        }
        #endregion

        #region BarType
        /// <summary>
        /// Gets the type of the bar
        /// </summary>
        public ProgressBarType BarType
        {
            get
            {
                // The client returns 0, 1 or 2 for Value, Percent or Chunk; any other number is
                // reported as Value.
                switch (CallMethod<int>("get_barType()"))
                {
                    case 0:
                        return ProgressBarType.Value;
                    case 1:
                        return ProgressBarType.Percent;
                    case 2:
                        return ProgressBarType.Chunk;
                    default:
                        return ProgressBarType.Value;
                }
            }
        }
        #endregion

        #region Orientation
        /// <summary>
        /// Gets the ProgressBar orientation
        /// </summary>
        public ProgressBarOrientation Orientation
        {
            get
            {
                // 0 is horizontal and 1 is vertical; any other number falls back to Horizontal.
                switch (CallMethod<int>("get_orientation()"))
                {
                    case 0:
                        return ProgressBarOrientation.Horizontal;
                    case 1:
                        return ProgressBarOrientation.Vertical;
                    default:
                        return ProgressBarOrientation.Horizontal;
                }
            }
        }
        #endregion

        #region ChunksCount
        /// <summary>
        /// Gets the number of chunks
        /// </summary>
        public int ChunksCount
        {
            get
            {
                return CallMethod<int>("get_chunksCount()");
            }
        }
        #endregion

        #region Reversed
        /// <summary>
        /// Gets whether the ProgressBar is reversed
        /// </summary>
        public bool Reversed
        {
            get
            {
                return CallMethod<bool>("get_reversed()");
            }
        }
        #endregion

        #region AnimationDuration
        /// <summary>
        /// Gets or sets the Animation duration
        /// </summary>
        public int AnimationDuration
        {
            get
            {
                try
                {
                    return CallMethod<int>("get_animationSettings().duration");
                }
                catch (Exception)
                {
                    throw new Exception("No duration set.//duration is undefined");
                }
            }
            set
            {
                // set_animationSettings replaces both fields, so the current enableChunkAnimation
                // is read first and written back with the new duration.
                string script = "set_animationSettings({duration: " + value.ToString().ToLower(CultureInfo.CurrentCulture) + ", enableChunkAnimation: " + CallMethod<bool>("get_animationSettings().enableChunkAnimation").ToString().ToLower() + "})";
                CallMethod<string>(script);
            }
        }
        #endregion

        #region EnableChunkAnimation
        /// <summary>
        /// Gets or sets whether the chunk animation is enabled
        /// </summary>
        public bool EnableChunkAnimation
        {
            get
            {
                try
                {
                    return CallMethod<bool>("get_animationSettings().enableChunkAnimation");
                }
                catch (Exception)
                {
                    throw new Exception("No chunkAnimation set. //enableChunkAnimation is undefinded");
                }
            }
            set
            {
                // The current duration is read and sent along with the new flag so that setting
                // the flag keeps the duration.
                string script = "set_animationSettings({duration: " + CallMethod<int>("get_animationSettings().duration").ToString().ToLower() + ",enableChunkAnimation: " + value.ToString().ToLower(CultureInfo.CurrentCulture) + "})";
                CallMethod<string>(script);
            }
        }
        #endregion
		/// <summary>
        /// Finds the whole RadProgressBar using the applied FindExpression.
        /// </summary>
        /// <param name="e">Element <paramref name="e"/></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
        }

        /// <summary>
        /// Initialize the locator expression
        /// </summary>
        private void InitializeProgressBarLocator()
        {
            progressBarLocator = new HtmlFindExpression(
                "class=~RadProgressBar",
                "TagName=div"
            );
        }
    }
}
