/*
 * Records a click on a link in a scheduler's inline edit form, labelled by which form command it
 * was: save, cancel or options. The action type only shapes the step description. Execute and the
 * generated code both just click the anchor, so replay depends on the recorded link element alone.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    [Serializable]
    [DataContract(Name = "SchedulerInlineFormActionDescriptor")]
    public class SchedulerInlineFormActionDescriptor : RadControlAction
    {
        private InlineFormActionType type;

        public SchedulerInlineFormActionDescriptor(Element inlineFormLink, InlineFormActionType navigationType)
            : base(inlineFormLink)
        {
            this.type = navigationType;
            // Registers the plain anchor wrapper, matching the type Execute and ToCode use.
            TargetsCustomControlTypes.Add(ControlName, typeof(HtmlAnchor));
        }

        public SchedulerInlineFormActionDescriptor()
        { }

        /// <summary>
        /// Read-only in the property grid; the kind stays as recorded.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the inline form action type")]
        [ReadOnly(true)]
        [DataMember]
        public InlineFormActionType ActionType
        {
            get { return type; }
            set
            {
                type = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get 
            {
                switch (type)
                {
                    case InlineFormActionType.SaveClick:
                                    return String.Format("inline form: Click -> Save");
                    case InlineFormActionType.CancelClick:
                                    return String.Format("inline form: Click -> Cancel");
                    case InlineFormActionType.OptionsSelect:
                                    return String.Format("inline form: Select -> Options");
                    default:
                                    // Values other than the three listed still produce a
                                    // description instead of failing.
                                    return "Unknown action";
                }
            }
        }

        public override void Execute(Browser browser)
        {
            HtmlAnchor link = ControlElement.As<HtmlAnchor>();
            // Same click for every ActionType, including OptionsSelect.
            link.Click();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Emits a Click call on the anchor wrapper; the action type does not appear in the
            // generated code.
            InvokeMethod(ControlName, typeof(HtmlAnchor), true, "Click");
        }
    }
}
