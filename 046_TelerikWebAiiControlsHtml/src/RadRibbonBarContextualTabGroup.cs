/*
 * Represents one contextual tab group of a ribbon bar and reads its properties from the ribbon's
 * client-side object. AssignElement records the enclosing ribbon's ID. ClientSideLocator combines
 * that ID with the group's position among its sibling groups to address the group's client object.
 * Text, IsActive and TabCount pass their script fragments to CallMethod, which pairs them with
 * that locator. The position is recomputed from the DOM every time it is read.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarContextualTabGroup : HtmlContainerControl
    {
        HtmlFindExpression expressionList;
        HtmlAnchor linkElement;
        /// <summary>
        /// ID of the enclosing RadRibbonBar, set in AssignElement; ClientSideLocator needs it to be
        /// set first.
        /// </summary>
        string ribbonID;

        #region Constructors
        public RadRibbonBarContextualTabGroup(Element element)
            : base(element)
        {
            InitializeRibbonBarContextualTabGroupLocator();
        }

        public RadRibbonBarContextualTabGroup()
        {
            InitializeRibbonBarContextualTabGroupLocator();
        }
        #endregion

        #region BaseControl Overrides

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.expressionList;
            }
        }

        /// <summary>
        /// Example: with ribbon ID R and this group second among its siblings, Index is 1 and the
        /// result is $find('R').get_contextualTabGroups()['1'].
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}').get_contextualTabGroups()['{1}']", this.ribbonID, this.Index);
            }
        }

        #endregion

        #region Client Side API
        /// <summary>
        /// Gets the text of the tab group.
        /// </summary>
        public string Text
        {
            get
            {
                return this.CallMethod<string>("get_text()");
            }
        }

        /// <summary>
        /// Gets the index of the tab group.
        /// </summary>
        public int Index
        {
            get
            {
                // Gathers every contextual tab group in the enclosing ul and finds this one by
                // comparing AbsoluteTagIndex values. A freshly created wrapper therefore matches
                // this one when both wrap the same element.
                IList<RadRibbonBarContextualTabGroup> TabGroups = new List<RadRibbonBarContextualTabGroup>(this.Parent<HtmlUnorderedList>().Find.AllControls<RadRibbonBarContextualTabGroup>());
                for (int i = 0; i < TabGroups.Count; i++)
                {
                    if (this.BaseElement.AbsoluteTagIndex == TabGroups[i].BaseElement.AbsoluteTagIndex)
                    {
                        return i;
                    }
                }
                // When no match is found, 0 is returned, the same value as for the first group.
                return 0;
            }
        }

        /// <summary>
        /// Gets the value specifying whether the tab group is currently active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.CallMethod<bool>("get_isActive()");
            }
        }
        /// <summary>
        /// Returns the count of the tabs in the tab group.
        /// </summary>
        public int TabCount
        {
            get
            {
                return this.CallMethod<int>("get_tabs().length");
            }
        }

        #endregion

        #region Basic Overrides
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                RadRibbonBar ribbon = this.Parent<RadRibbonBar>();
                this.ribbonID = ribbon.ID;
            }
        }
        #endregion

        #region AssertThat
        /// <summary>
        /// Assert that the given control has correct attribute values
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Init Helpers
        private void InitializeRibbonBarContextualTabGroupLocator()
        {
            expressionList = new HtmlFindExpression("class=~rrbContextualTab", "TagName=li");
        }
        #endregion
    }
}
