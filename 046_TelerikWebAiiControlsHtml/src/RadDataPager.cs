using System;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps access to a Telerik RadDataPager control in the browser.
    /// </summary>
    public class RadDataPager : HtmlContainerControl
    {
        #region Fields
        private HtmlFindExpression dataPagerLocator;
        private string dataPagerId;
        private RadNumericTextBox pagerNumericTextBox;
        private RadComboBox pageSizeCombo;
        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public RadDataPager() 
        {
            InitializeDataPagerLocator();
        }

        /// <summary>
        /// Constructor initializing with an existing element.
        /// </summary>
        /// <param name="element"></param>
        public RadDataPager(Element element)
            : base(element)
        {
            InitializeDataPagerLocator();
        }

        #endregion //Constructors

        #region Public Methods

        /// <summary>
        /// ClientSideLocator.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Uses the ID saved in AssignElement; before an element is assigned this produces
                // $find('') and finds nothing.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "$find('{0}')", dataPagerId);
            }
        }

        /// <summary>
        /// LocatorExpression is used internally in WebAii to specify HtmlControl type.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return dataPagerLocator; }
        }

        /// <summary>
        /// The ID of the control.
        /// </summary>
        public string ClientId
        {
            get { return dataPagerId; }
        }

        /// <summary>
        /// Gets or sets the pager current page index (starting from 0).
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return this.CallMethod<int>("get_currentPageIndex()");
            }
            set
            {
                // The index is zero-based and sent as a quoted string, so the client setter
                // receives text such as '2', not a number.
                this.CallMethod<int>(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "set_currentPageIndex('{0}')", value));
            }
        }

        /// <summary>
        /// Gets the total number of pages in the data pager.
        /// </summary>
        public int PageCount
        {
            get
            {
                return this.CallMethod<int>("get_pageCount()");
            }
        }

        /// <summary>
        /// Gets or sets the pager page size.
        /// </summary>
        public int PageSize
        {
            get
            {
                return this.CallMethod<int>("get_pageSize()");
            }
            set
            {
                // Sent as a quoted string, the same way as the page index.
                this.CallMethod<int>(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "set_pageSize('{0}')", value));
            }
        }

        /// <summary>
        /// Gets the total row count of the items in the control.
        /// </summary>
        public int TotalRowCount
        {
            get
            {
                return this.CallMethod<int>("get_totalRowCount()");
            }
        }

        /// <summary>
        /// Gets the Data Pager numeric text box.
        /// </summary>
        public RadNumericTextBox PagerNumericTextBox
        {
            get
            {
                // Cached after the first lookup; AssignElement clears the cache so a new element
                // gets a fresh search.
                if (pagerNumericTextBox == null)
                {
                    // Matches on the wrapper element of the go-to-page numeric box, using a
                    // partial id match.
                    pagerNumericTextBox = this.Find.ByAttributes<RadNumericTextBox>("id=~GoToPageTextBox_wrapper");
                }
                return pagerNumericTextBox;
            }
        }

        /// <summary>
        /// Gets the Data Pager page size combo box.
        /// </summary>
        public RadComboBox PageSizeCombo
        {
            get
            {
                if (pageSizeCombo == null)
                {
                    pageSizeCombo = this.Find.ByAttributes<RadComboBox>("id=~PageSizeComboBox");
                }
                return pageSizeCombo;
            }
        }

        /// <summary>
        /// Gets the current render mode.
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // The client returns the mode as a number: 1 Classic, 2 Lightweight, 3 Native,
                    // 4 Mobile. Any other value falls back to Classic.
                    int result = this.CallMethod<int>("get_renderMode()");
                    var renderingMode = RenderMode.Classic;

                    switch (result)
                    {
                            case 1:
                                {
                                    renderingMode = RenderMode.Classic; 
                                }
                                break;
                            case 2:
                                {
                                    renderingMode = RenderMode.Lightweight; 
                                }
                                break;
                            case 3:
                                {
                                    renderingMode = RenderMode.Native; 
                                }
                                break;
                            case 4:
                                {
                                    renderingMode = RenderMode.Mobile; 
                                }
                                break;
                            default: renderingMode = RenderMode.Classic; break;
                    }

                    return renderingMode;
                }
                catch (Exception ex)
                {
                    // Only a failing client call maps to Classic; this is the case when
                    // get_renderMode is not available on the page. Other exceptions are thrown
                    // again.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    else
                    {
                        throw ex;
                    }
                }

            }
        }

        /// <summary>
        /// AssignElement override sets the actual element for the current control.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (ValidateControl())
                {
                    // Cached child controls belong to the previous element, so they are dropped
                    // before the ID changes.
                    pagerNumericTextBox = null;
                    pageSizeCombo = null;
                    dataPagerId = this.ID;
                }
            }
            catch (Exception ex)
            {
                // Reports the failure to the framework and then rethrows, so the caller still sees
                // the original exception.
                this.AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the RadControlAssert object for the current RadDataPager.
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Goes to the next page.
        /// </summary>
        public void NextPage()
        {
            // The ~ prefix makes this a partial id match, so any child whose id contains
            // _NextButton is found.
            var nextButton = this.Find.ById<HtmlControl>("~_NextButton");

            if (nextButton == null)
            {
                throw new InvalidOperationException("No 'next page' button to click on!");
            }

            nextButton.Click();
            // Refresh re-reads the element after the click, since paging re-renders the pager.
            this.Refresh();
        }

        /// <summary>
        /// Goes to the next pages.
        /// </summary>
        public void NextPages()
        {
            // The "..." links come in DOM order: the last one moves forward, the first one moves
            // back. On a page with a single "..." link both methods click the same link.
            var nextPagesButton = GetNextPrevPagesLinks(this).Last();

            if (nextPagesButton == null)
            {
                throw new InvalidOperationException("No 'next pages' button to click on!");
            }

            nextPagesButton.Click();
            this.Refresh();
        }

        /// <summary>
        /// Goes to the previous page.
        /// </summary>
        public void PreviousPage()
        {
            var prevButton = this.Find.ById<HtmlControl>("~_PrevButton");

            if (prevButton == null)
            {
                throw new InvalidOperationException("No 'previous page' button to click on!");
            }

            prevButton.Click();
            this.Refresh();
        }

        /// <summary>
        /// Goes to the previous pages.
        /// </summary>
        public void PreviousPages()
        {
            var prevButton = GetNextPrevPagesLinks(this).First();

            if (prevButton == null)
            {
                throw new InvalidOperationException("No 'previous pages' button to click on!");
            }

            prevButton.Click();
            this.Refresh();
        }

        /// <summary>
        /// Goes to the first page.
        /// </summary>
        public void FirstPage()
        {
            var firstButton = this.Find.ById<HtmlControl>("~_FirstButton");

            if (firstButton == null)
            {
                throw new InvalidOperationException("No 'first page' button to click on!");
            }

            firstButton.Click();
            this.Refresh();
        }

        /// <summary>
        /// Goes to the last page.
        /// </summary>
        public void LastPage()
        {
            var lastButton = this.Find.ById<HtmlControl>("~_LastButton");

            if (lastButton == null)
            {
                throw new InvalidOperationException("No 'last page' button to click on!");
            }

            lastButton.Click();
            this.Refresh();
        }

        /// <summary>
        /// Clicks the 'Go' button.
        /// </summary>
        public void Page()
        {
            // Exact class match: elements with extra classes beyond rdpPagerButton are not found.
            var goButton = this.Find.ByAttributes<HtmlControl>("class=rdpPagerButton");

            if (goButton == null)
            {
                throw new InvalidOperationException("No 'Go' button to click on!");
            }

            goButton.Click();
            this.Refresh();
        }

        /// <summary>
        /// Goes to a given page number.
        /// </summary>
        /// <param name="pageNumber"></param>
        public void LoadPage(int pageNumber)
        {
            var numPart = this.Find.ByAttributes<HtmlDiv>("class=~rdpNumPart");
            HtmlAnchor destinationLink;

            // Lightweight mode renders the page number directly inside the anchor; other modes
            // wrap it in a span inside the anchor, so the anchor is reached through the span's
            // parent.
            if (RenderMode == RenderMode.Lightweight)
            {
                // Page numbers are one-based as shown on the page, unlike CurrentPageIndex, which
                // is zero-based: page 3 here is index 2.
                destinationLink = numPart.Find.ByContent<HtmlAnchor>(pageNumber.ToString());
            }
            else
            {
                destinationLink = numPart.Find.ByContent<HtmlSpan>(pageNumber.ToString()).Parent<HtmlAnchor>();
            }

            if (destinationLink != null)
            {
                // Unlike the other navigation methods, no Refresh follows this click.
                destinationLink.Click();
                return;
            }

            throw new InvalidOperationException("Cannot locate a page number '" + pageNumber + "'!");
        }
        #endregion //Public Methods

        #region Overridden methods

        /// <summary>
        /// Gets a collection of the Next/Prev Pages (...) links.
        /// </summary>
        /// <param name="dataPagerDiv"></param>
        /// <returns></returns>
        private static ReadOnlyCollection<HtmlAnchor> GetNextPrevPagesLinks(HtmlControl dataPagerDiv)
        {
            // A link counts only when its first child node is a span whose text is exactly "...",
            // or, when it has no child element, its own text is exactly "..."; numbered page links
            // are skipped.
            return dataPagerDiv.Find.ByAttributes<HtmlDiv>("class=~rdpNumPart").Find.AllByCustom<HtmlAnchor>(link => link.BaseElement.Children.Count > 0
                ? link.BaseElement.ChildNodes[0].As<HtmlSpan>().TextContent.Equals("...")
                : link.TextContent.Equals("..."));
        }
        #endregion //Overridden Methods

        #region Privates

        /// <summary>
        /// Initializes the data pager locator against the expression: class=~RadDataPager_.
        /// </summary>
        private void InitializeDataPagerLocator()
        {
            // Partial class match on RadDataPager_, so a pager with any skin suffix after the
            // underscore matches.
            this.dataPagerLocator = new HtmlFindExpression(new string[] { 
                                          "class=~RadDataPager_", 
                                          "tagname=div"});
        }

        #endregion //Privates
    }
}
