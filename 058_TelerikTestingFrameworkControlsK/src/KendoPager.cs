using System;
using System.Collections.Generic;
using System.Web;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Linq;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    /// <summary>
    /// Page object for a pager widget, driven partly by its client-side script object.
    /// </summary>
    public class KendoPager : KendoUIControlBase
    {
        IList<HtmlListItem> pages;
        int pagesCount;

        public KendoPager() : base()
        {

        }

        public KendoPager(Element element)
            : base(element)
        {

        }

        public override string ClientSideLocator
        {
            get
            {
                // Without an ID, the widget is located by tag name and tag index. For example, the
                // third div becomes $("div:eq(2)").
                if (ID != String.Empty)
                {
                    return String.Format("$('#{0}').data('kendoPager')", ID);
                }
                else
                {
                    return String.Format("$(\"{0}:eq({1})\").data(\"kendoPager\")", this.BaseElement.TagName, this.BaseElement.TagNameIndex);
                }
            }
        }

        /// <summary>
        /// Gets the pages in the pager.
        /// </summary>
        public IList<HtmlListItem> Pages
        {
            get
            {
                // The list is built once and is never reset, so later page changes in the DOM are
                // not seen.
                if (pages == null)
                {
                    pages = new List<HtmlListItem>(this.Find.AllControls<HtmlListItem>());
                }

                return pages;
            }
        }

        /// <summary>
        /// Gets the total count of the pages in the pager.
        /// </summary>
        public int PagesCount
        {
            get
            {
                // Also stores the count in a field, but nothing shown reads that field.
                pagesCount = Pages.Count;
                return pagesCount;
            }
        }

        /// <summary>
        /// Gets the current selected (highlighted) page in the pager.
        /// </summary>
        public string SelectedPage
        {
            get
            {
                // Calls the widget's page() method, so the value is the page number in text form.
                return this.CallMethod<String>("page()");
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        /// <summary>
        /// Select a page from the pager using its page number.
        /// </summary>
        /// <param name="pageTitle">The title of the page (number) you want to select.</param>
        public void SelectPage(string pageTitle)
        {
            for (int i = 0; i < Pages.Count; i++)
            {
                // Compares the text of the first child exactly, with no trimming. Nothing is
                // clicked when no page matches.
                if (Pages[i].ChildNodes[0].InnerText == pageTitle)
                {
                    Pages[i].ChildNodes[0].As<HtmlAnchor>().Click();
                    break;
                }
            }
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("data-role=pager");
        }

    }
}
