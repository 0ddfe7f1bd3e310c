/*
 * Defines the recorded step that types text into a Kendo filter-menu input. The input translator
 * creates one step per captured SetText command. InterceptTranslation then folds consecutive
 * typing on the same input into the previous step, so a run of typing ends up as one step with
 * consolidated text. When the step runs, Execute resolves InputValue through data binding and
 * types it with the configured key press and hold times.
 */
using System;
using System.Linq;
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
    /// Kendo Menu Input Type Action.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoFilterMenuInputTypeAction")]
    public class KendoFilterInputTypeAction : KendoUIAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        #region Members

        private string inputValue;

        /// <summary>
        /// Key timings passed to TypeText for every character; both start at 50, matching their
        /// DefaultValue attributes, and are handed over unchanged.
        /// </summary>
        private int keyPressTime = 50;

        private int keyHoldTime = 50;
        #endregion

        #region Constructors
        public KendoFilterInputTypeAction(Element input, string value)
            : base(input)
        {
            inputValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoFilterMenuInput));
        }

        public KendoFilterInputTypeAction()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoFilterMenuInput));
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Get or set the value of the input.
        /// </summary>
        [DataDriven]
        [Category("Behavior")]                                              
        [Description("Get or set the value of the input.")]
        [DataMember]
        public string InputValue
        {
            get { return inputValue; }
            set
            {
                inputValue = value;
                OnPropertyChanged("InputValue");
            }
        }

        /// <summary>
        /// Determines the key press time for each key stroke.
        /// </summary>
        [Category("Behavior")]
        [Description("Determines the key press time for each key stroke.")]
        [DefaultValue(50)]
        [RefreshProperties(RefreshProperties.All)]
        [PrimaryProperty]
        [DataMember]
        public int KeyPressTime
        {
            get { return keyPressTime; }
            set
            {
                keyPressTime = value;
                OnPropertyChanged("KeyPressTime");
            }
        }

        /// <summary>
        /// Determines the key hold time for each key stroke.
        /// </summary>
        [Category("Behavior")]
        [Description("Determines the key hold time for each key stroke.")]
        [DefaultValue(50)]
        [RefreshProperties(RefreshProperties.All)]
        [PrimaryProperty]
        [DataMember]
        public int KeyHoldTime
        {
            get { return keyHoldTime; }
            set
            {
                keyHoldTime = value;
                OnPropertyChanged("KeyHoldTime");
            }
        }

        protected override string Description
        {
            get
            {
                return string.Format("value '{0}' entered.", InputValue);
            }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Performs the Typing 
        /// </summary>
        /// <param name="browser">Target browser</param>
        public override void Execute(Browser browser)
        {
            var input = ControlElement.As<KendoFilterMenuInput>();

            // BindData is used instead of the field so that a data-driven test can supply a value
            // other than the recorded one.
            input.TypeText(BindData<string>("InputValue"), KeyPressTime, KeyHoldTime);
        }

        public override void ToCode()
        {
            base.ToCode();

            // The generated TypeText call passes only the bound input value, not KeyPressTime or
            // KeyHoldTime.
            InvokeMethod(ControlName, typeof(KendoFilterMenuInput), true, "TypeText", BindDataCode("InputValue"));
        }

        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // Only the most recent step is inspected; with an empty list there is nothing to merge
            // and translation continues.
            var stepView = steps.Count > 0 ? steps[steps.Count - 1] : null;

            if (stepView != null)
            {
                AutomationDescriptor descriptor = stepView.AutoStep;

                // Merges only when the last step is the same kind of action on the same
                // element.
                if (AutomationDescriptor.AreSameIncludingElements(descriptor, currentDescriptor))
                {
                    KendoFilterInputTypeAction current = descriptor as KendoFilterInputTypeAction;
                    // The earlier step's text is combined with the new step's text by
                    // ConsolidateText, and the earlier step is updated in place.
                    current.InputValue = ConsolidateText(current.InputValue, ((KendoFilterInputTypeAction)currentDescriptor).InputValue);
                    // Reports to the caller that the current descriptor was handled by merging it
                    // here.
                    stopTranslation = true;
                    return;
                }
            }
            // Reached when there is no previous step or it differs in kind or element, so the
            // caller goes on translating the new descriptor.
            stopTranslation = false;
        }
        #endregion
    }

    #endregion
}
