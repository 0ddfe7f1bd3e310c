/*
 * Reads the Text of the SocialShareDelicious button when the quick task is initialized and passes
 * it to a text verification descriptor as the expected value. Initialize has to run before GetTask
 * and DisplayMessage, since both read the captured field.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class SocialShareDeliciousTextQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Null until Initialize assigns it.
        /// </summary>
        string socialShareDeliciousText;

        #region Properties
        
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty both take the 'no Text' branch; text 'Save' yields " Text is
                // 'Save'.", leading space included.
                if (!string.IsNullOrEmpty(this.socialShareDeliciousText))
                {
                    return string.Format(" Text is '{0}'.", this.socialShareDeliciousText);
                }
                else
                {
                    return "there is no Text.";
                }
            }
        }

        #endregion
        #region Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            SocialShareDelicious control = ControlElement.As<SocialShareDelicious>();
            this.socialShareDeliciousText = control.Text;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SocialShareDeliciousTextVerificationDescriptor(ControlElement, this.socialShareDeliciousText);
        }

        #endregion
    }

    
}
