/*
 * Verifies which zone a pivot field sits in, as an is or is-not check. ExtractData stores the live
 * ZoneType name under "ZoneType". Verify binds the expected "FieldZoneType" as a string and
 * compares both values after removing whitespace. The sentence hooks tie the editor to the live
 * field. On load they fill the zone from the control, and when the user picks a zone they set
 * IsOrIsNot to match what the live field shows.
 */
#region Using&Attributes

using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

#endregion
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "PivotGridFieldZoneTypeVerificationDescriptor")]
    [Sentence("Zone Type", "Zone Type {IsOrIsNot} {FieldZoneType}")]
    [Serializable]
    public class PivotGridFieldZoneTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Private variables

        /// <summary>
        /// Expected zone; the parameterless constructor leaves it at the enum default.
        /// </summary>
        private PivotGridFieldZoneType zoneType;

        #endregion

        #region Constructors

        public PivotGridFieldZoneTypeVerificationDescriptor(Element field, PivotGridFieldZoneType zoneType)
          : base("RadPivotField", field)
        {
            this.zoneType = zoneType;
            this.TargetsCustomControlTypes.Add("RadPivotField", typeof(PivotGridField));
        }

        public PivotGridFieldZoneTypeVerificationDescriptor()
          : base("RadPivotField")
        {
            this.TargetsCustomControlTypes.Add("RadPivotField", typeof(PivotGridField));
        }

        #endregion

        #region Public Properties

        [Category("Behavior")]
        [DataMember(Name = "FieldZoneType")]
        [DataDriven()]
        [Description("The PivotGrid field type.")]
        [SentenceParam("zone type?",IsExtractedValue = true)]
        public PivotGridFieldZoneType FieldZoneType
        {
            get { return zoneType; }
            set
            {
                zoneType = value;
                OnPropertyChanged("FieldZoneType");
            }
        }
        #endregion

        #region Overrides
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("field zone type");
                else
                    return string.Format("field zone type '{0}' '{1}'.", IsOrIsNot, FieldZoneType);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotField: zone type verification failed");
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new PivotGridFieldZoneTypeQuickTask() });
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridField radPivotField = this.ControlElement.As<PivotGridField>();
            // The store key "ZoneType" differs from the property name "FieldZoneType"; Verify
            // reads this key, so renaming one requires renaming the other.
            dataStore.Add("ZoneType", radPivotField.ZoneType.ToString());
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string extractedZoneType = dataStore.GetValue<string>("ZoneType");
            // The expected zone is bound as a string rather than the enum, so it can be matched
            // against the ToString text that ExtractData stored.
            string zoneType = this.BindData<string>("FieldZoneType");

            // Both values pass through the same CommonHelper.RemoveWhiteSpaces call, so they are
            // compared in one form.
            return this.GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(extractedZoneType), CommonHelper.RemoveWhiteSpaces(zoneType));
        }

        public override void ToCode()
        {
            ToCode(typeof(PivotGridField), "ZoneType", typeof(PivotGridFieldZoneType), this.FieldZoneType);
        }

        #endregion

        #region Sentence Members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Runs only for the zone parameter and only with a live field; any other parameter
            // change leaves IsOrIsNot as it is.
            if (context.HasLiveDescriptor && param.Property.Name == "FieldZoneType")
            {
                PivotGridField radPivotField = ControlElement.As<PivotGridField>();
                // Picking the zone the field is currently in gives Is, and any other zone gives
                // IsNot, so the edited sentence agrees with the live state. The cast requires
                // param.Value to be a boxed PivotGridFieldZoneType; anything else throws
                // InvalidCastException.
                context.Params["IsOrIsNot"].Value = radPivotField.ZoneType == (PivotGridFieldZoneType)param.Value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Fills the zone only when it is unset, so a saved value survives reloading.
            if (context.HasLiveDescriptor && !context.Params["FieldZoneType"].IsSet)
            {
                PivotGridField radPivotField = ControlElement.As<PivotGridField>();
                context.Params["FieldZoneType"].Value = radPivotField.ZoneType;
            }
        }
        #endregion
    }
}
