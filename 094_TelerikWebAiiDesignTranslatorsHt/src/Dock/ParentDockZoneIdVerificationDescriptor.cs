/*
 * Defines a test step that compares the ID of the zone a RadDock sits in against an expected
 * string under a chosen string comparison. The ParentDockZoneId property carries the expected ID
 * and is serialized, data-driven and shown as a sentence parameter. ExtractData stores the live ID
 * under "ParentDockZoneId", and Verify reads that key and compares it with the value bound for the
 * property of the same name. OnSentenceLoad defaults the comparison to Exact and the expected ID
 * to the live one when a live descriptor exists and the parameters are unset.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Name = "ParentDockZoneIdVerificationDescriptor")]
    [Sentence("parentDockZoneId", "The ID of RadDock's ParentDockZone {CompareType} {ParentDockZoneId}")]
    public class ParentDockZoneIdVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields
        /// <summary>
        /// Backing field for the expected ID; it stays null until a constructor or the setter
        /// assigns it.
        /// </summary>
        private string parentDockZoneId;
        #endregion

        #region Constructors
        public ParentDockZoneIdVerificationDescriptor()
            : base()
        {
            // Registers RadDock as the targeted control type; the other constructor does the same.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        public ParentDockZoneIdVerificationDescriptor(Element dockElement, string parentDockZoneId)
            : base(dockElement)
        {
            // Assigned to the field directly, so construction raises no change notification.
            this.parentDockZoneId = parentDockZoneId;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }
        #endregion

        #region Properties
        [SentenceParam("parentZoneId?", IsExtractedValue = true)]
        [DataMember(Name = "ParentDockZoneId")]
        [Category("Behavior")]
        [DataDriven]
        [Description("The ID of RadDock's ParentDockZone.")]
        public string ParentDockZoneId
        {
            get
            {
                return this.parentDockZoneId;
            }
            set
            {
                this.parentDockZoneId = value;
                // Notifies listeners under the property's name after the new ID is stored.
                OnPropertyChanged("ParentDockZoneId");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps only name the value; verification steps show the comparison and
                // the expected ID.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "The ID of RadDock's ParentDockZone";
                else
                    return string.Format("The ID of RadDock's ParentDockZone '{0}' '{1}'.", this.CompareType, this.ParentDockZoneId);
            }
        }

        protected override string FailureMessage
        {
            get { return "RadDock: parentDockZoneId verification failed"; }
        }
        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ParentDockZoneIdQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the ID from the live dock; the key must match the one used in Verify.
            dataStore.Add("ParentDockZoneId", this.ControlElement.As<RadDock>().ParentDockZoneId);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string value = dataStore.GetValue<string>("ParentDockZoneId");
            // The expected ID is resolved by name through BindData rather than read from the field
            // directly.
            string expectedValue = BindData<string>("ParentDockZoneId");

            // Actual ID first, expected ID second; the chosen CompareType decides whether they
            // match.
            return GenerateVerificationResult(value, expectedValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadDock), "ParentDockZoneId");
        }

        #region IExtendedParamEditorInfo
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
                // A new sentence starts with an exact string match unless the user picked another
                // comparison.
                if (!context.Params["CompareType"].IsSet)
                    context.Params["CompareType"].Value = ArtOfTest.Common.StringCompareType.Exact;

                // Prefills the dock's current zone ID, so a fresh step passes on the page it was
                // recorded on.
                if (!context.Params["ParentDockZoneId"].IsSet)
                {
                    RadDock dock = this.ControlElement.As<RadDock>();
                    context.Params["ParentDockZoneId"].Value = dock.ParentDockZoneId;
                }
            }
        }

        #endregion

        #endregion
    }
}
