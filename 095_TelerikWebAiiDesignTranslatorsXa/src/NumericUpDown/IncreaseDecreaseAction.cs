/*
 * Records and replays a press of the numeric up-down's increase or decrease button. ActionName
 * holds the name captured from the button. Execute maps "increase" to IncreaseValue and "decrease"
 * to DecreaseValue on the live control, and ToCode emits a call to the same method. Any other name
 * makes Execute do nothing and leaves the generated method name null.
 */
using System;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
{
    [Serializable]
    [DataContract(Name = "RadNumericUpDownIncreaseDecreaseAction")]
    public class IncreaseDecreaseAction : RadControlActionDescriptor
    {
        private string actionName;

        /// <summary>
        /// No base arguments are given here, so no tag, type or target is set by this form.
        /// </summary>
        public IncreaseDecreaseAction()
        { }

        public IncreaseDecreaseAction(ArtOfTest.WebAii.Silverlight.FrameworkElement target, string actionName)
            : base("radnumericupdown", typeof(Telerik.WebAii.Controls.Xaml.IRadNumericUpDown), target)
        {
            this.actionName = actionName;
        }

        /// <summary>
        /// Marked read only for the property grid.
        /// </summary>
        [Category("Execution")]
        [ReadOnly(true)]
        [DataMember(Name = "ActionName")]
        [Description("The action name value.")]
        public string ActionName
        {
            // The translator sets this from the repeat button's Name.
            get { return actionName; }
            set { actionName = value; }
        }

        protected override string Description
        {
            get { return string.Format("'{0}' value action.", ActionName.ToString()); }
        }

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            IRadNumericUpDown radNumericUpDown = ControlElement.CastAs<IRadNumericUpDown>();

            // Names are case-sensitive; "Increase" matches neither case and nothing happens.
            switch (ActionName)
            {
                case "increase":
                    radNumericUpDown.IncreaseValue();
                    break;
                case "decrease":
                    radNumericUpDown.DecreaseValue();
                    break;
            }
        }

        public override void ToCode()
        {
            // The local variable hides the field of the same name; it holds the control method
            // name to emit.
            string actionName = null;

            switch (ActionName)
            {
                case "increase":
                    actionName = "IncreaseValue";
                    break;

                case "decrease":
                    actionName = "DecreaseValue";
                    break;
            }

            // For a name other than "increase" or "decrease", actionName is still null when it is
            // passed here.
            ToCodeTargetInvokeMethod(actionName);
        }
    }
}
