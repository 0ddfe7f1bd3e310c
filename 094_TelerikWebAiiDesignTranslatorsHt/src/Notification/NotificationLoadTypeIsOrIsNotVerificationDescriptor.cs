/*
 * Builds a verification step that checks a RadNotification's LoadType with an is or is-not
 * operator. At run time ExtractData copies the control's LoadType into the value store under
 * "NotificationLoadType". Verify reads it back under that key and compares its name with the
 * expected value from the NotificationLoadType property. The key string is shared by the sentence
 * parameter, the data member, BindData and OnSentenceLoad, so a rename must touch every use. When
 * a sentence opens against a live control, OnSentenceLoad fills an empty expected value from the
 * control, and ToCode writes the equivalent coded check.
 */
using System;

using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;

using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32.Dialogs;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    /// <summary>
    /// Validates the Notification LoadType.
    /// </summary>
    [Serializable]
    [Sentence("Notification load type", "Notification load type {IsOrIsNot} {NotificationLoadType}")]
    [DataContract(Name = "NotificationLoadTypeIsOrIsNotVerificationDescriptor")]
    public class NotificationLoadTypeIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private NotificationLoadType notificationLoadType;

        public NotificationLoadTypeIsOrIsNotVerificationDescriptor(Element notification, NotificationLoadType value)
            : base(notification)
        {
            this.notificationLoadType = value;
            // Registers ControlName as a RadNotification; ExtractData and OnSentenceLoad rely on
            // the element wrapping as that type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Deserializer constructor.
        /// </summary>
        public NotificationLoadTypeIsOrIsNotVerificationDescriptor()
        {
            // The same mapping is added here because this constructor takes no element and
            // bypasses the base constructor that receives one.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }


        /// <summary>
        /// Gets or sets the Notification LoadType.
        /// </summary>
        [SentenceParam("NotificationLoadType?", IsExtractedValue=true)]
        [Category("Behavior")]
        [DataDriven]
        [Description("The Notification load type to verify.")]
        [DataMember(Name = "NotificationLoadType")]
        public NotificationLoadType NotificationLoadType
        {
            get { return notificationLoadType; }
            set { 
                    notificationLoadType = value;
                    base.OnPropertyChanged("NotificationLoadType"); 
                }
        }

        protected override string Description
        {
            get
            {
                // In an extraction step only the caption is shown, so the expected value and operator
                // are left out.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification load type";
                // Any operator other than SimpleBooleanLogic.Is is worded "is not". For example, a
                // negated step expecting a value named X reads "RadNotification load type is not
                // 'X'".
                return string.Format("RadNotification load type {0} '{1}'",
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", NotificationLoadType);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // IsOrIsNot is inserted through its ToString, so an Is step fails with
                // "RadNotification: load type by operator 'Is' verification failed!".
                return string.Format("{0}: load type by operator '{1}' verification failed!",
                    "RadNotification", this.IsOrIsNot);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new NotificationLoadTypeQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The element must wrap as a RadNotification; the value stored is the control's
            // LoadType at extraction time, not when Verify runs.
            RadNotification radNotification = ControlElement.As<RadNotification>();
            dataStore.Add("NotificationLoadType", radNotification.LoadType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            NotificationLoadType extractedNotificationLoadTypeValue = dataStore.GetValue<NotificationLoadType>("NotificationLoadType");
            // BindData resolves the expected value by the property name, so this string has to
            // stay equal to the DataDriven property's name.
            NotificationLoadType expectedNotificationLoadTypeValue = BindData<NotificationLoadType>("NotificationLoadType");
            // Comparison happens on the enum names produced by ToString, not on the enum values
            // themselves.
            return GenerateVerificationResult(extractedNotificationLoadTypeValue.ToString(), expectedNotificationLoadTypeValue.ToString());
        }

        public override void ToCode()
        {
            // Generates a check of RadNotification's "LoadType" property, matching what
            // ExtractData reads, with the expected value emitted as its enum name.
            this.ToCode(typeof(RadNotification), "LoadType", typeof(NotificationLoadType),
                                    NotificationLoadType.ToString());
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {

        }

        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // Runs only with a live descriptor, since it reads the real control. A value
                // already set on the parameter is kept, and only an unset one is replaced by the
                // control's current LoadType.
                if (context.Params["NotificationLoadType"].IsSet == false)
                {
                    context.Params["NotificationLoadType"].Value = ControlElement.As<RadNotification>().LoadType;
                }
            }
        }
    }
}
