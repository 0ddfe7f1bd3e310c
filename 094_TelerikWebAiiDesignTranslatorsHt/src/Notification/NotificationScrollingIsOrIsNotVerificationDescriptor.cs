/*
 * Builds a verification step that checks a RadNotification's Scrolling setting with an is or
 * is-not operator. ExtractData puts the live control's Scrolling into the value store under
 * "NotificationScrolling". Verify takes it back out by the same key and compares its name with the
 * expected value held in the NotificationScrolling property. That key doubles as the sentence
 * parameter name, data member name and BindData lookup, so they only work while they agree.
 * OnSentenceLoad seeds the expected value from a live control if it is unset, and ToCode emits the
 * same check as code.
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
    /// Validates the Notification Scrolling.
    /// </summary>
    [Serializable]
    [Sentence("Notification scrolling", "Notification scrolling {IsOrIsNot} {NotificationScrolling}")]
    [DataContract(Name = "NotificationScrollingIsOrIsNotVerificationDescriptor")]
    public class NotificationScrollingIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private NotificationScrolling notificationScrolling;

        public NotificationScrollingIsOrIsNotVerificationDescriptor(Element notification, NotificationScrolling value)
            : base(notification)
        {
            this.notificationScrolling = value;
            // Maps ControlName to RadNotification, which is the type ExtractData and
            // OnSentenceLoad convert the element into.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Deserializer constructor.
        /// </summary>
        public NotificationScrollingIsOrIsNotVerificationDescriptor()
        {
            // This constructor receives no element and does not call the element-taking base
            // constructor, so it adds the same mapping on its own.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }


        /// <summary>
        /// Gets or sets the Notification Scrolling.
        /// </summary>
        [SentenceParam("NotificationScrolling?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [Description("The Notification scrolling to verify.")]
        [DataMember(Name = "NotificationScrolling")]
        public NotificationScrolling NotificationScrolling
        {
            get { return notificationScrolling; }
            set
            {
                notificationScrolling = value;
                base.OnPropertyChanged("NotificationScrolling");
            }
        }

        protected override string Description
        {
            get
            {
                // In an extraction step only the caption is shown, so value and operator are left
                // out.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification scrolling";
                // Anything except SimpleBooleanLogic.Is is phrased "is not". For example, a
                // negated step expecting a value named X shows "RadNotification scrolling is not
                // 'X'".
                return string.Format("RadNotification scrolling {0} '{1}'",
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", NotificationScrolling);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The operator is printed by its ToString, so an Is step reports "RadNotification:
                // scrolling by operator 'Is' verification failed!".
                return string.Format("{0}: scrolling by operator '{1}' verification failed!",
                    "RadNotification", this.IsOrIsNot);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new NotificationScrollingQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Requires an element that wraps as a RadNotification; the stored Scrolling is the
            // control's value at extraction time.
            RadNotification radNotification = ControlElement.As<RadNotification>();
            dataStore.Add("NotificationScrolling", radNotification.Scrolling);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            NotificationScrolling extractedScrollingValue = dataStore.GetValue<NotificationScrolling>("NotificationScrolling");
            // The expected value comes from BindData keyed by the property name, so this literal
            // must equal the DataDriven NotificationScrolling property name.
            NotificationScrolling expectedScrollingValue = BindData<NotificationScrolling>("NotificationScrolling");
            // Extracted and expected values are compared as enum names rather than as enum values.
            return GenerateVerificationResult(extractedScrollingValue.ToString(), expectedScrollingValue.ToString());
        }

        public override void ToCode()
        {
            // Writes a coded check of RadNotification's "Scrolling" property, the same property
            // ExtractData reads, with the expected value given as its enum name.
            this.ToCode(typeof(RadNotification), "Scrolling", typeof(NotificationScrolling),
                                    NotificationScrolling.ToString());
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
                // Only done with a live descriptor, because it reads the real control. An unset
                // parameter takes the control's current Scrolling, while one the user already set
                // stays as it is.
                if (context.Params["NotificationScrolling"].IsSet == false)
                {
                    context.Params["NotificationScrolling"].Value = ControlElement.As<RadNotification>().Scrolling;
                }
            }
        }
    }
}
