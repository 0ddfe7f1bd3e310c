/*
 * Quick task that offers a check of a RadUpload's allowed file extensions, using the string
 * captured when the task is initialized.
 */
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadUpload
{
    public class FileExtensionQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        string extensions;

        #endregion Fields

        #region Methods (2)

        // Public Methods (2) 

        public override AutomationDescriptor GetTask()
        {
            // The captured string becomes the expected value unchanged.
            return new FileExtensionsVerificationDescriptor(ControlElement, extensions);
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            // The prefix becomes the namespace segment "RadUpload".
            base.Initialize(currentElement);
            RadUploadHtmlControl upload = currentElement.As<RadUploadHtmlControl>();
            extensions = upload.FileExtensionsString;
            // Returns false for a null or empty extensions string, so the quick task is reported
            // as not applicable to an upload with none set.
            return !(string.IsNullOrEmpty(extensions));
        }

        #endregion Methods

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("allowed extensions are {0}", extensions);
            }
        }

        #endregion Properties 
    }
}
