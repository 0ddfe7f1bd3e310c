/*
 * Verifies whether a RadNotification's KeepOnMouseOver flag matches an expected Is or IsNot state.
 * The constructor turns a bool into that state. ExtractData stores the live flag under the key
 * "KeepOnMouseOver", and Verify reads the same key and compares it with the expected state. The
 * key string in both methods must stay identical, or Verify will not find the stored value.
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
    [DataContract(Name = "NotificationKeepOnMouseOverVerificationDescriptor")]
    public class NotificationKeepOnMouseOverVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public NotificationKeepOnMouseOverVerificationDescriptor(Element notification, bool state)
            : base(notification)
        {
            // A true state becomes Is and a false state becomes IsNot; this is the expected value
            // Verify later checks.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;                
            // Registers the notification type for ControlName so the element is handled as a
            // RadNotification.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// The parameterless constructor sets neither IsOrIsNot nor the control type mapping.
        /// </summary>
        public NotificationKeepOnMouseOverVerificationDescriptor()
            :base()
        {
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a label without the expected state. Other steps say "is enabled"
                // or "is not enabled".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "Notification keepOnMouseOver state";
                }
                // With IsOrIsNot set to IsNot this reads "Notification keepOnMouseOver state is
                // not enabled.".
                return String.Format("Notification keepOnMouseOver state {0} enabled.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadNotificationcontrol keepOnMouseOver verification failed!";
            }
        }

        #region Generation

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            // Offers exactly one quick task, the KeepOnMouseOver one.
            return new IQuickTask[] { new NotificationKeepOnMouseOverQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live flag is read at extraction time and stored, so Verify compares against this
            // snapshot.
            dataStore.Add("KeepOnMouseOver", this.ControlElement.As<RadNotification>().KeepOnMouseOver);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool valueToVerify = dataStore.GetValue<bool>("KeepOnMouseOver");
            // Example: expected IsNot gives stateIs false; if the stored flag is true, the two
            // differ and both go to the base comparison.
            bool stateIs = IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(valueToVerify, stateIs);
        }

        public override void ToCode()
        {
            // Generated code reads RadNotification's KeepOnMouseOver property.
            ToCode(typeof(RadNotification), "KeepOnMouseOver");
        }

        #endregion
    }
}
