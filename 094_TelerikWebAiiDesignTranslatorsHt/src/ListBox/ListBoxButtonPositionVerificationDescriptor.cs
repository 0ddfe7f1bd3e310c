using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// The ListBox button position verification descriptor.
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "ListBoxButtonPositionVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class ListBoxButtonPositionVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Serialised under the name ButtonPosition, which also keys the extracted value in the
        /// data store.
        /// </summary>
        ListBoxButtonPosition position;

        /// <summary>
        /// Constructor
        /// </summary>
        public ListBoxButtonPositionVerificationDescriptor()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        public ListBoxButtonPositionVerificationDescriptor(Element listBoxElement, ListBoxButtonPosition position) : base(listBoxElement)
        {
            this.position = position;
            // Registers the list box type so ControlName resolves to a RadListBox on replay and in
            // generated code.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBox));
        }

        /// <summary>
        /// The ListBox button poisition.
        /// </summary>
        [Category("Behavior")]
        [Description("The ListBox button position")]
        [DataMember(Name = "ButtonPosition")]
        public ListBoxButtonPosition ButtonPosition
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
                OnPropertyChanged("ButtonPosition");
            }
        }

        /// <summary>
        /// The setnence description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step shows only the noun phrase; the full text
                // includes is or is not and the value.
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return "button position";
                }
                else
                {
                    return string.Format("button position {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"), ButtonPosition);
                }
            }
        }

        /// <summary>
        /// Get the failure messge.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "ListBox button position verification failed";
            }
        }

        /// <summary>
        /// Extract the data to data store
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Find the RadListBox
            RadListBox listBox = ControlElement.As<RadListBox>();

            // Get the ListBox button position.
            ListBoxButtonPosition position = listBox.ButtonPosition;

            // The key must match the one Verify reads and the one BindDataCode uses.
            dataStore.Add("ButtonPosition", position);
        }

        /// <summary>
        /// Verify.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Set the expected value
            string expected = ButtonPosition.ToString();

            // Get the current ListBox button position
            ListBoxButtonPosition buttonPosition = dataStore.GetValue<ListBoxButtonPosition>("ButtonPosition");

            // Generate verification result.
            return GenerateVerificationResult(buttonPosition.ToString(), expected);
        }

        /// <summary>
        /// Generate the code.
        /// </summary>
        public override void ToCode()
        {
            // Genrate the code.
            ToCode(typeof(RadListBox), "ButtonPosition", typeof(ListBoxButtonPosition), BindDataCode("ButtonPosition"));
        }

        /// <summary>
        /// Get the Quick Tasks (Verification Sentence)
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ListBoxButtonPositionQuickTask() };
        }
    }
}
