/*
 * Verifies that a tab strip's orientation is or is not a given TabStripOrientationType.
 * ExtractData stores the live orientation under "OrientationType", and Verify reads it back and
 * compares it with Orientation. ToCode targets RadTabStrip.OrientationType and gets the expected
 * value from BindDataCode for the Orientation property. Unlike the other descriptors here, the
 * stored key "OrientationType" differs from the property and data member name "Orientation".
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using ArtOfTest.Common;

    [DataContract(Name = "TabStripOrientationVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTabStrip")]
    [Serializable]
    public class TabStripOrientationVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// This is the expected orientation, exposed and serialized as Orientation.
        /// </summary>
        private TabStripOrientationType type;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the orientation at its default and registers no custom target control type.
        /// </summary>
        public TabStripOrientationVerificationDescriptor()
        {
        }

        public TabStripOrientationVerificationDescriptor(Element tabStripElement, TabStripOrientationType type)
            : base(tabStripElement)
        {
            this.type = type;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadTabStrip));
        }

        #endregion

        #region Properties

        [Category("Behavior")]
        [DataMember(Name = "Orientation")]
        [Description("The TabStrip orientation type.")]
        public TabStripOrientationType Orientation
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                OnPropertyChanged("Orientation");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step is described only as "orientation". A verification step
                    // reads "orientation is '<value>'." or "orientation is not '<value>'.".
                    return "orientation";
                }
                else
                {
                    return String.Format("orientation {0} '{1}'.",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    Orientation);
                }
            }
        }

        protected override string FailureMessage
        {
            // The failure text is fixed and shows neither orientation.
            get { return "TabStrip orientation verification failed"; }
        }

        #endregion

        #region Methods

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The enum value is stored as it is. It is turned into a string only in Verify.
            dataStore.Add("OrientationType", ControlElement.As<RadTabStrip>().OrientationType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // This is a string comparison of the enum names; GenerateVerificationResult applies
            // IsOrIsNot.
            string match = Orientation.ToString();
            // This key has to match the "OrientationType" key written in ExtractData.
            TabStripOrientationType actual = dataStore.GetValue<TabStripOrientationType>("OrientationType");

            return GenerateVerificationResult(actual.ToString(), match);
        }

        public override void ToCode()
        {
            // The enum type is passed so the generated comparison is typed. The expected value
            // comes from BindDataCode for the Orientation property.
            ToCode(typeof(RadTabStrip), "OrientationType",
                   typeof(TabStripOrientationType), this.BindDataCode("Orientation"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new TabStripOrientationQuickTask(),
            };
        }

        #endregion
    }
}
