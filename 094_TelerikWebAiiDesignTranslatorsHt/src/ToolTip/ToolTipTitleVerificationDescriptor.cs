using System;
using System.ComponentModel;
using System.Runtime.Serialization;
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
    [DataContract(Name = "ToolTipTitleVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    public class ToolTipTitleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backing field for Title, the expected tooltip title.
        /// </summary>
        private string expectedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipTitleVerificationDescriptor"/> class.
        /// </summary>
        public ToolTipTitleVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipTitleVerificationDescriptor"/> class.
        /// </summary>
        public ToolTipTitleVerificationDescriptor(Element radToolTip, string expected)
            :base(radToolTip)
        {
            // Assigns the field directly, so construction raises no Title change notification.
            expectedValue = expected;

	        //Add predefined tags for native code generation
            TargetsCustomControlTypes.Add(ControlName, typeof (RadToolTip));
        }

        /// <summary>
        /// "Title" is both the serialized member name and the data store key used by ExtractData
        /// and Verify. Renaming one side breaks saved steps or verification.
        /// </summary>
        [DataMember(Name="Title")]
        [Category("Behavior")]
        [DataDriven]
        [Description("The title of the ToolTip.")]
        public string Title
        {
            get
            {
                return expectedValue;
            }
            set
            {
                expectedValue = value;
                OnPropertyChanged("Title");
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
                // While the step is building expected results, only the noun is shown.
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return "title";
                }

                // Null and empty titles are both described as "title is not set.", which matches
                // the wording of ToolTipTitleQuickTask.
                if (!string.IsNullOrEmpty(Title))
                {
                    return string.Format("title is '{0}'.", Title);
                }

                return "title is not set.";
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get { return "RadToolTip Title verification failed."; }
        }

        /// <summary>
        /// Extract run-time data from the given element. (e.g. Value of a textbox, Location of an element, 
        /// count of items in a grid....)
        /// This method is called by the translator only if the descriptor need run-time data to for its 
        /// execution. (e.g. Actions or Verifications)
        /// </summary>
        /// <param name="targetHost">This is the host where the target element is available.</param>
        /// <param name="dataStore">Use this to save the extracted data.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key must match the one read in Verify.
            dataStore.Add("Title", ControlElement.As<RadToolTip>().Title);
        }

        /// <summary>
        /// Verifies data previously stored in the given dataContainer.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expected = Title;
            var actual = dataStore.GetValue<string>("Title");

            // Ordinal equality applies, and a null expected title equals only a null extracted
            // title. IsOrIsNot decides whether equality or inequality passes.
            return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        /// <summary>
        /// Returns a list of QuickTasks defined on the given descriptor. The descriptor
        /// must carry data extracted from the application.
        /// </summary>
        /// <returns>QuickTasks defined on the receiver descriptor.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Offers a quick task that builds a new descriptor of this type from the tooltip's
            // current title.
            return (new IQuickTask[] { new Telerik.WebAii.Design.Translators.Html.ToolTip.ToolTipTitleQuickTask() });
        }

        /// <summary>
        /// Converts a descriptor to native code.
        /// </summary>
        public override void ToCode()
        {
            // Generated code checks RadToolTip.Title against the expected Title value.
            ToCode(typeof(RadToolTip), "Title", Title);
        }
    }
}
