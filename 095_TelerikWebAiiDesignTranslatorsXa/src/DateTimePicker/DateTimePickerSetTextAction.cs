/*
 * Set-text action descriptor for the date-time picker: it only fixes the control key
 * "raddatetimepicker" and the IRadDateTimePicker type, and the inherited base does everything
 * else.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    using System;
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
    [DataContract(Name = "RadDateTimePickerSetTextAction")]
    public class DateTimePickerSetTextAction : RadControlSetTextActionDescriptor
    {
        /// <summary>
        /// The typed text and text content pass to the base constructor unchanged.
        /// </summary>
        public DateTimePickerSetTextAction(FrameworkElement target, string typedText, string textContent)
            : base("raddatetimepicker", typeof(IRadDateTimePicker), target, typedText, textContent) { }
    }
}
