/*
 * Records and replays selecting a docking pane by clicking it. The action binds to the "radpane"
 * tag and the IRadPane type. Execute clicks the bound pane and ToCode names the same Click method,
 * while the stored pane text only labels the step.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    [Serializable]
    [DataContract(Name = "RadDockingSelectPaneAction")]
    public class SelectPaneAction : RadControlActionDescriptor
    { 
        #region Fields

        /// <summary>
        /// Pane caption captured when recording; shown in Description and not used to find the
        /// pane.
        /// </summary>
        private string text;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the text null, so Description reads "pane '' select action." until PaneText is
        /// set.
        /// </summary>
        public SelectPaneAction()
            : base()
        { }

        public SelectPaneAction(FrameworkElement target, string paneText)
            : base("radpane", typeof(IRadPane), target)
        {
            this.text = paneText;
        }

        #endregion

        #region Public Properties

        [ReadOnly(true)]
		[DataMember(Name = "PaneText")]
        [Category("Execution")]
        [Description("The pane text value.")]
        public string PaneText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        #endregion

        #region Protected Properties

        protected override string Description
        {
            get
            {
                return string.Format("pane '{0}' select action.", PaneText);
            }
        }

        #endregion

        #region Methods

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // Selection is replayed as a plain click on the pane element itself.
            ControlElement.CastAs<IRadPane>().Click();
        }

        public override void ToCode()
        {
            ToCodeTargetInvokeMethod("Click");
        }
        #endregion
    }     
}
