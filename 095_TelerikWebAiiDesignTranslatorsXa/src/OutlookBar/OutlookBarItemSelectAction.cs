/*
 * Describes a recorded selection of a RadOutlookBar item, labelled by the item's text. ItemText
 * feeds only Description. Execute calls Click on the target cast to IRadOutlookBarItem, and ToCode
 * emits a Click call on the target, so the stored text never steers replay or generated code.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.OutlookBar
{
    [Serializable]
    [DataContract(Name = "RadPanelBarItemSelectAction")]
    public class OutlookBarItemSelectAction : RadControlActionDescriptor
    {
        private string text;

        /// <summary>
        /// Leaves text null, which Description formats as "'' select action." until ItemText is
        /// set.
        /// </summary>
        public OutlookBarItemSelectAction()
            : base()
        {
        }

        public OutlookBarItemSelectAction(FrameworkElement target, string itemText)
            : base("radoutlookbar", typeof(IRadOutlookBarItem), target)
        {
            this.text = itemText;
        }

        /// <summary>
        /// ReadOnly(true) blocks editing in a property grid, but the setter stays public for
        /// deserialization.
        /// </summary>
        [DataMember(Name = "ItemText")]
        [ReadOnly(true)]
        [Description("The text of the item to select.")]
        [Category("Execution")]
        public string ItemText
        {
            get { return this.text; }
            set { this.text = value; }
        }

        protected override string Description
        {
            get { return string.Format("'{0}' select action.", ItemText); }
        }

        public override void Execute(IApplication appHost)
        {
            ControlElement.CastAs<IRadOutlookBarItem>().Click();
        }

        public override void ToCode()
        {
            ToCodeTargetInvokeMethod("Click");
        }
    }
}
