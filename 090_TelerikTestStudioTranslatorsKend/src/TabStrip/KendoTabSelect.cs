/*
 * Defines a recorded, serializable step that clicks a Kendo tab. The recording constructor binds
 * the step to the tab element and keeps the tab's text. Execute performs the click during
 * playback, and ToCode emits the same Click call as code.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    [DataContract(Name = "KendoTabSelect")]
    [Serializable]
    public class KendoTabSelect : Telerik.TestStudio.Translators.KendoUI.Common.KendoUIAction
    {
        /// <summary>
        /// This text is used only by TabText and Description. Execute clicks the bound element
        /// whatever this value is.
        /// </summary>
        string text;

        public KendoTabSelect(ArtOfTest.WebAii.ObjectModel.Element tabElement, string tabText)
			: base("KendoTab", tabElement)
        {
            text = tabText; 

            // Registers the KendoTab type under this step's control name so that
            // ControlElement.As<KendoTab>() in Execute refers to the tab control.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab));
        }

        /// <summary>
        /// This parameterless constructor leaves text null and registers no control type. The
        /// descriptor gets that state only through property setters such as TabText.
        /// </summary>
        public KendoTabSelect()
        {
        }

        /// <summary>
        /// The setter raises OnPropertyChanged so that edits to the tab text update the step's
        /// Description.
        /// </summary>
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "TabText")]
        [Description("The text of the tab: available for vizualization only")]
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
                return string.Format("'{0}' click action.", TabText);
            }
        }

        /// <summary>
        /// The browser argument is unused; the click goes through the bound tab control.
        /// </summary>
        public override void Execute(Browser browser)
        {
            Telerik.TestingFramework.Controls.KendoUI.KendoTab ctrl =
                  this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoTab>();

            ctrl.Click();
        }

        public override void ToCode()
        {
            base.ToCode();
            // base.ToCode runs first, and then the Click invocation on KendoTab is appended.
            InvokeMethod("KendoTab", typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab), true, "Click");
        }
    }
}
