/*
 * Turns a TimeSpan into its whole number of seconds, without sign, and places that text in
 * BeyondThresholdUnitFormat. A value that is not a TimeSpan gives an empty string.
 */
using System;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;


namespace ArtOfTest.WebAii.Design.UI
{
    public class PerformanceComparedDurationToTextMultiConverter : SimpleMultiValueConverterExtensionBase
    {
        /// <summary>
        /// Composite format whose {0} receives the seconds text; when it is null, the bare number
        /// is returned.
        /// </summary>
        public String BeyondThresholdUnitFormat
        {
            get;
            set;
        }

        public override object Convert(object[] values)
        {
            if (!(values[0] is TimeSpan))
            {
                return string.Empty;
            }

            TimeSpan contentValue = (TimeSpan)values[0];
            
            // Math.Abs drops the sign, and the "0" format rounds, so -2.6 s and 2.6 s both give
            // "3".
            double seconds = Math.Abs(contentValue.TotalSeconds);

            return string.Format(BeyondThresholdUnitFormat ?? "{0}",seconds.ToString("0"));
        }
    }
}
