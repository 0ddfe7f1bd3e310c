/*
 * Locates individual data cells inside a Kendo grid row and turns clicks on them into
 * KendoDataCellClick steps. The find expression accepts a td with role=gridcell only when its
 * parent row is not a grouping row and a role=grid table sits three levels up. ParentLocators
 * places this translator under the data-row translator. Any click located on such a cell is
 * recorded with the cell's indices, and the cell offers text and selection verifications.
 */
using System;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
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
using Telerik.TestStudio.Translators.KendoUI.Grid;

using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
    public class KendoUIGridDataCellTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        #region IControlLocator Members

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Built once on first read and cached.
                if (findExpressions == null)
                {
                    HtmlFindExpression lastTH = new HtmlFindExpression("tagname=td", "role=gridcell");
                    HtmlFindExpression theTable = new HtmlFindExpression("tagname=table", "role=grid");
                    // Offset -3 walks from td through tr and tbody to the table, so the grid table
                    // must be exactly three levels above the cell.
                    HierarchyConstraint theConstraint = new HierarchyConstraint(theTable, new int[] { -3 });

                    // Excludes grouping rows, which KendoUIGridGroupTranslator matches instead;
                    // offset -1 applies the test to the cell's direct parent row.
                    HtmlFindExpression theRow = new HtmlFindExpression("tagname=tr", "class=!k-grouping-row");
                    HierarchyConstraint theRowConstraint = new HierarchyConstraint(theRow, new int[] { -1 });

                    lastTH.AddHierarchyConstraint(theConstraint);
                    lastTH.AddHierarchyConstraint(theRowConstraint);

                    findExpressions = new HtmlFindExpression[] { lastTH };
                }

                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(KendoUIGridDataItemTranslator) };
            }
        }


        public override Type ControlType
        {
            get
            {
                return typeof(KendoGridDataCell);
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
            recordedDescriptor = null;
            ArtOfTest.WebAii.ObjectModel.Element element = command.Element;
            string cssClass = element.CssClassAttributeValue;

            // Every Click is recorded, whichever child of the cell was the target. The indices
            // come from the located cell, not from command.Element.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                KendoGridDataCell clickedCell = translatorLocatorElement.As<KendoGridDataCell>();
                recordedDescriptor = new KendoDataCellClick(translatorLocatorElement, clickedCell.HIndex, clickedCell.VIndex);
                return true;
            }

            return false;


        }

        #endregion IActionTranslator Members

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(KendoUIGridDataCellVerificationDescriptor), typeof(KendoUICellSelectedVerificationDescriptor) };
        }

        #endregion IVerificationProvider Members


    }


}
