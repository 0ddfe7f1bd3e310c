/*
 * Recorded typing into a masked input: it keeps the text and a per-key press time. Execute types
 * them into the target and ToCode emits the matching TypeText call. Both values are editable
 * properties that raise change notifications.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.MaskedInput
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;


    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    [Serializable]
    [DataContract(Name = "RadMaskedInputSetTextAction")]
    public class MaskedInputSetTextAction : RadControlActionDescriptor
    {
        private string text;
        /// <summary>
        /// Press time passed to TypeText for each key; the translator records it as 10.
        /// </summary>
        private int keyPressTime;

        public MaskedInputSetTextAction(FrameworkElement target, string typedText, int keyPressTime)
            : base("radmaskedinputbase", typeof(IRadMaskedInput), target)
        {
            this.text = typedText;
            this.keyPressTime = keyPressTime;
        }

        #region Properties

        [Category("Execution")]
        [DataMember(Name = "OffsetFromLeft")]
        [Description("Determines whether to count the offset pixels from the left masked input side.")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                // Notifies with "Text", the property's own name.
                OnPropertyChanged("Text");
            }
        }

        [Category("Execution")]
        [DataMember(Name = "KeyPressTime")]
        [Description("Determines the key press time during the typing.")]
        public int KeyPressTime
        {
            get { return keyPressTime; }
            set
            {
                keyPressTime = value;
                OnPropertyChanged("KeyPressTime");
            }
        }

        #endregion

        #region Description override

        protected override string Description
        {
            get
            {
                // The typed text is quoted, e.g. Text 12ab gives "type '12ab' text action.".
                return String.Format("type '{0}' text action.", Text);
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

            // Casts the target to the masked input interface and types Text with KeyPressTime; the
            // current property values are used, not the constructor arguments.
            control.CastAs<IRadMaskedInput>().TypeText(Text, KeyPressTime);
        }

        public override void ToCode()
        {
            // Emits TypeText with the same two arguments Execute passes, so recorded and generated
            // steps match.
            ToCodeTargetInvokeMethod("TypeText", new object[] { Text, KeyPressTime });
        }

    }

    #endregion

}
