namespace Telerik.WebAii.Design.Translators.Xaml.Upload
{
    using System;

    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    /// <summary>
    /// Recognises the upload control and records clicks on its named buttons.
    /// </summary>
    public class UploadTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        IFindExpression[] findExpressions;

        #region Properties

        /// <summary>
        /// Gets the locators (FindExpressions) for this translator
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Built once on first use and then reused by every later call.
                if (findExpressions == null)
                    findExpressions = new IFindExpression[] 
                    {
                        new XamlFindExpression("XamlTagBase=radupload")
                    };
                return findExpressions;
            }
        }

        /// <summary>
        /// Sets or gets the control type this translator corresponds to.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadUpload); }
        }
        #endregion

        /// <summary>
        /// Returns a list of all supported verifications at the element and property levels.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Verification types offered for the upload control as a whole.
            return new Type[] { typeof(UploadStringPropertyVerification), typeof(UploadIntegerPropertyVerification) };
        }

        /// <summary>
        /// Translates general commands like click, right-click, double click, or drag and drop.
        /// 
        /// translatorLocatorElement: This is the full element that was used to 
        /// find the control you are currently translating. 
        /// 
        /// This might be the same object as the control that was actually interacted with.  However,
        /// there are situations where use interacts with an element within the locating 
        /// control.  In these cases the 'element' field of the command argment can be used 
        /// to match against an element found using translatorLocatorElement 
        /// (be sure to use a FindAll with a finger print compare for highest accuracy).
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement,
            XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Only a left click with the left mouse button is translated.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == System.Windows.Forms.MouseButtons.Left)
            {
                FrameworkElement element = (FrameworkElement)command.Element;

                // The click can land on a part inside a button, so the nearest parent Button
                // decides which action is recorded.
                Button button = element.Parent<Button>();
                if (button != null)
                {
                    // Browse is the starting value, so the BrowseButton case only needs to break.
                    UploadButtonClickActionType actionType = UploadButtonClickActionType.Browse;
                    // Buttons are told apart by their names; a renamed button falls to the default
                    // case and records nothing.
                    switch (button.Name)
                    {
                        case "BrowseButton":
                            break;

                        case "UploadButton":
                            actionType = UploadButtonClickActionType.Upload;
                            break;
                        case "CancelButton":
                            actionType = UploadButtonClickActionType.Cancel;
                            break;
                        case "PauseButton":
                            // One button both pauses and resumes; its caption at click time tells
                            // which, and any caption other than "Pause" records Resume.
                            string text = button.Find.ByType<TextBlock>().Text;
                            if ("Pause".Equals(text))
                            {
                                actionType = UploadButtonClickActionType.Pause;
                            }
                            else
                            {
                                actionType = UploadButtonClickActionType.Resume;
                            }
                            break;

                        default:
                            // Unknown buttons return false with a null descriptor so no step is
                            // recorded.
                            recordedDescriptor = null;
                            return false;
                    }

                    recordedDescriptor = new UploadButtonClickAction(translatorLocatorElement, actionType);
                    return true;
                }
            }

            // Also reached when the click has no parent Button.
            recordedDescriptor = null;
            return false;
        }

    }
}
