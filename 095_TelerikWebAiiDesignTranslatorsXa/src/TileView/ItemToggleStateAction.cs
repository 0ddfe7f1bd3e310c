/*
 * A recorded action that toggles the state of a RadTileViewItem. Execute casts the target element
 * to IRadTileViewItem and calls ToggleState, and ToCode emits a call to the same method name. The
 * item text is only stored and shown in the description, serialized as "ItemText"; it is not used
 * to find the item.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    [Serializable]
    [DataContract(Name = "RadTileViewItemToggleStateAction")]
    public class ItemToggleStateAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Backing field for ItemText; it stays null when the parameterless constructor is used.
        /// </summary>
        private string text;

        public ItemToggleStateAction()
        {
            
        }

        public ItemToggleStateAction(FrameworkElement target, string itemText)
            : base("radtileviewitem", typeof(IRadTileViewItem), target)
        {
            this.text = itemText;
        }


        [ReadOnly(true)]
        [Category("Execution")]
        [Description("The text of the item to toggle.")]
        [DataMember(Name = "ItemText")]
        public string ItemText
        {
            get { return this.text; }
            set { this.text = value; }
        }
       
        protected override string Description
        {
            // For example, the text "Tile 1" gives "'Tile 1' toggle state action.". A null text
            // gives "'' toggle state action."
            get { return string.Format("'{0}' toggle state action.", ItemText); }
        }

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // The appHost parameter is not used; the action works only on ControlElement.
            var item = ControlElement.CastAs<IRadTileViewItem>();

            item.ToggleState();
        }

        public override void ToCode()
        {
            // Uses the same method name that Execute invokes, so the generated code and playback
            // perform the same call.
            ToCodeTargetInvokeMethod("ToggleState");
        }
    }
}
