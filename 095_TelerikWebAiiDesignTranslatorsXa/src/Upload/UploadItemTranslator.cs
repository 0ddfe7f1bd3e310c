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
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    /// <summary>
    /// Recognises items inside an upload control and records clicks on their delete icon.
    /// </summary>
    public class UploadItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
                        new XamlFindExpression("XamlTagBase=raduploaditem")
                    };
                return findExpressions;
            }
        }

        /// <summary>
        /// Sets or gets the control type this translator corresponds to.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadUploadItem); }
        }

        /// <summary>
        /// Specifies the locator types that should be used as parents of this control.
        /// This will influence the tress displayed in the locator explorer.
        /// </summary>
        public override Type[] ParentLocators
        {
            // Places items under the upload control in the locator tree.
            get { return new Type[] { typeof(UploadTranslator) }; }
        }
        #endregion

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
            // Only a left click with the left mouse button is translated; every other command
            // falls through to returning false.
            if (command.Type == XamlCapturedCommand.CommandKind.Click 
                && command.Button == System.Windows.Forms.MouseButtons.Left)
            {
                FrameworkElement element = command.Element as FrameworkElement;
                // Only the path named IconDelete counts; clicks elsewhere on the item record
                // nothing here.
                if ("path".Equals(element.XamlTag) && "IconDelete".Equals(element.Name))
                {
                    RadUploadItem uploadItem = translatorLocatorElement.CastAs<RadUploadItem>();
                    // The file name is read from the live item while recording, so the step text
                    // names the file that was deleted.
                    recordedDescriptor = new UploadItemDeleteAction(translatorLocatorElement, uploadItem.FileName);
                    return true;
                }
            }

            // Out parameter must be set on every path; null with false means this translator did
            // not handle the command.
            recordedDescriptor = null;
            return false;
        }

        /// <summary>
        /// Returns a list of all supported verifications at the element and property levels.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Verification types offered for upload items.
            return new Type[] { typeof(UploadItemStringPropertyVerification), typeof(UploadItemIntegerPropertyVerification) };
        }
    }
}
