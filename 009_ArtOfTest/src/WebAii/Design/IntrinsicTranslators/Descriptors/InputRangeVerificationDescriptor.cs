using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Recorder step that checks the min or max of a range input (HtmlInputRangeProvider's verification). Declared
    /// nowhere; written from its provider: a range input is a number input (HtmlInputRange derives from
    /// HtmlInputNumber), so the number input's min/max verification does the work.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    [Sentence("HtmlInputRange", "Input range {InputNumberVerificationType} {CompareType} {ExpectedValue}")]
    [SupportsImageCapture(true)]
    class InputRangeVerificationDescriptor : InputNumberVerificationDescriptor
    {
        public InputRangeVerificationDescriptor() : base() { }

        public InputRangeVerificationDescriptor(Element target, InputNumberVerificationType type, NumberCompareType numberCompare, Int32 expectedValue)
            : base(target, type, numberCompare, expectedValue)
        {
        }
    }
}
