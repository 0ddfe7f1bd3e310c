/*
 * Defines the recorded step that clicks a button inside a Kendo filter menu. The filter-menu
 * button translator creates it for a captured click and stores the button's name. When the step
 * runs, Execute left-clicks the element wrapped as a KendoFilterMenuButton. ButtonName feeds only
 * the step's description; neither Execute nor the generated code reads it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;


namespace Telerik.TestStudio.Translators.KendoUI.FilterMenu
{
    #region Descriptors

    /// <summary>
    /// Kendo Button Click Action.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoFilterButtonClickAction")]
    public class KendoFilterButtonClickAction : KendoUIAction
    {
        #region Members
        private string buttonName;
        #endregion

        #region Constructors
        /// <summary>
        /// Like the parameterless constructor, registers KendoFilterMenuButton as the custom
        /// control type under ControlName.
        /// </summary>
        public KendoFilterButtonClickAction(Element button, string name)
            : base(button)
        {
            buttonName = name;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoFilterMenuButton));
        }

        public KendoFilterButtonClickAction()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoFilterMenuButton));
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Get or set the name of the button.
        /// </summary>
        [DataDriven]
        [Category("Behavior")]
        [Description("Get or set the name of the input.")]
        [DataMember(Name = "ButtonName")]
        public string ButtonName
        {
            get { return buttonName; }
            set
            {
                buttonName = value;
                OnPropertyChanged("ButtonName");
            }
        }

        protected override string Description
        {
            get
            {
                // ButtonName is null after the parameterless constructor until it is set, and
                // string.Format then renders it as empty: "Button '' pressed.".
                return String.Format("Button '{0}' pressed.", ButtonName);
            }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Performs button click 
        /// </summary>
        /// <param name="browser">Target browser</param>
        public override void Execute(Browser browser)
        {
            var button = ControlElement.As<KendoFilterMenuButton>();
            button.MouseClick(MouseClickType.LeftClick);
        }

        public override void ToCode()
        {
            base.ToCode();
            // Generated code calls ButtonClick on the control, whereas Execute uses MouseClick;
            // base.ToCode runs first to emit its part of the step.
            InvokeMethod(ControlName, typeof(KendoFilterMenuButton), true, "ButtonClick");
        }
        #endregion
    }

    #endregion
}
