using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    /// <summary>
    /// Descriptor for validating the ToolBar orientation type.
    /// </summary>
    [DataContract(Name = "ToolBarOrientationVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    [Serializable]
    public class ToolBarOrientationVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// type is the expected orientation.
        /// </summary>
        ToolBarOrientationType type;

        /// <summary>
        /// Ctor used for deserialization.
        /// </summary>
        public ToolBarOrientationVerificationDescriptor()
        {
            
        }

        /// <summary>
        /// Initialize a new instance of the ToolBarOrientationVerificationDescriptor class.
        /// </summary>
        /// <param name="toolBarElement">Represent the target ToolBar element.</param>
        /// <param name="type">Represent the orientation type to compare by.</param>
        public ToolBarOrientationVerificationDescriptor(Element toolBarElement, ToolBarOrientationType type) : base(toolBarElement)
        {
            this.type = type;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBar));
        }

        /// <summary>
        /// The ToolBar orientation type.
        /// </summary>
        [DataDriven]
        [Description("The ToolBar orientation type.")]
        [Category("Behavior")]
        [DataMember(Name = "Orientation")]
        public ToolBarOrientationType Orientation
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

        /// <summary>
        /// Get the description of the current step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "orientation";
                else
                    return String.Format("orientation {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", Orientation);
            }
        }

        /// <summary>
        /// Get the failure message for this verification set.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "ToolBar orientation verification failed";
            }
        }

        /// <summary>
        /// Query the data source for descriptor data
        /// </summary>
        /// <param name="targetHost">A reference to the host of the specific Investigator. 
        ///  If the Investigator is a C# Execution, then targetHost.Channel can be used to communicate with the AUT host and 
        ///  targetHost.Playback for playback operations.</param>
        /// <param name="dataStore">The store to add the extracted data to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadToolBar toolbar = ControlElement.As<RadToolBar>();
            // The value is stored as the enum, and Verify converts both sides to strings.
            dataStore.Add("Orientation", toolbar.OrientationType);
        }

        /// <summary>
        /// Verification function.
        /// </summary>
        /// <param name="dataStore">Datastore that contains all the extracted data by this investigator.</param>
        /// <returns> Returns the results of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The comparison is string based: the live enum's ToString is compared with
            // Orientation's name; GenerateVerificationResult applies IsOrIsNot.
            string expectedValue = Orientation.ToString();
            ToolBarOrientationType extractedValue = dataStore.GetValue<ToolBarOrientationType>("Orientation");

            return GenerateVerificationResult(extractedValue.ToString(), expectedValue);
        }

        /// <summary>
        /// Generate model code for this descriptor. Called on code generation.
        /// Override this if the verification set can generate a code equivalent.
        /// </summary>
        public override void ToCode()
        {
            // The enum type is passed along with the bound Orientation value for the generated
            // OrientationType check.
            ToCode(typeof(RadToolBar), "OrientationType", typeof(ToolBarOrientationType), BindDataCode("Orientation"));
        }

        /// <summary>
        /// Add any QuickTasks to this descriptor. 
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new ToolBarOrientationQuickTask()
            };
        }
    }
}
