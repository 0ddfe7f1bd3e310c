namespace Telerik.Web.UI.Translators.RadGrid
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Core;
    using System;

    /// <summary>
    /// This is a custom DataItem translator implementation.
    /// </summary>
    public class GridDataItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Grid data item locator.
        /// </summary>
        FindParam[] findParams;

        #region IControlLocator Members

        public override FindParam[] Locators
        {
            get
            {
                // The locator is built lazily once and reused on every later read.
                if (this.findParams == null)
                {
                    // Is a tr with a class attribute starting with "Row_".
                    FindParam dataRowParam = new FindParam(new string[] { "class=~Row_", "class=!GridFooter_", "class=!GridPager_" });
                    dataRowParam.TagName = "tr";

                    // Is the child of a tbody
                    FindParam matchParent = new FindParam();
                    matchParent.Type = FindType.Parent;
                    matchParent.TagName = "tbody";
                    // The constraint requires a tbody ancestor of the row, which keeps header rows
                    // in thead from matching.
                    FindParamConstraint parentConstraints = new FindParamConstraint(-1, matchParent);
                    dataRowParam.Constraints = new FindParamConstraint[] { parentConstraints };

                    this.findParams = new FindParam[] { dataRowParam };
                }

                return findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(GridTableViewTranslator) };
            }
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(GridDataItemIdVerificationDescriptor), typeof(GridDataItemIndexVerificationDescriptor), typeof(GridDataItemStateVerificationDescriptor) };
        }

        #endregion

        #region IActionTranslator Members

        /// <summary>
        /// Translates browser/desktop commands into Controls Automation descriptors.
        /// </summary>
        /// <param name="translatorLocatorElement">Element represents an instance accoring to a Translator locator.</param>
        /// <param name="command">Command to evaluate.</param>
        /// <param name="recordedDescriptor">Automation descriptor that corresponds to the given command.</param>
        /// <returns><b>true</b> if the command was converted successfully and <b>false</b> otherwise.</returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Resolve desktop command type.
            CommandType cmdType = command.CommandType;
            // The desktop command type is read, but no command type is translated here.
            DesktopCommandType dtCommandType = cmdType.DesktopCommandType;

            recordedDescriptor = null;

            // This translator always returns false, so data rows produce no recorded actions, only
            // verifications.
            return false;
        }

        #endregion
    }
}
