namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Translator for the GridFooterCell.
    /// </summary>
    public class GridFooterCellTranslator : RadControlLocator, IVerificationProvider
    {
        #region Fields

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
                if (this.findExpressions == null)
                {
                    // A td that has no class attribute, whose direct parent is a footer row.
                    HtmlFindExpression childFind = new HtmlFindExpression("class=-", "tagname=td");

                    HtmlFindExpression parentFind = new HtmlFindExpression("class=~rgFooter", "tagname=tr");

                    // The -1 constraint requires the footer row to be the cell's immediate parent.
                    childFind.AddHierarchyConstraint(new HierarchyConstraint(parentFind, -1));

                    this.findExpressions = new[]
                                          {
                                              childFind
                                          };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Parent Locator types
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(GridTranslator) };
            }
        }

        /// <summary>
        /// Returns the control type the Control Locator this
        /// translator is tight to.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(GridFooterCell); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Install translation actions in case the captured
        /// command does not need translation. 
        /// </summary>
        /// <param name="translatorLocatorElement">The expanded locator element.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">The out descriptor</param>
        /// <returns>True or false based upon if the translation is done or not</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Footer cells record no actions and only provide verifications.
            recordedDescriptor = null;
            return false;
        }

        /// <summary>
        /// Gets verifications.
        /// </summary>
        /// <returns>
        /// Returns list of all verification offered for this element.
        /// </returns>
        public Type[] GetVerifications()
        {
            return new[] { typeof(GridFooterCellTextIsOrIsNotVerificationDescriptor), typeof(GridFooterCellTextComparisonVerificationDescriptor) };
        }

        #endregion
    }
}
