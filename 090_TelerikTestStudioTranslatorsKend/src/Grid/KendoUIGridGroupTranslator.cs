/*
 * Locates the grouping rows of a Kendo grid and offers a group verification for them. The find
 * expression is the data-row expression with the class test reversed. It matches a tr with class
 * k-grouping-row whose parent is a tbody and whose grandparent is a role=grid table. It sits under
 * KendoUIGridTranslator, records no actions, and serves only for location and verification.
 */
using System;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.Common.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestingFramework.Controls.KendoUI;

using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
    /// <summary>
    /// Identifies and executes events for KendoGridGroups
    /// </summary>
    public class KendoUIGridGroupTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        #region IControlLocator Members

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Built once and cached in findExpressions.
                if (findExpressions == null)
                {
                    // Requires class k-grouping-row, the rows that the data-row and data-cell
                    // locators exclude.
                    HtmlFindExpression lastTH = new HtmlFindExpression("class=k-grouping-row", "tagname=tr");
                    HtmlFindExpression lastBody = new HtmlFindExpression("tagname=tbody");
                    HtmlFindExpression theTable = new HtmlFindExpression("tagname=table", "role=grid");

                    HierarchyConstraint theConstraint = new HierarchyConstraint(lastBody, new int[] { -1 });
                    // Uses the same -1 tbody and -2 table offsets as the data-row locator, so both
                    // look at rows of the same tbody.
                    HierarchyConstraint theGridConstraint = new HierarchyConstraint(theTable, new int[] { -2 });
                    
                    lastTH.AddHierarchyConstraint(theConstraint);
                    lastTH.AddHierarchyConstraint(theGridConstraint);

                    findExpressions = new HtmlFindExpression[] { lastTH };
                }

                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(KendoUIGridTranslator) };
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(KendoGridGroup);
            }
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { };
            }
        }

        #endregion IControlLocator Members

        #region IActionTranslator Members

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // No click on a group row becomes a step.
            recordedDescriptor = null;
            ArtOfTest.WebAii.ObjectModel.Element element = command.Element;
            return false;
        }

        #endregion IActionTranslator Members

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // The only verification offered for a group row.
            return new Type[] { typeof(KendoUIGridGroupVerificationDescriptor) };
        }

        #endregion IVerificationProvider Members
    }
}
