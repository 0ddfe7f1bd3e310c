using System;
using System.Linq;
using System.Web;
using ArtOfTest.Common;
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
    /// Page object for one item of a panel bar.
    /// </summary>
    public class KendoPanel : KendoUIControlBase
    {
        HtmlSpan linkElement;
        HtmlSpan arrowSpan;
        KendoPanelBar parentPanelBar;

        public KendoPanel() : base()
        {
        }

        public KendoPanel(Element element)
            : base(element)
        {

        }

        /// <summary>
        /// Gets whether the Panel is selected (highlighted) or not
        /// </summary>
        public bool Selected
        {
            get
            {
                // Widget releases before R1_2012 use the class name k-state-highlight, and later
                // ones use k-state-highlighted.
                if (TelerikComponentsVersion < TelerikComponentsVersion.R1_2012)
                {
                    return CssClass.Contains("k-state-highlight");
                }
                else
                {
                    return CssClass.Contains("k-state-highlighted");
                }
            }
        }

        /// <summary>
        /// Gets whether the Panel is expanded or not
        /// </summary>
        public bool Expanded
        {
            get
            {
                return CssClass.Contains("k-state-active");
            }

        }

        /// <summary>
        /// Gets the Title of the Panel
        /// </summary>
        public string PanelTitle
        {
            get
            {
                // Throws if the element failed validation, because the link is then never found.
                return linkElement.InnerText.Trim();
            }
        }

        /// <summary>
        /// Gets the index of the Panel
        /// </summary>
        public int PanelIndex
        {
            get
            {
                // Position among sibling elements with the same tag.
                return this.BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// The panel's position in the panel bar's AllPanels, which the bar's older code path takes.
        /// </summary>
        private int AllPanelsIndex
        {
            get
            {
                return PanelBar.AllPanels.ToList().FindIndex(panel => panel.BaseElement.Equals(this.BaseElement));
            }
        }

        /// <summary>
        /// Gets the PanelBar element of this panel.
        /// </summary>
        public KendoPanelBar PanelBar
        {
            get
            {
                // Null when no ancestor panel bar was found in AssignElement.
                return parentPanelBar;
            }
        }

        public bool Disabled
        {
            get
            {
                return CssClass.Contains("k-state-disabled");
            }
        }

        /// <summary>
        /// Selects the Panel
        /// </summary>
        public void Select()
        {
            this.CallMethod<String>("select()");
        }

        /// <summary>
        /// Expands the Panel
        /// </summary>
        public void Expand()
        {
            // Does nothing when the panel is already expanded, so calling it again is harmless.
            if (!Expanded)
            {
                // The index argument means different things by release. Older releases take a
                // panel position that the bar maps to a tag index. Newer releases take the tag
                // index directly.
                if (TelerikComponentsVersion < TelerikComponentsVersion.R1_2014)
                {
                    PanelBar.ExpandPanelByIndex(AllPanelsIndex);
                }
                else
                {
                    PanelBar.ExpandPanelByIndex(this.BaseElement.TagNameIndex);
                }
            }
        }

        /// <summary>
        /// Collapses the Panel
        /// </summary>
        public void Collapse()
        {
            // Does nothing when the panel is already collapsed.
            if (Expanded)
            {
                if (TelerikComponentsVersion < TelerikComponentsVersion.R1_2014)
                {
                    PanelBar.CollapsePanelByIndex(AllPanelsIndex);
                }
                else
                {
                    PanelBar.CollapsePanelByIndex(this.BaseElement.TagNameIndex);
                }
            }
        }

        /// <summary>
        /// Toggles the Panel. If it's expanded it will be collapsed and if it's collapsed it will be expanded.
        /// </summary>
        public void Toggle()
        {
            if (Expanded)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // The child lookups run only on a valid element; otherwise the fields stay null.
            if (ValidateControl())
            {
                linkElement = Find.ByAttributes("class=~k-link").As<HtmlSpan>();
                arrowSpan = this.Find.ByAttributes<HtmlSpan>("class=~k-i-arrow");
                parentPanelBar = this.Parent<KendoPanelBar>();
            }
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression exp = new HtmlFindExpression(
                String.Format("class=~{0}", "k-item"),
                    "TagName=li"
                    );


            // Any panelbar ancestor qualifies because of the -1 offset, so items in nested groups
            // match too.
            HierarchyConstraint hc = new HierarchyConstraint(new HtmlFindExpression("data-role=panelbar"),
                new int[] { -1 });

            exp.AddHierarchyConstraint(hc);

            matchExpression = exp;
        }
    }
}
