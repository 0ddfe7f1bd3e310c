/*
 * Records and replays an action on a tooltip, identified by a string. Execute performs the action
 * on the live RadToolTipHtmlControl, and ToCode emits the same call as code. Only "ManualClose",
 * which hides the tooltip, is handled; any other string does nothing in both.
 */
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    [global::System.Serializable]
    [RuleEditor("ToolTip Action", typeof(ToolTipAction))]
    [DataContract(Name = "ToolTipAction")]
    public class ToolTipAction : RadControlAction
    {
        #region Fields (1) 

        /// <summary>
        /// Serialized directly as a field. The text must exactly match a case label in Execute and
        /// ToCode, because the switch compares strings case-sensitively.
        /// </summary>
        [DataMember]
        private string currentAction;

        #endregion Fields 

        #region Constructors (2) 

        public ToolTipAction(Element tooltip, string currentAct)
            : base(tooltip)
        {
            currentAction = currentAct;
            // Registers RadToolTipHtmlControl as the custom type for this ControlName, which is
            // the type Execute and ToCode use.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTipHtmlControl));
        }

        public ToolTipAction()
        {
        }

        #endregion Constructors 

        #region Properties (1) 

        protected override string Description
        {
            get
            {
                // For a ManualClose step this reads "Current Action -> 'ManualClose'".
                return string.Format("Current Action -> '{0}'", currentAction);
            }
        }

        #endregion Properties 

        #region Methods (2) 

        public override void Execute(Browser browser)
        {
            var tooltip = ControlElement.As<RadToolTipHtmlControl>();

            switch (this.currentAction)
            {
                case "ManualClose":

                    tooltip.Hide();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            switch (this.currentAction)
            {
                case "ManualClose":

                    InvokeMethod(ControlName, typeof(RadToolTipHtmlControl), true, "Hide");
                    break;
            }
        }

        #endregion Methods 
    }
}
