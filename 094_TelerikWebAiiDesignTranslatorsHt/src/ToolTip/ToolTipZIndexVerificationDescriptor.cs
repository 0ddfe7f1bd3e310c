using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a descriptor for an element verification action.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolTipZIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    public class ToolTipZIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected z-index. It stays 0 when the parameterless constructor is used and nothing sets
        /// ZIndex.
        /// </summary>
        private int index;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipZIndexVerificationDescriptor"/> class.
        /// </summary>
        public ToolTipZIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipZIndexVerificationDescriptor"/> class.
        /// </summary>
        public ToolTipZIndexVerificationDescriptor(Element radToolTip, int index)
            :base(radToolTip)
        {
            // Assigns the field directly, so construction raises no ZIndex change notification.
            this.index = index;

            // Add predefined tags for native code generation
            TargetsCustomControlTypes.Add(ControlName, typeof (RadToolTip));
        }

        /// <summary>
        /// "ZIndex" is the serialized member name and also the data store key used by ExtractData
        /// and Verify.
        /// </summary>
        [DataMember(Name="ZIndex")]
        [Category("Behavior")]
        [DataDriven]
        [Description("ZIndex of the ToolTip.")]
        public int ZIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("ZIndex");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return "z-index value";
                }
                // Example: ZIndex 1000 gives "z-index value '<CompareType>' '1000'.".
                return string.Format("z-index value '{0}' '{1}'.", CompareType, ZIndex);
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get
            {
                // The control name is a fixed literal, so the message always starts "RadToolTip:
                // ZIndex '".
                return string.Format("{0}: ZIndex '{1}' verification failed.", "RadToolTip", CompareType);
            }
        }

        /// <summary>
        /// Extract run-time data from the given element. (e.g. Value of a textbox, Location of an element, 
        /// count of items in a grid....)
        /// This method is called by the translator only if the descriptor need run-time data to for its 
        /// execution. (e.g. Actions or Verifications)
        /// </summary>
        /// <param name="targetHost">This is the host where the target element is available.</param>
        /// <param name="dataStore">Use this to save the extracted data.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The value is stored as an int. Verify reads it with GetValue<int>, so both sides
            // must keep the same type.
            dataStore.Add("ZIndex", ControlElement.As<RadToolTip>().ZIndex);
        }

        /// <summary>
        /// Verifies data previously stored in the given dataContainer.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expected = ZIndex;
            var actual = dataStore.GetValue<int>("ZIndex");

            return new VerificationResult(CompareUtils.NumberCompare(actual, expected, CompareType), FailureMessage);
        }

        /// <summary>
        /// Provides a list of QuickTasks defined on the given descriptor. The descriptor
        /// must carry data extrancted from the application.
        /// </summary>
        /// <returns>QuickTasks defined on the reciever descriptor.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Offers a quick task that builds a new descriptor of this type from the tooltip's
            // current z-index.
            return (new IQuickTask[] { new Telerik.WebAii.Design.Translators.Html.ToolTip.ToolTipZIndexQuickTask() });
        }

        /// <summary>
        /// Converts a descriptor to native code.
        /// </summary>
        public override void ToCode()
        {
            // Generated code is built from the property name only.
            ToCode(typeof(RadToolTip), "ZIndex");
        }
    }
}
