/*
 * Recognizes a RadUpload as a div whose class attribute matches the RadUpload locator, and turns
 * browser commands recorded inside it into RadUpload action descriptors. Locators builds its find
 * expression once and returns that cached array afterwards. TranslateCommand branches on the
 * command type and then on the target element's CSS class. Add, delete, remove, clear and check
 * commands produce RadUploadFileInputActions bound to the clicked element. File-input clicks and
 * typed text produce index-based actions bound to the upload element itself. GetVerifications and
 * ControlActionTypes list the descriptor types this translator exposes.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    /// <summary>
    /// Locates the RadUpload element and translates the commands recorded on it.
    /// </summary>
    public class UploadTranslator : RadControlLocator , IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Stays null until Locators is first read; after that the same array instance is returned
        /// on every call.
        /// </summary>
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    var locators = new HtmlFindExpression[1];

                    locators[0] = new HtmlFindExpression("class=~RadUpload RadUpload", "tagname=div");                
                    
                    findExpressions = locators;
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Gets the control type.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadUpload); }
        }

        /// <summary>
        /// Translate recorded commands pertaining to this control type.
        /// </summary> 
        /// <param name="translatorLocatorElement">A reference to the element/location where the action should be recorded to.</param>
        /// <param name="command">Recorded command to translate.</param>
        /// <param name="recordedDescriptor">An ActionDescriptor representing the action to be recorded or else, null.</param>
        /// <returns>A value indicating whether the command has been successfully translated.</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path, so callers see null whenever the
            // method returns false.
            recordedDescriptor = null;
            var element = (Element)command.Element;
            string css = element.CssClassAttributeValue;
            string id = element.IdAttributeValue;
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Contains is a substring test, so "ruButton ruAdd other" matches, but the classes
                // must appear in this order; "ruAdd ruButton" would not match. The first matching
                // branch wins.
                if (css.Contains("ruButton ruAdd"))
                {
                    recordedDescriptor = new RadUploadFileInputActions(element, FileInputActionType.Add);
                    return true;
                }
                if (css.Contains("ruButton ruDelete"))
                {
                    recordedDescriptor = new RadUploadFileInputActions(element, FileInputActionType.Delete);
                    return true;
                }
                if (css.Contains("ruFileInput"))
                {
                    // The action targets translatorLocatorElement rather than the clicked input.
                    // The input is identified only by its grandparent's sibling index, which
                    // RadUpload.FileSelect resolves when the action runs.
                    var index=element.Parent.Parent.AbsoluteSiblingTagIndex;
                    recordedDescriptor = new RadUploadSelectFileAction(translatorLocatorElement, index);
                    return true;
                }
                if (css.Contains("ruButton ruRemove"))
                {
                    recordedDescriptor = new RadUploadFileInputActions(element, FileInputActionType.Remove);
                    return true;
                }
                if (css.Contains("ruButton ruClear"))
                {
                    recordedDescriptor = new RadUploadFileInputActions(element, FileInputActionType.Clear);
                    return true;
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.Check)
            {
                // This is an exact comparison, unlike the click branch, so a check box with any
                // extra class falls through to return false.
                if (css.Equals("ruCheck"))
                {
                    // The recorded data must be text that bool.Parse accepts, such as "True" or
                    // "False"; any other text throws here.
                    bool isChecked = bool.Parse(command.Data.ToString());
                    recordedDescriptor = new RadUploadFileInputActions(element, FileInputActionType.Check, isChecked);
                    return true;
                }
            }

           else if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                // No CSS test is made here, so typed text anywhere in the upload is recorded
                // against the grandparent's sibling index, as with file-input clicks.
                int index = element.Parent.Parent.AbsoluteSiblingTagIndex;
                string textStr = ((TextTypingInfo)command.Data).TypedText;
                recordedDescriptor = new RadUploadSetTextAction(translatorLocatorElement, index,textStr);
                    return true;
            }

            // Reached by commands of other types, and by clicks or checks whose class matched no
            // branch.
            return false;
            
        }

        public Type[] GetVerifications()
        {
            return new Type[]
                {
                    typeof(InputFileCountVerificationDescriptor),
                    typeof(FileExtensionsVerificationDescriptor)
                };
        }

        /// <summary>
        /// Gets all Action Types supported by this translator.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
               // A new array is built on each read.
               return new Type[]
                {
                    typeof(RadUploadSetTextAction),
                    typeof(RadUploadSelectFileAction)
                };
            }
        }
    }
}
