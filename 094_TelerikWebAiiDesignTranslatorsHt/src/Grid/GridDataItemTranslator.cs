namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

    /// <summary>
    /// Translator for the GridDataItem.
    /// </summary>
    public class GridDataItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Built once on first read of Locators and then reused.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the RadControls Locators used to locate the element
        /// at run time
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // One expression for each of the plain, alternating and edit row classes.
                if (this.findExpressions == null)
                {
                    this.findExpressions = new[]
                                           {
                                               GetFindParamByRowClass("rgRow"),
                                               GetFindParamByRowClass("rgAltRow"),
                                               GetFindParamByRowClass("rgEditRow") 
                                           };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Parent locator types
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new[] { typeof(GridTableViewTranslator) };
            }
        }

        /// <summary>
        /// Returns the control type the Control Locator this
        /// translator is tight to.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(GridDataItem); }
        }

        #endregion

        #region Publiv Methods

        /// <summary>
        /// Gets verifications.
        /// </summary>
        /// <returns>
        /// Returns list of all verification offered for this element.
        /// </returns>
        public Type[] GetVerifications()
        {
            return new[] { typeof(GridDataItemIdVerificationDescriptor), typeof(GridDataItemIndexVerificationDescriptor), typeof(GridDataItemStateVerificationDescriptor) };
        }

        /// <summary>
        /// Install translation actions in case the captured
        /// command does not need translation. 
        /// </summary>
        /// <param name="translatorLocatorElement">The expanded locator element.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">The out descriptor</param>
        /// <returns>True or false based upon if the translation is done or not</returns>
        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Every command is returned untranslated, so this translator only locates rows and
            // offers verifications; row actions are recorded by the cell translator.
            DesktopCommandType cmd = command.DesktopCommandType;

            ////At the moment the items drag and drop has been removed
            recordedDescriptor = null;

            return false;
        }
        #endregion

        #region Private Methods
        private static IFindExpression GetFindParamByRowClass(string rowClass)
        {
            // A tr with the given row class, excluding footer and pager rows, whose direct parent
            // is a tbody.
            HtmlFindExpression gridDataItem = new HtmlFindExpression("class=~" + rowClass, "class=!GridFooter_", "class=!GridPager_", "tagname=tr");

            HtmlFindExpression tagName = new HtmlFindExpression("tagname=tbody");
            HierarchyConstraint constraint1 = new HierarchyConstraint(tagName, -1);

            gridDataItem.AddHierarchyConstraint(constraint1);

            return gridDataItem;
        }

        #endregion
    }
}
