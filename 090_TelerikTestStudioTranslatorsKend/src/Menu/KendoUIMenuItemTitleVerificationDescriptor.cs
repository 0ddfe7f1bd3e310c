/*
 * Compares a menu item's visible title with an expected string, using the comparison type held by
 * the string comparer base class. The constructor stores the recorded title, which becomes the
 * default expected value behind MenuItemTitle. ExtractData copies the live title into the value
 * store under "MenuItemTitle". Verify reads it back and compares it with the value BindData
 * returns for the data-driven MenuItemTitle property. The same property therefore serves as both
 * the display text and the expected value.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common.Design.ProjectModel;
using CommonDesign = ArtOfTest.Common.Design;
namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    [Serializable]
    [DataContract(Name = "KendoUIMenuItemTitleVerificationDescriptor")]
    public class KendoUIMenuItemTitleVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
    {
        #region Constructor

        public KendoUIMenuItemTitleVerificationDescriptor() { }
        public KendoUIMenuItemTitleVerificationDescriptor(Element kendoMenuItem, string title)
            : base(kendoMenuItem)
        {
            // The recorded title becomes the expected value unless data binding supplies another
            // one.
            this.title = title;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuItem));
        }
        #endregion //Constructor

        #region Fields
        private string title;
        #endregion //Fields

        #region Properties

        [DataMember(Name = "MenuItemTitle")]
        [Category("Behavior")]
        [Description("Get or set the text of the menu item.")]
        [DataDrivenAttribute]
        [ReadOnly(true)]
        public string MenuItemTitle
        {
            get { return title; }
            set
            {
                title = value;
                // Raises the notification under the same name that BindData and ToCode use.
                OnPropertyChanged("MenuItemTitle");
            }
        }

        protected override string Description
        {
            get
            {
                // For a non-extraction step with title "File", the text reads "MenuItem title
                // <CompareType> 'File'".
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' index", MenuItemTitle);
                else
                    return String.Format("MenuItem title {0} '{1}'", CompareType, MenuItemTitle);
            }
        }

        protected override string FailureMessage
        {
            get { return "MenuItem title verification failed"; }
        }

        #endregion //Properties

        #region Methods
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // Takes the title from the live KendoMenuItem wrapper.
            string title = ControlElement.As<KendoMenuItem>().MenuItemTitle;
            dataStore.Add("MenuItemTitle", title);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new KendoUIQuickTask[] { new MenuItemTitleQuickTask() });
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            string state = dataStore.GetValue<string>("MenuItemTitle");
            // The expected title is fetched through BindData by property name, not from the field
            // directly.
            string title = this.BindData<string>("MenuItemTitle");

            return GenerateVerificationResult(state, title);
        }

        public override void ToCode()
        {
            // Generated code compares against KendoMenuItem.MenuItemTitle.
            ToCode(typeof(KendoMenuItem), "MenuItemTitle");
        }

        #endregion //Methods
    }
}
