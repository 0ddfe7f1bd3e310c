/*
 * Verifies the number of docks in a RadDockZone against an expected count, using a selectable
 * number comparison. ExtractData stores the zone's live DocksCount under "DocksCount". Verify
 * reads that stored value and obtains the expected count through BindData on the DocksCount
 * property, which is marked data-driven. OnSentenceLoad defaults the comparison to Equals and the
 * count to the live value, so a new sentence starts by asserting the current count.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using System.ComponentModel;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    [Serializable]
    [SentenceAttribute("RadDockZone docks count", "Verify docks {CompareType} {DocksCount}.")]
    [DataContract(Name = "DocksCountVerificationDescriptor")]
    public class DocksCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// The expected count. It is backed by the DocksCount property, which also raises the
        /// change notification.
        /// </summary>
        private int docksCount;

        public DocksCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDockZone));
        }

        /// <summary>
        /// The dockElement parameter is a zone element, despite its name. The given docksCount
        /// becomes the expected count.
        /// </summary>
        public DocksCountVerificationDescriptor(Element dockElement, int docksCount)
            : base(dockElement)
        {
            this.docksCount = docksCount;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDockZone));
        }

        [DataMember(Name = "DocksCount")]
        [SentenceParam("docksCount?", IsExtractedValue = true)]
        [Description("The RadDocks count in the RadDockZone.")]
        [Category("Behavior")]
        [DataDriven]
        public int DocksCount
        {
            get { return docksCount; }
            set
            {
                // The field is written before OnPropertyChanged fires, so listeners see the new
                // value.
                this.docksCount = value;
                OnPropertyChanged("DocksCount");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a short phrase. Other steps quote both the comparison type
                // and the count; for example, a count of 3 appears as '3'.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "docks count";
                }

                return string.Format("docks '{0}' '{1}'.", this.CompareType, this.DocksCount);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The message names the comparison type but not the expected count.
                return string.Format("{0}: Docks count '{1}' verification failed", "RadDockZone", this.CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DocksCountQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Wraps the element as a RadDockZone and stores its current count for Verify.
            RadDockZone dockElement = ControlElement.As<RadDockZone>();
            dataStore.Add("DocksCount", dockElement.DocksCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int val = dataStore.GetValue<int>("DocksCount");
            // The expected value goes through BindData by property name rather than reading
            // docksCount directly, so a bound data value can supply it.
            int compareVal = this.BindData<int>("DocksCount");
            return GenerateVerificationResult(val, compareVal);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadDockZone), "DocksCount");
        }

        #region IExtendedParamEditorInfo Members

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
                // Each parameter is defaulted only if unset, and only with a live descriptor. An
                // unset comparison becomes Equals.
                if (!context.Params["CompareType"].IsSet)
                {
                    context.Params["CompareType"].Value = NumberCompareType.Equals;
                }

                // An unset count takes the live zone's DocksCount. For example, a zone holding 2
                // docks pre-fills 2, giving an Equals 2 check.
                if (!context.Params["DocksCount"].IsSet)
                {
                    RadDockZone dockElement = ControlElement.As<RadDockZone>();
                    context.Params["DocksCount"].Value = dockElement.DocksCount;
                }
            }
        }

        #endregion
    }
}
