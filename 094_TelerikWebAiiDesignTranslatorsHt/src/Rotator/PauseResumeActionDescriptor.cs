using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    /// <summary>
    /// Wraps RadRotator's Pause and Resume functionality.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RotatorPauseResumeAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    public class PauseResumeActionDescriptor : RadControlAction
    {
        PauseResumeActionType type;

        /// <summary>
        /// Initializes a new instance of the <see cref="PauseResumeActionDescriptor"/> class.
        /// </summary>
        /// <param name="rotator">The rotator.</param>
        /// <param name="type">The type.</param>
        public PauseResumeActionDescriptor(Element rotator, PauseResumeActionType type)
            : base(rotator)
        {
            this.type = type;
            // Registers the rotator control type under ControlName for the generated code.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="PauseResumeActionDescriptor"/> class.
        /// </summary>
        public PauseResumeActionDescriptor()
            : base()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the action type.
        /// </summary>
        /// <value>The type of the action.</value>
        [DataMember]
        [Category("Behavior")]
        [Description("The pause/resume action type.")]
        public PauseResumeActionType ActionType
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                // The string must match the property name.
                OnPropertyChanged("ActionType");
            }
        }
        #endregion

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // Example: ActionType Pause gives "'Pause' scrolling."
                return String.Format("'{0}' scrolling.", ActionType);
            }
        }

        /// <summary>
        /// Executes the specified browser.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            RadRotator rotator = ControlElement.As<RadRotator>();
            // Any other ActionType value does nothing.
            switch (ActionType)
            {
                case PauseResumeActionType.Pause:
                    rotator.Pause();
                    // Returning here and breaking below both end the method the same way.
                    return; //we're done
                case PauseResumeActionType.Resume:
                    rotator.Resume();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Generates the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The enum member name becomes the method name invoked in generated code, so Pause and
            // Resume must keep matching RadRotator's Pause and Resume methods.
            InvokeMethod(base.ControlName, typeof(RadRotator), true, this.ActionType.ToString());
        }
    }
}
