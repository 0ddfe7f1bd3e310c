/*
 * Recorded click on a Rad masked text box, parallel to the masked input click but keyed
 * "radmaskedtextbox" and typed to IRadMaskedTextBox. Execute replays a left click at the stored
 * offset and side, and ToCode emits the same MouseClick call as code. Both values are editable
 * properties that raise change notifications.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.MaskedTextBox
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;


    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    [Serializable]
    [DataContract(Name = "RadMaskedTextBoxClickAction")]
    public class MaskedClickAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Offset in pixels and the side it counts from; both are serialized through the properties
        /// below.
        /// </summary>
        private int offset;
        private bool offsetFromLeft;

        public MaskedClickAction(FrameworkElement target, int offset, bool offsetFromLeft)
            : base("radmaskedtextbox", typeof(IRadMaskedTextBox), target)
        {
            this.offset = offset;
            this.offsetFromLeft = offsetFromLeft;
        }

        #region Properties

        [Category("Execution")]
        [DataMember(Name = "Offset")]
        [Description("The masked offset.")]
        public int Offset
        {
            get { return offset; }
            set
            {
                offset = value;
                // The string passed is the property's own name; renaming the property needs it
                // changed as well.
                OnPropertyChanged("Offset");
            }
        }

        [Category("Execution")]
        [DataMember(Name = "OffsetFromLeft")]
        [Description("Determines whether to count the offset pixels from the left masked side.")]
        public bool OffsetFromLeft
        {
            get { return offsetFromLeft; }
            set
            {
                offsetFromLeft = value;
                OnPropertyChanged("OffsetFromLeft");
            }
        }

        #endregion

        #region Description override

        protected override string Description
        {
            get
            {
                // Offset 5 gives "click with '5' offset action."; the side flag does not appear.
                return String.Format("click with '{0}' offset action.", Offset);
            }
        }

        #endregion

        #region Functionality

        /// <summary>
        /// Functionality
        /// </summary>
        public override void Execute(IApplication appHost)
        {
            FrameworkElement control = ControlElement;
            // Reads the properties at execution time, so values edited after recording are used.
            control.CastAs<IRadMaskedTextBox>().MouseClick(MouseClickType.LeftClick, Offset, OffsetFromLeft);
        }

        public override void ToCode()
        {
            // Passes the same arguments as Execute so that generated code clicks the same point.
            ToCodeTargetInvokeMethod("MouseClick", new object[] { MouseClickType.LeftClick, Offset, OffsetFromLeft });
        }

    }

    #endregion
}
