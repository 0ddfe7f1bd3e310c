/*
 * Checks a RadMenu's EnableRootItemScroll flag against an expected true or false. The expected
 * value is held as the base class's IsOrIsNot choice. ExtractData stores the flag read from the
 * live control under the key "EnableRootItemScroll". Verify reads the flag back from that key,
 * turns the choice into a bool, and passes both values to GenerateVerificationResult. ToCode and
 * the quick task cover the same property.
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
    [System.Runtime.Serialization.DataContract(Name = "MenuEnableRootItemScrollVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuEnableRootItemScrollVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public MenuEnableRootItemScrollVerificationDescriptor()
        {
        }

        /// <summary>
        /// A recorded value of true is stored as Is and false as IsNot. RadMenu is registered under
        /// ControlName as the targeted control type.
        /// </summary>
        public MenuEnableRootItemScrollVerificationDescriptor(Element menuElement, bool value)
            : base(menuElement)
        {
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName,typeof(RadMenu));
        }

        protected override string Description
        {
            get
            {
                //if we are rendering the descriptor as an extraction step ("AutomationDescriptorType.Extraction")
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "EnableRootItemScroll property";
                }
                // Example: a recorded value of false gives "EnableRootItemScroll property is not
                // true."
                return String.Format("EnableRootItemScroll property {0} true.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Menu enable root item scroll verification failed";
            }
        }
        

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // This key and the one read in Verify must stay identical, or the lookup in Verify
            // fails.
            dataStore.Add("EnableRootItemScroll", ControlElement.As<RadMenu>().EnableRootItemScroll);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is yields an expected value of true and IsNot yields false.
            bool appValue = IsOrIsNot == SimpleBooleanLogic.Is;
            bool controlValue = dataStore.GetValue<bool>("EnableRootItemScroll");

            return GenerateVerificationResult(controlValue, appValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadMenu), "EnableRootItemScroll");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MenuEnableRootItemScrollQuickTask() };
        }
    }
}
