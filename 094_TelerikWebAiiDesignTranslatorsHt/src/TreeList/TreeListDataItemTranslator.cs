/*
 * Locates the data rows of a tree list so that cells can be searched beneath them and row state
 * can be verified. Rows are found as tr elements with a class condition plus a tbody constraint at
 * hierarchy offset -1. The expression is cached on first use and searched only within elements
 * located by TreeListTranslator.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Design.Translators.Html.Properties;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;


namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public class TreeListDataItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Filled lazily by Locators and reused on every later read.
        /// </summary>
        private IFindExpression[] findExpressions = null;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    HtmlFindExpression br = new HtmlFindExpression("class=~rtl", "tagname=tr");
                    HtmlFindExpression hierarchyConstraint = new HtmlFindExpression("tagname=tbody");
                    HierarchyConstraint co = new HierarchyConstraint(hierarchyConstraint, new int[] { -1 });

                    br.AddHierarchyConstraint(co);

                    findExpressions = new IFindExpression[] { br };
                }

                return findExpressions;
            }
        }


        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(TreeListTranslator)};
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(Telerik.WebAii.Controls.Html.TreeListDataItem);
            }
        }

        public Type[] GetVerifications()
        {
            // Row state is the only verification this locator offers.
            return new Type[] { typeof(TreeListDataItemStateVerificationDescriptor) };
        }

        /// <summary>
        /// Always returns false with a null descriptor, so no action is ever recorded at row level.
        /// Clicks inside a row are translated by TreeListDataCellTranslator, whose ParentLocators
        /// place it beneath this translator.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
           
            return false;
        }
     
    }
}
