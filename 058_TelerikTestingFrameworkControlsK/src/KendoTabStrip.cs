using System;
using System.Collections.Generic;
using System.Web;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Win32.Dialogs;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    /// <summary>
    /// Page object for a tab strip, located by its data-role attribute.
    /// </summary>
    public class KendoTabStrip : KendoUIContainerControlBase
    {
        IList<KendoTab> tabs;

        public KendoTabStrip() : base()
        {

        }

        public KendoTabStrip(Element element)
            : base(element)
        {

        }

        public override string ClientSideLocator
        {
            get
            {
                if (this.ID != String.Empty)
                {
                    return String.Format("$('#{0}').data('kendoTabStrip')", this.ID);
                }
                else
                {
                    // Without an ID, the widget is located by tag name and tag index. For example,
                    // the second div becomes $("div:eq(1)").
                    return String.Format("$(\"{0}:eq({1})\").data(\"kendoTabStrip\")", this.BaseElement.TagName, this.BaseElement.TagNameIndex);
                }
            }
        }

        /// <summary>
        /// Gets all the tabs currently in the TabStrip
        /// </summary>
        public IList<KendoTab> AllTabs
        {
            get
            {
                // The list is built once and, unlike the panel bar's, is never cleared, even when
                // AssignElement runs again.
                if (tabs == null)
                {
                    tabs = new List<KendoTab>(this.Find.AllControls<KendoTab>());
                }

                return tabs;
            }
        }

        /// <summary>
        /// Selects a tab at a specific index in the TabStrip
        /// </summary>
        /// <param name="index">The index of the tab to Select</param>
        public void SelectByIndex(int index)
        {
            // The index is a position in AllTabs and is converted to a page-wide li tag index for
            // the selector. An out-of-range index throws.
            this.CallMethod<String>(String.Format("select($('li:eq({0})'))", AllTabs[index].BaseElement.TagNameIndex));
        }

        /// <summary>
        /// Finds all Tabs based on a certain C# lambda expression
        /// </summary>
        /// <param name="predicate">The C# lambda expression</param>
        /// <returns></returns>
        public IList<KendoTab> FindItems(Predicate<KendoTab> predicate)
        {
            // The result is a new list on each call and is never cached.
            return new List<KendoTab>(this.Find.AllByCustom(predicate));
        }

        /// <summary>
        /// Searches through the Tabs and find a Tab based on a certain C# lambda expression
        /// </summary>
        /// <param name="predicate">The C# lambda expression</param>
        /// <returns></returns>
        public KendoTab FindTab(Predicate<KendoTab> predicate)
        {
            // Returns the first tab that matches.
            return this.Find.ByCustom(predicate);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("data-role=tabstrip");

        }

    }
}
