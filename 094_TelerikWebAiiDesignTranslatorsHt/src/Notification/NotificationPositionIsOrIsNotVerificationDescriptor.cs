/*
 * Builds a verification step that checks where a RadNotification is positioned, using an is or
 * is-not operator. ExtractData stores the live control's Position under the key
 * "NotificationPosition". Verify reads the stored value back by that key and compares its name
 * with the expected value in the NotificationPosition property. The key is repeated in the
 * sentence parameter, the data member, the BindData call and OnSentenceLoad, and every copy has to
 * match. OnSentenceLoad fills the expected value from a live control when it is still unset, and
 * ToCode produces the coded equivalent.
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
    /// Validates the Notification Position.
    /// </summary>
    [Serializable]
    [Sentence("Notification position", "Notification position {IsOrIsNot} {NotificationPosition}")]
    [DataContract(Name = "NotificationPositionIsOrIsNotVerificationDescriptor")]
    public class NotificationPositionIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private NotificationPosition notificationPosition;

        public NotificationPositionIsOrIsNotVerificationDescriptor(Element notification, NotificationPosition value)
            : base(notification)
        {
            this.notificationPosition = value;
            // Ties ControlName to RadNotification so that the element can later be wrapped with
            // As<RadNotification>() in ExtractData and OnSentenceLoad.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Deserializer constructor.
        /// </summary>
        public NotificationPositionIsOrIsNotVerificationDescriptor()
        {
            // Without an element-taking base call, this constructor has to register the same
            // ControlName mapping itself.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }


        /// <summary>
        /// Gets or sets the Notification Position.
        /// </summary>
        [SentenceParam("NotificationPosition?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [Description("The Notification position to verify.")]
        [DataMember(Name = "NotificationPosition")]
        public NotificationPosition NotificationPosition
        {
            get { return notificationPosition; }
            set
            {
                notificationPosition = value;
                base.OnPropertyChanged("NotificationPosition");
            }
        }

        protected override string Description
        {
            get
            {
                // In an extraction step only the caption is shown, so value and operator are left
                // out.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification position";
                // Only SimpleBooleanLogic.Is produces "is" and anything else produces "is not".
                // For example, a negated check of a value named X reads "RadNotification position
                // is not 'X'".
                return string.Format("RadNotification position {0} '{1}'",
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", NotificationPosition);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The operator appears by its ToString, e.g. "RadNotification: position by
                // operator 'Is' verification failed!" for an Is step.
                return string.Format("{0}: position by operator '{1}' verification failed!",
                    "RadNotification", this.IsOrIsNot);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new NotificationPositionQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads Position from the live control at extraction time; the element must be
            // wrappable as a RadNotification.
            RadNotification radNotification = ControlElement.As<RadNotification>();
            dataStore.Add("NotificationPosition", radNotification.Position);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            NotificationPosition extractedPositionValue = dataStore.GetValue<NotificationPosition>("NotificationPosition");
            // BindData looks the expected value up by property name, so this literal must match
            // the DataDriven NotificationPosition property.
            NotificationPosition expectedPositionValue = BindData<NotificationPosition>("NotificationPosition");
            // Both sides become enum names before comparison, so the check works on text.
            return GenerateVerificationResult(extractedPositionValue.ToString(), expectedPositionValue.ToString());
        }

        public override void ToCode()
        {
            // Produces a coded check against RadNotification's "Position" property, the one
            // ExtractData reads, with the expected value written as its enum name.
            this.ToCode(typeof(RadNotification), "Position", typeof(NotificationPosition),
                                    NotificationPosition.ToString());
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
                // Only a live descriptor can read the control. An already set parameter keeps its
                // value, and an unset one receives the control's current Position.
                if (context.Params["NotificationPosition"].IsSet == false)
                {
                    context.Params["NotificationPosition"].Value = ControlElement.As<RadNotification>().Position;
                }
            }
        }
    }
}
