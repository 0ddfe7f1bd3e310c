using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadUpload
{
    /// <summary>
    /// Translates commands against RadUpload controls.
    /// </summary>
    public class UploadTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Properties

       /// <summary>
        /// Gets the location parameters of the RadUpload control.
       /// </summary>
	    public override FindParam[] Locators
	    {
		    get 
		    { 
			    // Built lazily on first read and cached; "=~" matches a div whose class contains
			    // "radupload RadUpload" as one substring.
			    return findParams ?? (findParams = new FindParam[] { new FindParam(String.Format("class=~{0}", "radupload RadUpload")) { TagName = "div" } }); 
		    }
	    }

	    #endregion

        #region IActionTranslator Members

        /// <summary>
		/// Translates the recorded commands used on a control into their corresponding Action, such as a Click into HtmlActionClick.
		/// </summary>
		/// <param name="translatorLocatorElement">The element that this Translator is associated with.</param>
		/// <param name="command">Command to translate</param>
		/// <param name="recordedDescriptor">The translated output</param>
		/// <returns>Whether the action was successfully translated</returns>
		public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element element = command.Element;
            // Class values are compared whole and exactly below, so extra or reordered classes on
            // a button keep it from matching any case.
            string activeClassName = element.GetAttributeValueOrEmpty("class");

            // Clicks on the add, delete, remove and clear buttons become file-input actions on the
            // whole upload; a click on the input itself becomes a file-select action on that
            // input.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                switch (activeClassName)
                {
                    // Click on Add button
                    case "ruButton ruAdd":
                        {
                            // Actions use the upload element found by the locator, not the clicked
                            // button, so replay goes through the upload control.
                            recordedDescriptor = new RadUploadFileInputActions(translatorLocatorElement, FileInputActionType.Add);
                            break;
                        }
                    // Click on Delete button.
                    case "ruButton ruDelete":
                        {
                            recordedDescriptor = new RadUploadFileInputActions(translatorLocatorElement, FileInputActionType.Delete);
                            break;
                        }
                    // Click on the actual input
                    case "ruFileInput":
                        {
                            // The clicked input element, not the upload container, is the target
                            // here.
                            recordedDescriptor = new RadUploadSelectFileAction(element);
                            break;
                        }
                    // Click on the Remove button
                    case "ruButton ruRemove":
                        {
                            recordedDescriptor = new RadUploadFileInputActions(translatorLocatorElement, FileInputActionType.Remove);
                            break;
                        }
                    // Click on the Clear button
                    case "ruButton ruClear":
                        {
                            recordedDescriptor = new RadUploadFileInputActions(translatorLocatorElement, FileInputActionType.Clear);
                            break;
                        }
                    default:
                        return false;
                }
                return true;
            }
            
            else if(command.CommandType.BrowserCommandType == BrowserCommandType.Check)
            {
                // Case in which the checkbox is checked/unchecked
                switch (activeClassName)
                {
                    case "ruCheck":
                        {
                            // Boolean.Parse accepts only "True" or "False" in any case, ignoring
                            // surrounding spaces; other data throws and the command is not
                            // translated.
                            bool check = Boolean.Parse(command.Data.ToString());
                            recordedDescriptor = new RadUploadFileInputActions(translatorLocatorElement, FileInputActionType.Check, check);
                            return true;
                        }
                    default:
                        return false;

                }
            }
            // Commands other than click and set-value are left for other translators.
            return false;
        }

		#endregion

		#region IVerificationProvider Members

        /// <summary>
        /// Gets a list of commands this translator provides.
        /// </summary>
        /// <returns>An array with the verification descriptor types.</returns>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(InitialFileInputsCountVerificationDescriptor), 
                                typeof(FileInputsCountVerificationDescriptor),
								typeof(MaxFileCountVerificationDescriptor),
                                typeof(FileExtensionsVerificationDescriptor)};
        }

		#endregion

        #region Private fields

        private FindParam[] findParams;

        #endregion
	}
}
