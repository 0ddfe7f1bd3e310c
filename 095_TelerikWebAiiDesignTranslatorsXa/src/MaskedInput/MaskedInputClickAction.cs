/*
 * Recorded click on a masked input: it stores a pixel offset and whether that offset counts from
 * the left edge. Execute replays the click on the target and ToCode emits the same call as code.
 * Both values are data members shown in the Execution category, and their setters raise change
 * notifications.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.MaskedInput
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
    [DataContract(Name = "RadMaskedInputClickAction")]
    public class MaskedInputClickAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Offset and side set by the constructor; the properties below replace them later.
        /// </summary>
        private int offset;
        private bool offsetFromLeft;

        public MaskedInputClickAction(FrameworkElement target, int offset, bool offsetFromLeft)
            : base("radmaskedinputbase", typeof(IRadMaskedInput), target)
        {
            this.offset = offset;
            this.offsetFromLeft = offsetFromLeft;
        }

        #region Properties

        [Category("Execution")]
        [DataMember(Name = "Offset")]
        [Description("The masked input offset.")]
        public int Offset
        {
            get { return offset; }
            set
            {
                offset = value;
                // The string passed is the property's own name; renaming the property needs this
                // string changed too.
                OnPropertyChanged("Offset");
            }
        }

        [Category("Execution")]
        [DataMember(Name = "OffsetFromLeft")]
        [Description("Determines whether to count the offset pixels from the left masked input side.")]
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
                // Only the offset appears in the text, e.g. Offset 5 gives "click with '5' offset
                // action."; the side flag is not shown.
                return String.Format("click with '{0}' offset action.", Offset);
            }
        }

        #endregion

        #region Functionality

        /// <summary>
        /// Functionality
        /// </summary>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            FrameworkElement control = ControlElement;

            // Always a left click; Offset and OffsetFromLeft are read at execution time, so values
            // edited after recording take effect.
            control.CastAs<IRadMaskedInput>().MouseClick(MouseClickType.LeftClick, Offset, OffsetFromLeft);
        }

        public override void ToCode()
        {
            // Generated code calls the same MouseClick method with the same three arguments,
            // keeping replay and code output in step.
            ToCodeTargetInvokeMethod("MouseClick", new object[] { MouseClickType.LeftClick, Offset, OffsetFromLeft });
        }

    }

    #endregion

}
