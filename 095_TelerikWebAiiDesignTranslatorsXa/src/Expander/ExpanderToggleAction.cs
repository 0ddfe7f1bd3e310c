/*
 * Records and replays a click on a RadExpander's toggle button. ExpanderTranslator creates it with
 * the expander element and an ExpandCollapseActionType. The type is stored, serialized as
 * ActionType and shown in Description, while Execute and ToCode both call Toggle, so ActionType
 * affects the step's label and stored data, not what is invoked.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Expander
{
    [Serializable]
    [DataContract(Name = "RadExpanderToggleAction")]
    public class ExpanderToggleAction : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlActionDescriptor
    {
        #region Fields (1) 

        /// <summary>
        /// Backing field for ActionType, holding the recorded expand or collapse type.
        /// </summary>
        private ExpandCollapseActionType actionType;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Leaves the tag and target unset and actionType at its enum default.
        /// </summary>
        public ExpanderToggleAction()
        {
        }

        public ExpanderToggleAction(FrameworkElement target, ExpandCollapseActionType actionType)
            : base("radexpander", typeof(IRadExpander), target)
        {
            this.actionType = actionType;
        }

        #endregion Constructors 

        #region Properties (2) 

        [Description("The expand/collapse action type.")]
        [Category("Execution")]
        [DataMember(Name = "ActionType")]
        public ExpandCollapseActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                // Reports the edit through the base descriptor's OnPropertyChanged so listeners
                // see the new value.
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            // For example, ActionType Expand yields the text 'Expand' action.
            get { return "'" + ActionType.ToString() + "' action."; }
        }

        #endregion Properties 

        #region Methods (2) 

        // Public Methods (2) 

        public override void Execute(IApplication appHost)
        {
            var expander = ControlElement.CastAs<IRadExpander>();
            // Toggle reverses whatever state the expander is in when the step runs.
            expander.Toggle();
        }

        public override void ToCode()
        {
            // Generated code invokes the same Toggle method on the target, matching Execute.
            ToCodeTargetInvokeMethod("Toggle");
        }

        #endregion Methods 
    }
}
