namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Translator for the GridEditForm.
    /// </summary>
    public class GridEditFormTranslator : RadControlLocator, IActionTranslator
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
                    // Matches any div whose class includes rgEditForm.
                    HtmlFindExpression editFormFind = new HtmlFindExpression("class=~rgEditForm", "tagname=div");

                    this.findExpressions = new[]
                                          {
                                              editFormFind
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
                return new Type[] { typeof(GridTableViewTranslator) };
            }
        }

        /// <summary>
        /// Returns the control type the Control Locator this
        /// translator is tight to.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(GridEditForm); }
        }
        #endregion

        #region Public Methods

        #region Properties

        /// <summary>
        /// Returns the RadControl/HtmlControl action types the ControlLocator can execute.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new[] { typeof(EditFormAction) };
            }
        }
        #endregion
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
            recordedDescriptor = null;

            Element element = (Element)command.Element;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // The initial value is replaced by ValidateEditFormAction before use.
                GridEditFormActionType actiontype = GridEditFormActionType.Insert;

                if (ValidateEditFormAction(element, out actiontype))
                {
                    HtmlDiv editForm = translatorLocatorElement.As<HtmlDiv>();

                    // The edit form sits inside a table row, and the row's position among its
                    // siblings gives the item index.
                    HtmlTableRow row = editForm.Parent<HtmlTableRow>();

                    //// -1 because the GridHeaterRow has the index 0
                    int index = row.BaseElement.AbsoluteSiblingTagIndex - 1;

                    // Removing "_Header" from the table id gives the table view id, which is then
                    // looked up inside the owning grid.
                    string tableViewId = row.Parent<HtmlTable>().ID.Replace("_Header", "");

                    GridTableView tableObj = row.Parent<RadGrid>().Find.ById<GridTableView>(tableViewId);

                    recordedDescriptor = new EditFormAction(
                        translatorLocatorElement,
                        GridEditModeType.InForms,
                        actiontype,
                        index,
                        tableObj.Name);

                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Maps a button id suffix to an edit form action. Update is checked first, then Cancel,
        /// then insert; any other id returns false with Cancel as the placeholder action type.
        /// </summary>
        internal static bool ValidateEditFormAction(Element button, out GridEditFormActionType actionType)
        {
            string id = button.IdAttributeValue;
            if (id.EndsWith("_UpdateButton", StringComparison.Ordinal))
            {
                actionType = GridEditFormActionType.Update;
                return true;
            }
            if (id.EndsWith("_CancelButton", StringComparison.Ordinal))
            {
                actionType = GridEditFormActionType.Cancel;
                return true;
            }
            else if (id.EndsWith("_PerformInsertButton", StringComparison.Ordinal))
            {
                actionType = GridEditFormActionType.Insert;
                return true;
            }

            actionType = GridEditFormActionType.Cancel;
            return false;
        }

        #endregion
    }
}
