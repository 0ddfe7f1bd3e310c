/*
 * Defines a verification step that checks whether a given page of a Kendo pager is or is not the
 * selected page. The constructor turns the recorded boolean into the Is/IsNot setting and
 * registers the pager control type. ExtractData reads the pager's SelectedPage into the value
 * store under "SelectedPage", and Verify reads that same key back and compares it with the bound
 * expected page. PageSelectedQuickTask is the quick task offered for this step.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;


namespace Telerik.TestStudio.Translators.KendoUI.Pager
{
    /// <summary>
    /// The DataContract name fixes the serialized type name, so renaming the class does not change
    /// how saved steps are read.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUIPageSelectedVerificationDescriptor")]
    public class KendoUIPageSelectedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected page text, exposed and serialized through Page.
        /// </summary>
        string page;

        public KendoUIPageSelectedVerificationDescriptor(Element kendoPager, bool state, string page)
            : base(kendoPager)
        {
            // A recorded true maps to Is and false to IsNot, which drives the "is"/"is not"
            // wording in Description.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.page = page;
            // Registers the pager type under this step's control name, so the element is treated
            // as a KendoPager.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoPager));
        }

        /// <summary>
        /// Leaves page null and IsOrIsNot at its default until the properties are assigned.
        /// </summary>
        public KendoUIPageSelectedVerificationDescriptor()
        {
        }

        [Category("Behavior")]
        [DataMember(Name = "Pager")]
        [Description("The current page title.")]
        public string Page
        {
            get { return page; }
            set 
            { 
                page = value;
                // Raises the change notification so bound views see the new page.
                this.OnPropertyChanged("Page");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; otherwise the text reads, for example, "Page
                // '3' is Selected" when Page is "3" and IsOrIsNot is Is.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "Page state";
                else
                    return string.Format("Page '{0}' {1} Selected", this.Page, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");

            }
        }

        protected override string FailureMessage
        {
            get { return "Page selected verification failed"; }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            // The array holds exactly one quick task.
            KendoUIQuickTask[] tasks = new KendoUIQuickTask[1];
            tasks[0] = new PageSelectedQuickTask();
            return tasks;
        }


        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            KendoPager ctl = this.ControlElement.As<KendoPager>();
            // The key "SelectedPage" must match the key read in Verify.
            dataStore.Add("SelectedPage", ctl.SelectedPage);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            string actual = dataStore.GetValue<string>("SelectedPage");
            // The expected value comes from BindData keyed by the property name "Page".
            string expected = this.BindData<string>("Page");

            return base.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Emits code that reads SelectedPage from a KendoPager and compares it with the Page
            // binding.
            base.ToCode(typeof(KendoPager), "SelectedPage", this.BindDataCode("Page"));
        }
    }
}
