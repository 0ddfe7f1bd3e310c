/*
 * Quick-task bases that describe TimeSpan values. The first prints hours and minutes, and the
 * second prints only the milliseconds component with a " millis" suffix.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    public abstract class RadControlTimeSpanQuickTask : RadControlPropertyQuickTask
    {
        protected override string Description
        {
            get
            {
                // Value must hold a TimeSpan, since unboxing any other type throws
                // InvalidCastException.
                var value = (TimeSpan) Value;
                return string.Format("{0} is '{1}'{2}.", 
                    PropertyDescription, 
                    ValueFormat(value),
                    ValueType);
            }
        }

        protected virtual string ValueType
        {
            get { return string.Empty; }
        }

        protected virtual string ValueFormat(TimeSpan value)
        {
            // There is no zero padding: 1 hour 5 minutes gives "1:5", and days and seconds do not
            // appear.
            return value.Hours + ":" + value.Minutes;
        }
    }

    public abstract class RadControlTimeSpanMillisQuickTask : RadControlTimeSpanQuickTask
    {
        protected override string ValueType
        {
            get { return " millis"; }
        }

        protected override string ValueFormat(TimeSpan value)
        {
            // This is the component only: 1.25 seconds gives "250", so the text reads like "delay
            // is '250' millis.".
            return value.Milliseconds.ToString();
        }
    }
}
