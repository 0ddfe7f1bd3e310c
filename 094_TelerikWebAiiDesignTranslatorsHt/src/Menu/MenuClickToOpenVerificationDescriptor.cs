/*
 * Checks a RadMenu's ClickToOpen flag against an expected true or false. ExtractData reads the
 * live flag into the value store under the key "ClickToOpen", and Verify reads it back from that
 * key. Verify compares it with the expected value, which is kept in the base class's IsOrIsNot
 * choice rather than as a bool. ToCode generates the same check as code, and GetQuickTasks offers
 * the matching quick task.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "MenuClickToOpenVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuClickToOpenVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public MenuClickToOpenVerificationDescriptor()
        {
        }

        /// <summary>
        /// Stores the recorded bool as the base class's Is/IsNot choice: true becomes Is, false
        /// becomes IsNot. Verify turns it back into a bool.
        /// </summary>
        public MenuClickToOpenVerificationDescriptor(Element menuElement, bool value)
            : base(menuElement)
        {
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName,typeof(RadMenu));
        }

        protected override string Description
        {
            get
            {
                //if we are rendering the descriptor as an extraction step ("AutomationDescriptorType.Extraction")
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "ClickToOpen property";
                }
                // With IsNot this reads "ClickToOpen property is not true."
                return String.Format("ClickToOpen property {0} true.",  IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Menu click to open verification failed";
            }
        }
        

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key must match the one Verify reads; renaming one without the other breaks the
            // lookup.
            dataStore.Add("ClickToOpen", ControlElement.As<RadMenu>().ClickToOpen);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Undoes the constructor's mapping, so Is means an expected value of true and IsNot
            // means false.
            bool appValue = IsOrIsNot == SimpleBooleanLogic.Is;
            bool controlValue = dataStore.GetValue<bool>("ClickToOpen");

            return GenerateVerificationResult(controlValue, appValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadMenu), "ClickToOpen");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MenuClickToOpenQuickTask() };
        }
    }
}
