/*
 * Records a click on a tab in a tab strip, storing the tab's text for the step description and
 * data driving. Execute and ToCode both click the tab wrapper; the stored text is not used to find
 * the tab.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    [Serializable]
    [DataContract(Name = "TabClickActionDescriptor")]
    public class TabClickActionDescriptor : RadControlAction
    {
        private string text;

        public TabClickActionDescriptor(Element tabElement, string tabText)
            :base("Tab",tabElement)
        {
            this.text = tabText;
            // Only this constructor registers the tab wrapper type; the parameterless one adds
            // none.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTabHtmlControl));
        }

        public TabClickActionDescriptor()
        { }


        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("The text of the tab.")]
        [DataMember(Name="TabText")]
        [DataDriven()]
        public string TabText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("TabText");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: text Orders yields 'Orders' click action.
                return String.Format("'{0}' click action.", TabText);
            }
        }

        public override void Execute(Browser browser)
        {
            RadTabHtmlControl htmlTab = ControlElement.As<RadTabHtmlControl>();
            // Clicks whatever element was recorded, regardless of TabText.
            htmlTab.Click();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Uses the literal "Tab", the same name passed to the base constructor, rather than
            // ControlName.
            InvokeMethod("Tab", typeof(RadTabHtmlControl), true, "Click");
        }
    }
}
