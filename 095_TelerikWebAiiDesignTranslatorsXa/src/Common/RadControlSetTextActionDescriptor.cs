/*
 * Base for set-text action descriptors on Rad controls: each subclass passes a control key and a
 * control type, which the constructor stores and registers. The key is then put in front of the
 * friendly description and serialized with the descriptor.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    using System;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;


    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;


    [Serializable]
    [DataContract(Name = "RadControlSetTextActionDescriptor")]
    public abstract class RadControlSetTextActionDescriptor : TextBoxSetTextActionDescriptor
    {
        private string key;

        protected RadControlSetTextActionDescriptor(string key, Type controlType, FrameworkElement target, string typedText, string textContent)
            : base(target, typedText, textContent)
        {
            this.key = key;
            // Records the key against the control type in TargetsCustomControlTypes; it is the
            // same string kept in the key field.
            TargetsCustomControlTypes.Add(key, controlType);
        }

        #region Properties

        public override string FriendlyDescription
        {
            // Puts the key in front of the inherited text, e.g. key raddatetimepicker gives
            // "raddatetimepicker: " followed by the base description.
            get { return ControlKey + ": " + base.FriendlyDescription; }
        }

        /// <summary>
        /// Marked DataMember so the key is kept through data-contract serialization; the setter
        /// writes the same field the constructor sets.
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
