/*
 * Returns the first TimeSpan as a fraction of the second by dividing their tick counts. For
 * example, 30 s against 120 s gives 0.25. Any unset value gives 0.
 */
using System;
using System.Linq;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;
using System.Windows;


namespace ArtOfTest.WebAii.Design.UI
{
    public class TimeSpansToRatioDoubleConverter : SimpleMultiValueConverterExtensionBase
    {
        #region SimpleMultiValueConverterExtensionBase Members

        public override object Convert(object[] values)
        {
            if (values.Contains(DependencyProperty.UnsetValue))
            {
                return 0d;
            }

            TimeSpan actualTime = (TimeSpan)values[0];
            TimeSpan sessionTime = (TimeSpan)values[1];

            // Both tick counts are cast to double before dividing, so the fraction is kept, and a
            // zero session time gives infinity or NaN instead of throwing.
            return (double)actualTime.Ticks / (double)sessionTime.Ticks;            
        }

        #endregion
    }
}
