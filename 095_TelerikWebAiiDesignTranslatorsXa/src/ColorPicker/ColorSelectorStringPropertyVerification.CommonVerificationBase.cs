/*
 * Checks a string property of a RadColorSelector against an expected value. Each constructor
 * passes the selector tag and the IRadColorSelector interface to the base and differs only in how
 * much it fills in. The Sentence attribute builds the step text from the property description and
 * the actual or expected wording.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
	[Serializable]
	[DataContract( Name="RadColorSelectorStringPropertyVerification")]
    [Sentence("Color Selector {PropertyDescription}", "{ActualExpected} color selector {PropertyDescription}")]
	public class ColorSelectorStringPropertyVerification : Common.Verification.RadControlStringPropertyVerificationDescriptor
	{
        /// <summary>
        /// Parameterless form. It supplies only the tag and control type; the element, the value
        /// and the property are not set here.
        /// </summary>
        public ColorSelectorStringPropertyVerification()
            : base("radcolorselector", typeof(IRadColorSelector))
        { }

        public ColorSelectorStringPropertyVerification(FrameworkElement element, string value)
            : base("radcolorselector", element, value, typeof(IRadColorSelector))
        { }

        /// <summary>
        /// The form the selector quick tasks use. propertyName is the IRadColorSelector member to
        /// check, for example "HeaderText", and propertyDescription is the readable wording, for
        /// example "header text".
        /// </summary>
        public ColorSelectorStringPropertyVerification(FrameworkElement element,
            string value,
            string propertyName, string propertyDescription)
            : base("RadColorSelector", element, value, typeof(IRadColorSelector), propertyName, propertyDescription)
        { }
	}
}
