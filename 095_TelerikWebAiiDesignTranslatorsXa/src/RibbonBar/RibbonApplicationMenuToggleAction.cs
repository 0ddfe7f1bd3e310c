using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    /// <summary>
    /// A translator for the RadRibbonBar application menu open/close action. 
    /// </summary>
    [Serializable,
    DataContract(Name = "RadRibbonBarApplicationMenuToggleAction")]
    public class RibbonApplicationMenuToggleAction : RadControlActionDescriptor
    {
        #region Fields
        /// <summary>
        /// Holds only Open or Close; it is what gets serialized and shown, but Execute never reads
        /// it.
        /// </summary>
        OpenCloseActionType actionType;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for serialization
        /// </summary>
        public RibbonApplicationMenuToggleAction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the translator.
        /// </summary>
        /// <param name="target">The target element.</param>
        /// <param name="actionType">The open/close action type.</param>
        public RibbonApplicationMenuToggleAction(FrameworkElement target, OpenCloseActionType actionType) : base("radribbonbar", typeof(IRadRibbonBar), target)
        {
            // Stored only for the description and serialization; replay always toggles whatever
            // the menu's current state is.
            this.actionType = actionType;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The open/close action type.
        /// </summary>
        [DataDriven]
        [Category("Execution")]
        [ReadOnly(true)]
        [Description("The open/close action type.")]
        [DataMember(Name = "ActionType")]
        public OpenCloseActionType ActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                actionType = value;
            }
        }

        /// <summary>
        /// Describes the action descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Produces text such as "'Open' action." from the enum name.
                return String.Format("'{0}' action.", ActionType.ToString());
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// When overriden in a derived class, causes the action to execute.
        /// </summary>
        public override void Execute(IApplication appHost)
        {
            // Re-resolves the target on every run, so replay acts on the live ribbon bar rather
            // than the recorded element.
            IRadRibbonBar ribbonBarElement = base.ControlElement.CastAs<IRadRibbonBar>();
            // A toggle, not a set: if the menu is already in the recorded state at replay time,
            // this call flips it the other way.
            ribbonBarElement.ToggleApplicationMenu();
        }

        /// <summary>
        /// Generates the C# code representation of the action.
        /// </summary>
        public override void ToCode()
        {
            // Emitted code calls the same toggle method, so generated tests carry the same state
            // dependence as Execute.
            base.ToCodeTargetInvokeMethod("ToggleApplicationMenu");
        }
        #endregion
    }
}
