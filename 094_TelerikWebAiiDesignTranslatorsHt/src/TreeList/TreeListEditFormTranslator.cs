/*
 * Records clicks on the Update, Cancel and Insert buttons of a tree list edit form. The form is
 * located as a div matched on the rtlEditForm class beneath TreeListTranslator. TranslateCommand
 * passes the clicked element to ValidateEditFormAction, which picks the action from the element
 * id. It then derives an item index from the table row that holds the form. Only clicks are
 * considered, and any other button or command type records nothing.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Translation;
using Telerik.WebAii.Design.Translators.Html.Properties;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;



namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public class TreeListEditFormTranslator : RadControlLocator, IActionTranslator
    {
        /// <summary>
        /// Created on the first Locators read and cached for the life of the translator.
        /// </summary>
        private IFindExpression[] findExpressions = null;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    HtmlFindExpression br = new HtmlFindExpression("class=~rtlEditForm", "tagname=div");
                    findExpressions = new HtmlFindExpression[] { br };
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
                return typeof(Telerik.WebAii.Controls.Html.TreeListEditForm);
            }
        }


        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] {typeof(TreeListEditFormAction)};
            }
        }


        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            ArtOfTest.WebAii.ObjectModel.Element element = (ArtOfTest.WebAii.ObjectModel.Element)command.Element;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Placeholder only, because ValidateEditFormAction assigns the out value on every
                // path before it is read.
                Telerik.WebAii.Controls.Html.TreeListEditFormActionType type = TreeListEditFormActionType.Insert;

                if (ValidateEditFormAction(element, out type))
                {
                    HtmlDiv editForm = translatorLocatorElement.As<HtmlDiv>();
                    HtmlTableRow editFormItem = editForm.Parent<HtmlTableRow>();
                    // The index is the holding row's sibling tag index minus one, so the recorded
                    // index points at the row just before the edit form row. For example, a
                    // sibling index of 4 gives 3.
                    int itemIndex = editFormItem.BaseElement.AbsoluteSiblingTagIndex - 1;

                    // The form type recorded is EditItem whichever button was clicked, including
                    // Insert.
                    recordedDescriptor = new TreeListEditFormAction(translatorLocatorElement, TreeListEditFormType.EditItem, type, itemIndex);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches the id by substring in the order Update, Cancel, Insert, so the first matching
        /// name wins. When none matches, it returns false and sets Cancel only to satisfy the out
        /// parameter.
        /// </summary>
        internal static bool ValidateEditFormAction(ArtOfTest.WebAii.ObjectModel.Element button, out Telerik.WebAii.Controls.Html.TreeListEditFormActionType actionType)
        {
            string id = button.IdAttributeValue;

            if (id.Contains("UpdateButton"))
            {
                actionType = TreeListEditFormActionType.Update;
                return true;
            }
            else if (id.Contains("CancelButton"))
            {
                actionType = TreeListEditFormActionType.Cancel;
                return true;
            }
            else if (id.Contains("InsertButton"))
            {
                actionType = TreeListEditFormActionType.Insert;
                return true;
            }

            actionType = TreeListEditFormActionType.Cancel;
            return false;
        }
    }
}
