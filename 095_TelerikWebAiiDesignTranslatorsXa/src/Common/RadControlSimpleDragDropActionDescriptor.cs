/*
 * Abstract base for drag-and-drop actions on these controls. The constructor passes the drag
 * geometry, window data, drop target and mouse-validation flag to SimpleDragDropActionDescriptor
 * and keeps a control key. FriendlyDescription puts that key in front of the subclass's
 * Description.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    [Serializable]
    [DataContract(Name="RadControlSimpleDragDropActionDescriptor")]
    public abstract class RadControlSimpleDragDropActionDescriptor : SimpleDragDropActionDescriptor
    {
        private string key;

        protected RadControlSimpleDragDropActionDescriptor(FrameworkElement initialTarget, ActionPoint initialOffset, FrameworkElement finalTarget, ActionPoint finalOffset, DragDropWindowData windowData,
            DropTarget dropTarget, bool validateMouseLocation, string key)
            : base(initialTarget, initialOffset, finalTarget, finalOffset, windowData, dropTarget, validateMouseLocation)
        {
            this.key = key;
        }

        protected abstract string Description { get; }

        #region Public Properties
        public override string FriendlyDescription
        {
            get
            {
                // With key "radtreeview" and Description "drag node." the result is "radtreeview:
                // drag node."; a null key gives ": drag node." because null concatenates as empty.
                string description =
                    ControlKey + ": " +
                    Description;
                return description;
            }
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Marked as a data member so the key is stored and restored with the serialized action.
        /// </summary>
        [DataMember]
        protected string ControlKey
        {
            get { return key; }
            set { key = value; }
        }
        #endregion
    }
}
