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
    /// Page object for a panel bar. It expands, collapses and selects panels through the widget's
    /// script.
    /// </summary>
    public class KendoPanelBar : KendoUIContainerControlBase
    {
        IList<KendoPanel> panels;

        public KendoPanelBar() : base()
        {
        }

        public KendoPanelBar(Element element)
            : base(element)
        {

        }

        public override string ClientSideLocator
        {
            get
            {
                if (this.ID != String.Empty)
                {
                    return String.Format("$('#{0}').data('kendoPanelBar')", this.ID);
                }
                else
                {
                    // Without an ID, the widget is located by tag name and tag index. For example,
                    // the first ul becomes $("ul:eq(0)").
                    return String.Format("$(\"{0}:eq({1})\").data(\"kendoPanelBar\")", this.BaseElement.TagName, this.BaseElement.TagNameIndex);
                }
            }
        }

        /// <summary>
        /// Gets all the panels currently in the PanelBar
        /// </summary>
        public IList<KendoPanel> AllPanels
        {
            get
            {
                // The list is cached until AssignElement runs again, which clears it.
                if (panels == null)
                {
                    panels = new List<KendoPanel>(this.Find.AllControls<KendoPanel>());
                }

                return panels;
            }
        }

        public string PanelBarId
        {
            get
            {
                return this.ID;
            }
        }

        /// <summary>
        /// Gets the expand mode of the panel bar control.
        /// </summary>
        public string ExpandMode
        {
            get
            {
                // Reads the option value directly and calls no widget method.
                return this.CallMethod<string>("options.expandMode");
            }
        }

        /// <summary>
        /// Expands a panel at a specific index in the PanelBar
        /// </summary>
        /// <param name="index">The index of the panel to Expand</param>
        public void ExpandPanelByIndex(int index)
        {
            // On older releases the index is a position in AllPanels and is converted to a
            // page-wide li tag index. On newer releases it is passed through unchanged.
            if (TelerikComponentsVersion < TelerikComponentsVersion.R1_2014)
            {
                // li:eq counts every li on the page, so the tag index must be page-wide for this
                // selector to pick the right item.
                this.CallMethod<String>(String.Format("expand($('li:eq({0})'))", AllPanels[index].BaseElement.TagNameIndex));
            }
            else
            {
                this.CallMethod<String>(String.Format("expand($('li:eq({0})'))", index));
            }
        }

        /// <summary>
        /// Collapses a panel at a specific index in the PanelBar
        /// </summary>
        /// <param name="index">The index of the panel to Collapse</param>
        public void CollapsePanelByIndex(int index)
        {
            // Uses the same index rules as ExpandPanelByIndex.
            if (TelerikComponentsVersion < TelerikComponentsVersion.R1_2014)
            {
                this.CallMethod<String>(String.Format("collapse($('li:eq({0})'))", AllPanels[index].BaseElement.TagNameIndex));
            }
            else
            {
                this.CallMethod<String>(String.Format("collapse($('li:eq({0})'))", index));
            }
        }

        /// <summary>
        /// Selects a panel at a specific index in the PanelBar
        /// </summary>
        /// <param name="index">The index of the panel to Select</param>
        public void SelectByIndex(int index)
        {
            // The index is always a position in AllPanels, whatever the release, and an
            // out-of-range value throws.
            this.CallMethod<String>(String.Format("select($('li:eq({0})'))", AllPanels[index].BaseElement.TagNameIndex));
        }

        /// <summary>
        /// Finds all Panels based on a certain C# lambda expression
        /// </summary>
        /// <param name="predicate">The C# lambda expression</param>
        /// <returns></returns>
        public IList<KendoPanel> FindItems(Predicate<KendoPanel> predicate)
        {
            // Searches every descendant panel, including nested ones. The result is a new list
            // each time and is never cached.
            return new List<KendoPanel>(this.Find.AllByCustom(predicate));
        }

        /// <summary>
        /// Searches through the Panels and find a Panel based on a certain C# lambda expression
        /// </summary>
        /// <param name="predicate">The C# lambda expression</param>
        /// <returns></returns>
        public KendoPanel FindTab(Predicate<KendoPanel> predicate)
        {
            // Returns the first matching panel.
            return this.Find.ByCustom(predicate);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // Clears the cached panel list so that the next read of AllPanels finds the panels
                // again under the new element.
                panels = null;
            }
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("data-role=panelbar");
        }
    }
}
