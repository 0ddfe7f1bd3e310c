/*
 * Verifies a RadNotification's Scrolling setting against an expected, data-drivable value using a
 * string comparison operator. The constructor or the NotificationScrolling property sets the
 * expected value. ExtractData records the live Scrolling under "NotificationScrolling", and Verify
 * compares the enum names of the recorded and bound values with CompareType. The shared name is
 * the store key, DataMember, sentence parameter and BindData name, so all uses must match.
 * OnSentenceLoad pre-fills the sentence editor from the page when the parameter is unset.
 */
using System;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    [Serializable]
    [Sentence("Notification scrolling", "Notification scrolling {CompareType} {NotificationScrolling}")]
    [DataContract(Name = "NotificationScrollingVerificationDescriptor")]
    public class NotificationScrollingVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Backing field for the expected scrolling value, assigned directly by the constructor.
        /// </summary>
        private NotificationScrolling notificationScrolling;

        public NotificationScrollingVerificationDescriptor(Element notification, NotificationScrolling value)
            : base(notification)
        {
            // Direct field assignment, so constructing the descriptor raises no PropertyChanged.
            notificationScrolling = value;
            // Registers RadNotification for ControlName so the element resolves to that control
            // type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// With the parameterless constructor the expected value stays at the enum default and no
        /// type mapping is added.
        /// </summary>
        public NotificationScrollingVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// These attributes publish the property to the property grid, the sentence (as an
        /// extracted value), the data contract and data binding under a single name.
        /// </summary>
        [Description("The Notification scrolling to verify.")]
        [Category("Behavior")]
        [SentenceParam("NotificationScrolling?", IsExtractedValue = true)]
        [DataMember(Name = "NotificationScrolling")]
        [DataDriven]
        public NotificationScrolling NotificationScrolling
        {
            get
            {
                return notificationScrolling; 
            }
            set
            {
                notificationScrolling = value;
                // Fires after the field is updated so bound editors read the new value.
                OnPropertyChanged("NotificationScrolling");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadNotification scrolling";
                }
                // The operator gains single quotes through concatenation, giving text like
                // "RadNotification scrolling 'op' 'value'.".
                return String.Format("RadNotification scrolling {0} '{1}'.", '\'' + CompareType.ToString() + '\'', NotificationScrolling.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Identifies the failing operator but not the compared values.
                return String.Format("{0}: scrolling by operator '{1}' verification failed!", "RadNotification", CompareType);
            }
        }

        #region Generation

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new NotificationScrollingQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadNotification notification = this.ControlElement.As<RadNotification>();
            // The live Scrolling value is captured at extraction time under the key Verify
            // expects.
            dataStore.Add("NotificationScrolling", notification.Scrolling);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Must read the same key that ExtractData wrote.
            NotificationScrolling valueToVerify = dataStore.GetValue<NotificationScrolling>("NotificationScrolling");
            // The expected value is fetched through BindData by the property's name, which allows
            // a data source to override it.
            NotificationScrolling value = BindData<NotificationScrolling>("NotificationScrolling");

            // Comparison is between enum member names, so the operator works on text rather than
            // numeric values.
            return GenerateVerificationResult(valueToVerify.ToString(),
                value.ToString());
        }

        public override void ToCode()
        {
            // Generated code reads RadNotification's Scrolling and binds it to this descriptor's
            // NotificationScrolling.
            ToCode(typeof(RadNotification), "Scrolling", "NotificationScrolling");
        }

        #endregion

        #region IExtendedParamEditorInfo

        /// <summary>
        /// Notifies the driven descriptor that the associated extended Paramerter editor controls
        /// must recieve a string that describes a list of IQuickTasks.
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Notifies the descriptor that a paramerter value has been changed by the user from
        /// the Editor's Sentence Paramerter user interface.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="context"></param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Notifies the driven descriptor that a user drove a descriptor to its code (Sentence) view.
        /// </summary>
        /// <param name="context"></param>
        public void OnSentenceLoad(Sentence context)
        {
            // Fills in values only for a live descriptor whose scrolling parameter is unset,
            // leaving user choices untouched.
            if (context.HasLiveDescriptor && !context.Params["NotificationScrolling"].IsSet)
            {
                // Copies the descriptor's operator into the sentence.
                context.Params["CompareType"].Value = this.CompareType;
                // Uses the control's scrolling value read at this moment from the page.
                context.Params["NotificationScrolling"].Value = this.ControlElement.As<RadNotification>().Scrolling;
            }
        }

        #endregion
    }
}
