/*
 * Records a click on a Kendo input's spin arrow as a step. The constructor classifies the clicked
 * button as Up or Down from its CSS classes, and the SpinButtonType property stores that choice.
 * Execute and ToCode turn the choice into SpinUpClick or SpinDownClick on the KendoExtendedInput
 * wrapper.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Input
{

    [Serializable]
    [DataContract(Name = "KendoSpinButtonsAction")]
    public class KendoButtonsAction : KendoUIAction
    {
        SpinButtonType spinType;
        public KendoButtonsAction(Element input, Element spinButton) :
            base("KendoInput", input)
        {
            // Only classes containing "k-i-arrow-n" or "k-arrow-up" mean Up; any other button,
            // including one with no arrow class, is treated as Down.
            if (spinButton.CssClassAttributeValue.Contains("k-i-arrow-n") || spinButton.CssClassAttributeValue.Contains("k-arrow-up"))
                spinType = SpinButtonType.Up;
            else
                spinType = SpinButtonType.Down;

            TargetsCustomControlTypes.Add(ControlName, typeof(KendoExtendedInput));
        }

        /// <summary>
        /// Leaves spinType at its enum default and registers no control type, unlike the other
        /// constructor.
        /// </summary>
        public KendoButtonsAction()
        {

        }

        [DataMember]
        [Description("The button type, either 'Up' or 'Down' spin button.")]
        [Category("Behavior")]
        [PrimaryProperty]
        public SpinButtonType SpinButtonType
        {
            get
            {
                return this.spinType;
            }
            set
            {
                this.spinType = value;
                OnPropertyChanged("SpinButtonType");
            }
        }

        protected override string Description
        {
            get
            {
                return string.Format("Button click -> '{0}' arrow", this.SpinButtonType.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            KendoExtendedInput control = ControlElement.As<KendoExtendedInput>();

            // A value other than Up or Down does nothing.
            switch (this.SpinButtonType)
            {
                case SpinButtonType.Up:
                    control.SpinUpClick();
                    break;
                case SpinButtonType.Down:
                    control.SpinDownClick();
                    break;
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Stays empty for a value other than Up or Down, and InvokeMethod is then still called
            // with that empty name.
            string methodName = string.Empty;

            switch (this.SpinButtonType)
            {
                case SpinButtonType.Up:
                    methodName = "SpinUpClick";
                    break;
                case SpinButtonType.Down:
                    methodName = "SpinDownClick";
                    break;
                default:
                    break;
            }

            InvokeMethod(this.ControlName, typeof(KendoExtendedInput), true, methodName);
        }
    }
}
