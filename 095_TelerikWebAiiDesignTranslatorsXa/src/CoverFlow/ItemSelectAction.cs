/*
 * Selects a cover flow item by clicking it, both at playback and in generated code. The item index
 * is kept only for display and serialization; the click goes to the located target element.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;


using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    [Serializable]
    [DataContract(Name = "RadCoverFlowItemSelectAction")]
    public class ItemSelectAction : RadControlActionDescriptor
    {
        #region Private Members

        /// <summary>
        /// Backs ItemIndex; defaults to 0 when the parameterless constructor is used.
        /// </summary>
        private int index;
        #endregion


        #region Constructors

        public ItemSelectAction()
        {
        }

        public ItemSelectAction(FrameworkElement target,
            int index)
            : base("radcoverflowitem", typeof(RadCoverFlowItem), target)
        {
            // The index passed by the translator is the item's absolute sibling tag index.
            this.index = index;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the index of the item to select.
        /// </summary>
        [Category("Execution")]
        [DataMember(Name = "ItemIndex")]
        [ReadOnly(true)]
        [Description("The index of the item to select.")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
            }
        }

        protected override string Description
        {
            get
            {
                // For example, index 3 gives "item '3' select action."
                return string.Format("item '{0}' select action.", ItemIndex);
            }
        }
        #endregion

        #region Public methods

        ///Executes the action on the target element.
        public override void Execute(IApplication appHost)
        {
            // Clicks the located control element; ItemIndex plays no part in choosing which item
            // is clicked.
            RadCoverFlowItem item = ControlElement.CastAs<RadCoverFlowItem>();
            item.Click();
        }

        public override void ToCode()
        {
            // Generated code calls Click on the target, which mirrors Execute.
            ToCodeTargetInvokeMethod("Click");
        }

        #endregion
    }
}
