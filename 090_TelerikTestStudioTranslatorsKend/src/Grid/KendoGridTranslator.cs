/*
 * Defines the top of the Kendo grid translator tree. KendoUIGridTranslator matches elements with
 * data-role=grid, records no actions and offers five grid-wide verifications. The group class
 * registers it together with the data-row, data-cell and group-row translators. Those name it as
 * their parent locator, directly or through the row translator, so rows, cells and group rows are
 * located inside a grid matched here.
 */
using System;
using System.ComponentModel.Design;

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
    /// Identifies and executes events for KendoGrids
    /// </summary>
    public class KendoUIGridTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        #region IControlLocator Members

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Created once on first read and then reused.
                if (findExpressions == null)
                {
                    // The data-role attribute is the single condition, so any element carrying
                    // data-role=grid is treated as a grid.
                    HtmlFindExpression lastDIV = new HtmlFindExpression("data-role=grid");

                    findExpressions = new HtmlFindExpression[] { lastDIV };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(KendoGrid);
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
            // Always returns false with a null descriptor, so clicks located on the grid itself
            // produce no step. Among the grid translators, the cell translator is the one that
            // records clicks.
            recordedDescriptor = null;
            ArtOfTest.WebAii.ObjectModel.Element element = command.Element;
            return false;
        }

        #endregion IActionTranslator Members

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // These five descriptor types are the verifications offered for a whole grid.
            return new Type[] { typeof(KendoGridItemCountVerificationDescriptor), typeof(KendoUIGridSelectableVerificationDescriptor), typeof(KendoUIGridSortableVerificationDescriptor), typeof(KendoUIGroupableVerificationDescriptor), typeof(KendoUIGridGroupedByVerificationDescriptor)};
        }

        #endregion IVerificationProvider Members
    }

#pragma warning disable 1591

    public class KendoUIGridTranslatorGroup : KendoUITranslatorGroup
    {
        #region ITranslatorGroup Members

        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                return Telerik.TestStudio.Translators.KendoUI.Properties.Resources.Grid;
            }
        }

        /// <summary>
        /// Registers the grid translator along with the row, cell and group-row translators that
        /// sit beneath it.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new KendoUIGridTranslator());
            Translators.Add(new KendoUIGridDataItemTranslator());
            Translators.Add(new KendoUIGridDataCellTranslator());
            Translators.Add(new KendoUIGridGroupTranslator());
        }
        #endregion ITranslatorGroup Members
    }

#pragma warning restore 1591
}
