/*
 * Locates a whole RadGrid as a div whose class contains "RadGrid RadGrid_", records no actions of
 * its own, and offers six grid-level verification descriptors. Its find expression is built on
 * first read and cached. GridTableViewTranslator names this type as its parent locator and ties
 * its own master-table expression to the same class text.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using HtmlControl = ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class GridTranslator : RadControlLocator, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Null until Locators is first read, then reused.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion //Fields

        #region Public Methods
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    HtmlFindExpression constraint1 =
                        new HtmlFindExpression(new string[] { "class=~RadGrid RadGrid_", "tagname=div" });
                    findExpressions = new IFindExpression[] { constraint1 };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadGrid); }
        }

        #region Methods that Translate Actions
        /// <summary>
        /// Declines every command: recordedDescriptor is set to null and false is returned.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            return false;
        }
        #endregion //Methods that Translate Actions

        #region Methods that return verification
        public Type[] GetVerifications()
        {
            // Six descriptor types offered for the grid as a whole.
            return new Type[] { typeof(RowSelectionVerificationDescriptor), typeof(ColumnsReorderVerificationDescriptor), typeof(ResizingSettingsVerificationDescriptor),
                                typeof(DetailTableCountVerificationDescriptor), typeof(GridScrollingVerificationDescriptor), typeof(SelectedCellsCountVerificationDescriptor)};
        }
        #endregion //Methods that return verification

        #endregion //Public Methods
    }
}
