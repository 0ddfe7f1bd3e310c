/*
 * Builds a verification step that checks a RadNotification's Animation setting with an is or
 * is-not operator. ExtractData reads the live control's Animation into the value store under the
 * key "NotificationAnimation". Verify reads the value back under the same key and compares it, as
 * text, with the expected value held in the NotificationAnimation property. The same key string
 * also names the sentence parameter, the data member and the BindData lookup, so all of them must
 * change together. OnSentenceLoad fills in the expected value from the live control, and ToCode
 * emits the matching coded check.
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
    /// Validates the Notification Animation.
    /// </summary>
    [Serializable]
    [Sentence("Notification animation", "Notification animation {IsOrIsNot} {NotificationAnimation}")]
    [DataContract(Name = "NotificationAnimationIsOrIsNotVerificationDescriptor")]
    public class NotificationAnimationIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private NotificationAnimation notificationAnimation;

        public NotificationAnimationIsOrIsNotVerificationDescriptor(Element notification, NotificationAnimation value)
            : base(notification)
        {
            this.notificationAnimation = value;
            // Maps ControlName to RadNotification, the type that ExtractData and OnSentenceLoad
            // wrap the element as.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Deserializer constructor.
        /// </summary>
        public NotificationAnimationIsOrIsNotVerificationDescriptor()
        {
            // The deserializer constructor does not go through the element-taking base
            // constructor, so it repeats the same ControlName mapping here.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }


        /// <summary>
        /// Gets or sets the Notification Animation.
        /// </summary>
        [SentenceParam("NotificationAnimation?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [Description("The Notification animation to verify.")]
        [DataMember(Name = "NotificationAnimation")]
        public NotificationAnimation NotificationAnimation
        {
            get { return notificationAnimation; }
            set
            {
                notificationAnimation = value;
                base.OnPropertyChanged("NotificationAnimation");
            }
        }

        protected override string Description
        {
            get
            {
                // In an extraction step only the caption is shown, so the expected value and operator
                // are left out.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification animation";
                // Only SimpleBooleanLogic.Is reads "is" and any other operator reads "is not". For
                // example, an expected value named X under a negated operator gives
                // "RadNotification animation is not 'X'".
                return string.Format("RadNotification animation {0} '{1}'",
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", NotificationAnimation);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The operator is formatted through its own ToString, so Is gives
                // "RadNotification: animation by operator 'Is' verification failed!".
                return string.Format("{0}: animation by operator '{1}' verification failed!",
                    "RadNotification", this.IsOrIsNot);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new NotificationAnimationQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Needs a live element that can be wrapped as a RadNotification; the stored value is
            // whatever the control reports at the moment of extraction.
            RadNotification radNotification = ControlElement.As<RadNotification>();
            dataStore.Add("NotificationAnimation", radNotification.Animation);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            NotificationAnimation extractedAnimationValue = dataStore.GetValue<NotificationAnimation>("NotificationAnimation");
            // The expected value is looked up through BindData by the property name, which must
            // match the DataDriven NotificationAnimation property.
            NotificationAnimation expectedAnimationValue = BindData<NotificationAnimation>("NotificationAnimation");
            // Both enums are turned into their names first, so the comparison is between strings
            // rather than enum values.
            return GenerateVerificationResult(extractedAnimationValue.ToString(), expectedAnimationValue.ToString());
        }

        public override void ToCode()
        {
            // Emits a check on RadNotification's "Animation" property, the same property
            // ExtractData reads, with the expected value written as its enum name.
            this.ToCode(typeof(RadNotification), "Animation", typeof(NotificationAnimation),
                                    NotificationAnimation.ToString());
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
                // Pre-filling needs a live descriptor because it reads the real control. A
                // parameter the user already set is left alone; only an unset one takes the
                // control's current Animation.
                if (context.Params["NotificationAnimation"].IsSet == false)
                {
                    context.Params["NotificationAnimation"].Value = ControlElement.As<RadNotification>().Animation;
                }
            }
        }
    }
}
