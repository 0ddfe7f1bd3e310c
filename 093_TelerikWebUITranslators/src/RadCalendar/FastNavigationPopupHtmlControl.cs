/*
 * Wraps the calendar's fast navigation popup for browser automation. Both constructors build a
 * locator that matches a div by its class attribute, so Locator is usable before any element is
 * bound. When an element is assigned and the control validates, it caches the OK, Today and Cancel
 * buttons and the two year paging links. IsFastNavigationOpen and the five button and link methods
 * read those cached fields, so AssignElement must run successfully before they are called.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class FastNavigationPopupHtmlControl : HtmlContainerControl
    {
        #region Member Variables

        private HtmlDiv fastNavigationPopUp;

        private HtmlInputButton theOkButton;

        private HtmlInputButton todayButton;

        private HtmlInputButton cancelButton;

        private HtmlAnchor previousYearsLink;

        private HtmlAnchor nextYearsLink;

        private FindParam fastNavLocator;
        
        #endregion

        #region Constructor(s)
        
        public FastNavigationPopupHtmlControl()
        {
            this.InitializeFastNavLocator();
        }
        
        public FastNavigationPopupHtmlControl(Element element) : base(element) 
        {
            this.InitializeFastNavLocator();
        }
        
        #endregion
        
        /// <summary>
        /// Gets the FindParam that is used to locate this specific popup in the application.
        /// </summary>
        public override FindParam Locator
        {
            get
            {
                return this.fastNavLocator;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the fast navigation is open or not.
        /// </summary>
        public bool IsFastNavigationOpen
        {
            get
            {
                return this.fastNavigationPopUp.IsVisible();
            }
        }

        public int FirstYear
        {
            get
            { 
                // Reads the text of the node at this index path under the control's element.
                // int.Parse throws a FormatException when that text is not a whole number, and the
                // path stops matching if the popup markup changes; LastYear below depends on the
                // layout in the same way.
                return int.Parse(this.Find.ByNodeIndexPath("0/0/0/2").InnerText);
            }
        }

        public int LastYear
        {
            get
            {
                return int.Parse(this.Find.ByNodeIndexPath("0/0/4/3").InnerText);
            }
        }
        
        #region Methods

        /// <summary>
        /// Assigns the element so it can retrieve the data from it.
        /// </summary>
        /// <param name="e">The element that corresponds to this control.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Any failure during the lookups is reported through AssignFailed and then rethrown
            // with a bare throw, so the caller still sees the original exception and its stack
            // trace.
            try
            {
                // When validation fails, the cached fields keep their earlier values, which are
                // null on a new instance.
                if (this.ValidateControl())
                {
                    this.fastNavigationPopUp = this.Find.ByAttributes<HtmlDiv>("class=RadCalendarFastNavPopup");

                    this.todayButton = this.Find.ById<HtmlInputButton>("rcMView_Today");

                    this.cancelButton = this.Find.ById<HtmlInputButton>("rcMView_Cancel");

                    this.theOkButton = this.Find.ById<HtmlInputButton>("rcMView_OK");

                    // The next and previous links share a parent path and differ only in the
                    // last-but-one index, 3 versus 2.
                    this.nextYearsLink = this.Find.ByNodeIndexPath<HtmlAnchor>("0/0/5/3/0");

                    this.previousYearsLink = this.Find.ByNodeIndexPath<HtmlAnchor>("0/0/5/2/0");
                }
            }
            catch (Exception e1)
            {
                AssignFailed(e1);

                throw;
            }
        }

        public void ClickOk()
        {
            this.theOkButton.Click();
        }

        public void ClickToday()
        {
            this.todayButton.Click();
        }

        public void ClickCancel()
        {
            this.cancelButton.Click();
        }

        public void PreviousYears()
        {
            this.previousYearsLink.Click();
        }

        public void NextYears()
        {
            this.nextYearsLink.Click();
        }

        public void SelectMonth(string month)
        {
            Find.ByContent<HtmlAnchor>(month).Click();
        }

        public void SelectYear(string year)
        {
            Find.ByContent<HtmlAnchor>(year).Click();
        }

        #region Private Helper Functions
        
        /// <summary>
        /// Initializes the HTML attributes of the FindParam for the popup.
        /// </summary>
        private void InitializeFastNavLocator() 
        {
            this.fastNavLocator = new FindParam("class=RadCalendarFastNavPopup");
            this.fastNavLocator.TagName = "div";
        }
        
        #endregion
        #endregion
    }
}
