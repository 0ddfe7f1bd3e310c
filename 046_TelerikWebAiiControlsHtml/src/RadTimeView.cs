namespace Telerik.WebAii.Controls.Html
{
    #region Using directives

    using System;
    using System.Threading;
    using System.Globalization;

    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.ObjectModel;

    #endregion

    /// <summary>
    /// A Rad control wrapper that enable users to get references and perform actions on a RadTimeView.
    /// </summary>
    public class RadTimeView : HtmlContainerControl
    {
        #region Private members
        private HtmlFindExpression timeViewLocator;
        #endregion 

        #region Constructors

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public RadTimeView()
        {
            // Initialize the parent locator expression.
            this.InitializeTimeViewLocator();
        }

        /// <summary>
        /// Wraps a element as a RadTimeView.
        /// </summary>
        /// <param name="element"></param>
        public RadTimeView(Element element)
            : base(element)
        {
            // Initialize the parent locator expression.
            this.InitializeTimeViewLocator();
        }
        #endregion 

        #region Public interface

        /// <summary>
        /// Gets the custom find locator expression for this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.timeViewLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Uses the element's own id, so the time view must carry the same id as its client
                // component.
                return string.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Gets the culture for this time view.
        /// </summary>
        public string Culture
        {
            get 
            { 
                return this.CallMethod<string>(string.Format("get_culture()"), null); 
            }
        }

        /// <summary>
        /// Gets the time format for this time view.
        /// </summary>
        public string TimeFormat
        {
            get 
            {
                return this.CallMethod<string>(string.Format("get_timeFormat()"), null);
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Assigns the specific element reference to this object.
        /// </summary>
        /// <param name="e">The element reference.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Check for failure to populate element.
            this.ValidateControl();
        }

        /// <summary>
        /// Selects the provided time view part as string.
        /// </summary>
        /// <param name="selectedTimeValue">The selected time value.</param>
        public void SelectTime(string selectedTimeValue)
        {
            // Get the time in a date time format
            DateTime timeToSelect = DateTime.Parse(selectedTimeValue, CultureInfo.GetCultureInfo(Culture));

            SelectTime(timeToSelect);
        }

        /// <summary>
        /// Selects the provided time view part as DateTime.
        /// </summary>
        /// <param name="selectedTime">The selected time part.</param>
        public void SelectTime(DateTime selectedTime)
        {
            SelectTime(selectedTime, Culture, TimeFormat);
        }

        /// <summary>
        /// Selects the provided time view part as DateTime, with additiona culture and format.
        /// </summary>
        /// <param name="selectedTime">The selected time part.</param>
        /// <param name="currentCulture">The culture to use.</param>
        /// <param name="currentTimeFormat">The time format to use.</param>
        public void SelectTime(DateTime selectedTime, string currentCulture, string currentTimeFormat)
        {
            // This changes the calling thread's culture and leaves it changed after the method
            // returns. The ToString call below relies on it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(currentCulture);

            // Convert the DateTime into string
            string timeToSelect = selectedTime.ToString(currentTimeFormat);

            // Find the a tag which contains the requested time
            HtmlControl cell = this.Find.ByContent<HtmlAnchor>(timeToSelect);

            // Reaching this point means no anchor with exactly that text exists, and the selection
            // fails with the text included in the message.
            if (cell == null)
            {
                throw new InvalidOperationException("Time selection action failure: cannot locate cell containing text '" + timeToSelect + "'.");
            }

            cell.Click();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Method initializes the locator expression of the control.
        /// </summary>
        private void InitializeTimeViewLocator()
        {
            // Matches any div whose id contains "timeView".
            this.timeViewLocator = new HtmlFindExpression("id=~timeView", "tagname=div");
        }
        #endregion
    }
}
