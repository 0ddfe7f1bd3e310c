/*
 * Locates data rows of a Kendo grid so that row-level verifications can be offered. A row matches
 * when it is a tr that is not a grouping row, its parent is a tbody and a role=grid table sits two
 * levels up. ParentLocators puts it under KendoUIGridTranslator, and the cell translator in turn
 * names this one as its parent. It records no actions and offers only the row-selected
 * verification.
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
    public class KendoUIGridDataItemTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        #region IControlLocator Members

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Created on first access and reused on later reads.
                if (findExpressions == null)
                {
                    // Grouping rows are excluded here and picked up by KendoUIGridGroupTranslator,
                    // whose expression differs only in this class test.
                    HtmlFindExpression lastTH = new HtmlFindExpression("class=!k-grouping-row", "tagname=tr");
                    HtmlFindExpression lastBody = new HtmlFindExpression("tagname=tbody");
                    HtmlFindExpression theTable = new HtmlFindExpression("tagname=table", "role=grid");

                    // -1 is the row's direct parent and -2 the table above that tbody. The cell
                    // locator checks the same layout from one level lower.
                    HierarchyConstraint theConstraint = new HierarchyConstraint(lastBody, new int[] { -1 });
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
                return typeof(KendoGridDataItem);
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
            // Always false with a null descriptor, so clicks on a row are not recorded as steps at
            // this level.
            recordedDescriptor = null;
            ArtOfTest.WebAii.ObjectModel.Element element = command.Element;
            return false;
        }

        #endregion IActionTranslator Members

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(KendoUIRowSelectedVerificationDescriptor) };
        }

        #endregion IVerificationProvider Members
    }
}
