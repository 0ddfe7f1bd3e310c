/*
 * Verifies whether a RadNotification is visible, compared with an expected Is or IsNot state. The
 * constructor maps a bool to that state. ExtractData stores the result of the control's Visible()
 * call under "Visible", and Verify reads it back under the same key to compare. Because visibility
 * comes from a method rather than a property, the generated code names "Visible()" with
 * parentheses.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    [Serializable]
    [DataContract(Name = "NotificationVisibleVerificationDescriptor")]
    public class NotificationVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public NotificationVisibleVerificationDescriptor(Element notification, bool state)
            : base(notification)
        {
            // True maps to Is and false to IsNot; this becomes the expected value in Verify.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;                
            // Registers RadNotification for ControlName so the element resolves to that type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// The parameterless constructor sets neither IsOrIsNot nor the type mapping.
        /// </summary>
        public NotificationVisibleVerificationDescriptor()
            :base()
        {
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a label without the expected state. Other steps spell out "is" or
                // "is not" visible.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "Notification visible state";
                }
                // For IsNot this reads "Notification is not visible.".
                return String.Format("Notification {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadNotificationcontrol visible verification failed!";
            }
        }

        #region Generation

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            // Provides one quick task, the visibility one.
            return new IQuickTask[] { new NotificationVisibleQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Visible() is evaluated at extraction time, so Verify compares against the visibility
            // seen then, not at verify time.
            dataStore.Add("Visible", this.ControlElement.As<RadNotification>().Visible());
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool valueToVerify = dataStore.GetValue<bool>("Visible");
            // stateIs is true only for Is.
            bool stateIs = IsOrIsNot == SimpleBooleanLogic.Is;

            // Example: expected Is with a stored false hands (false, true) to the base comparison.
            return GenerateVerificationResult(valueToVerify, stateIs);
        }

        public override void ToCode()
        {
            // The member text includes parentheses because visibility is a method call, not a
            // property.
            ToCode(typeof(RadNotification), "Visible()");
        }

        #endregion
    }
}
