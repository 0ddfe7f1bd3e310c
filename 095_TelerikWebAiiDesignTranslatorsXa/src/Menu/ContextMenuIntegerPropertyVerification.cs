/*
 * Builds a verification step that compares the number of items in a RadContextMenu with an
 * expected integer. The phrase "item count" maps to the key "Items.Count". GetValueByProperty
 * resolves that key by counting the menu's item elements. One quick task is offered.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Menu 
{
    /// <summary>
    /// The DataContract name fixes the serialized name. The Sentence template places the
    /// description, the comparison and the value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadContextMenuIntegerPropertyVerification")]
    [Sentence("ContextMenu Count", "{PropertyDescription}{Comparison}{Value}")]
    public class ContextMenuIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public ContextMenuIntegerPropertyVerification()
            : base("radcontextmenu", typeof(IRadContextMenu))
        {
        }

        /// <summary>
        /// value is the expected count, and propertyName must be "Items.Count".
        /// </summary>
        public ContextMenuIntegerPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radcontextmenu", element, value, typeof(IRadContextMenu), propertyName, propertyDescription)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ContextItemCountQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The key is a label that is matched in the switch below; it is not a member path.
            DescriptionPropertyReference["item count"] = "Items.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override Object GetValueByProperty(string name)
        {
            // The element is read through the IRadContextMenu interface.
            IRadContextMenu contextmenu = ControlElement.CastAs<IRadContextMenu>();

            switch (name)
            {
                case "Items.Count":
                    // The count is taken from ItemElements, not from an Items member, although the
                    // key says Items.Count.
                    return contextmenu.ItemElements.Count;

                default:
                    // Any other key throws, and the message names it.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
