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
    /// Descriptor for validating the ToolBar split button drop down state (open or close).
    /// </summary>
    [DataContract(Name = "SplitButtonDropDownStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    [Serializable]
    public class SplitButtonDropDownstateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Ctor used for deserialization.
        /// </summary>
        public SplitButtonDropDownstateVerificationDescriptor()
        {
            
        }

        /// <summary>
        /// Constructor. Initialize a new instance of the SplitButtonDropDownstateVerificationDescriptor class.
        /// </summary>
        /// <param name="combo">Represent a ToolBar split button element.</param>
        /// <param name="isOpen">Represent the drop down open state.</param>
        public SplitButtonDropDownstateVerificationDescriptor(Element combo, bool isOpen) : base("RadToolBarSplitButton", combo)
        {
            // isOpen true expects the drop-down to be open, and false expects it to be closed.
            IsOrIsNot = isOpen ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarSplitButton));
            
        }

        /// <summary>
        /// Get the description of the current step.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps show only the measured state. Other step types read as "drop
                // down is opened" or "drop down is not opened".
                if (StepType == AutomationDescriptorType.Extraction)
                    return "drop down opened state";
                else
                    return String.Format("drop down {0} opened", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Get the failure message for this verification set.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "ToolBar drop down opened state verification failed";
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
            RadToolBarSplitButton splitbutton = ControlElement.As<RadToolBarSplitButton>();
            // DropDownVisible is read from the live split button at extract time. Its key must
            // match the one Verify reads.
            bool extractedValue = splitbutton.DropDownVisible;
            dataStore.Add("DropDownVisible", extractedValue);
        }
        
        /// <summary>
        /// Verification function.
        /// </summary>
        /// <param name="dataStore">Datastore that contains all the extracted data by this investigator.</param>
        /// <returns> Returns the results of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is expects a visible drop-down and IsNot expects a hidden one.
            bool expectedValue = (IsOrIsNot == SimpleBooleanLogic.Is) ? true : false;
            bool extractedValue = dataStore.GetValue<bool>("DropDownVisible");

            return GenerateVerificationResult(extractedValue, expectedValue);
        }

        /// <summary>
        /// Add any QuickTasks to this descriptor. 
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { 
                new SplitButtonDropDownstateQuickTask() 
            };
        }

        /// <summary>
        /// Generate model code for this descriptor. Called on code generation.
        /// Override this if the verification set can generate a code equivalent.
        /// </summary>
        public override void ToCode()
        {
            // Generated code checks the same DropDownVisible property that ExtractData reads.
            ToCode(typeof(RadToolBarSplitButton), "DropDownVisible");
        }
    }
}
