/*
 * Recognises the async upload control in a page and turns recorded clicks inside it into upload
 * actions. Locators finds the control's container div. TranslateCommand then inspects the clicked
 * element and computes the file row index by walking a fixed number of parents up from the click.
 * It returns a descriptor, or false so that other translators can try the command. The class also
 * lists the verification types and action types that belong to this control.
 */
#region

using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class AsyncUploadTranslator : Common.RadControlLocator, IVerificationProvider 
    {
        #region Fields

        /// <summary>
        /// Cached on the first read of Locators and reused after that.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches a div whose class attribute contains "RadAsyncUpload RadUpload".
                    var find = new HtmlFindExpression(new string[] { "class=~RadAsyncUpload RadUpload", "tagname=div" });
                    findExpressions = new HtmlFindExpression[] {find};
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadAsyncUpload); }
        }

        /// <summary>
        /// Translate captured commands to an action descriptor. If translated successfully,
        /// return true and stop. If not return false, and descriptor will be translated using
        /// the rest of the translators available.
        /// </summary>
        /// <param name="translatorLocatorElement">Element located by this translator</param>
        /// <param name="command">Input command</param>
        /// <param name="recordedDescriptor">The recorded action descriptor</param>
        /// <returns>boolean indicating whether the translation succeeded</returns>
        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // The cast assumes every captured command carries a DOM element.
            Element element = (Element) command.Element;
            string cssClass = element.CssClassAttributeValue;
            string idAttr = element.IdAttributeValue;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Flash or Silverlight inputs sit three levels below the row, so the
                // great-grandparent's sibling index is the row number. A click here records an
                // upload action, not a select action.
                if (idAttr.Contains("flash") || idAttr.Contains("silverlight"))
                {
                    var fileIndex = element.Parent.Parent.Parent.AbsoluteSiblingTagIndex;
                    recordedDescriptor = new AsyncUploadUploadFileAction(translatorLocatorElement, fileIndex);
                    return true;
                }

                // A plain file input sits two levels below the row, so its grandparent's sibling
                // index is the row number.
                if (cssClass.Contains("ruFileInput"))
                {
                    var fileIndex = element.Parent.Parent.AbsoluteSiblingTagIndex;
                    recordedDescriptor = new AsyncUploadUploadFileAction(translatorLocatorElement, fileIndex);
                    return true;
                }

                // An element without a name attribute is treated as having an empty name.
                var name = element.GetAttributeValueOrEmpty("name");
                // The remove/cancel button sits directly in the row, so its parent's sibling index
                // is the row number.
                if (element.ElementType == ElementType.Input && name.Equals("RowRemove"))
                {
                    var fileIndex = element.Parent.AbsoluteSiblingTagIndex;
                    var value = element.As<HtmlInputButton>().Value;
                    // This initial value is overwritten by both accepted cases of the switch.
                    var buttonValue = ButtonValue.Remove;
                    switch (value)
                    {
                        case "Cancel":
                            buttonValue = ButtonValue.Cancel;
                            break;
                        case "Remove":
                            buttonValue = ButtonValue.Remove;
                            break;
                        default:
                            // Any other caption is left for other translators to handle.
                            return false;
                    }

                    recordedDescriptor = new AsyncUploadButtonClickAction(translatorLocatorElement, fileIndex, buttonValue);
	                return true;
                }
            }

            // Commands other than clicks, and clicks on elements that match no case above, are not
            // translated here.
            return false;
        }

        public Type[] GetVerifications()
        {
            // Eight upload-specific verification types. They are separate from the general ones
            // that RadTranslatorGroup offers.
            return new Type[]
                {
                    typeof(InputFileCountVerificationDescriptor),
                    typeof(UploadedFileCountVerificationDescriptor),
                    typeof(FileExtensionsVerificationDescriptor),
                    typeof(UploadSuccessVerificationDescriptor),
                    typeof(UploadingVerificationDescriptor),
                    typeof(ModuleNameVerificationDescriptor),
                    typeof(InlineProgressVisibleVerificationDescriptor),
                    typeof(ProgressAreaVisibleVerificationDescriptor),
                };
        }

        public override Type[] ControlActionTypes
        {
            get
           {
               // Each read builds a new array of the three action types this translator can
               // create.
               return new[]
                    {
                        typeof(AsyncUploadButtonClickAction),
                        typeof(AsyncUploadSelectFileAction),
                        typeof(AsyncUploadUploadFileAction)
                    };
           }
        }
    }
}
