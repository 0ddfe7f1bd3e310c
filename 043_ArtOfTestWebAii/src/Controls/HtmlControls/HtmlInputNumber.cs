using System;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
	/// <summary>
	/// An INPUT of type NUMBER
	/// </summary>
	public class HtmlInputNumber : HtmlInputText
	{
		#region Constructors
		public HtmlInputNumber( Element element) : base(element ) { }
		public HtmlInputNumber() :base() { }
		/// <summary>
		/// Makes type validation require "number".
		/// </summary>
		protected override InputElementType ValidationType { get { return InputElementType.Number; } }
        #endregion

        public double Min
        {
            get
            {
                // An absent or unparsable attribute gives NaN rather than 0, so callers can tell
                // "not set" from a real value.
                if (double.TryParse(GetValue<string>("min"), out var result))
                    return result;
                else
                    return double.NaN;
            }
            set
            {
                GetValue<string>(string.Format(CultureInfo.InvariantCulture, "min={0}", value));
            }
        }

        public double Max
        {
            get
            {
                if (double.TryParse(GetValue<string>("max"), out var result))
                    return result;
                else
                    return double.NaN;
            }
            set { GetValue<string>(string.Format(CultureInfo.InvariantCulture, "max={0}",value)); }
        }

        public double Step
        {
            get
            {
                if (double.TryParse(GetValue<string>("step"), out var result))
                    return result;
                else
                    return double.NaN;
            }
            set { GetValue<string>(string.Format(CultureInfo.InvariantCulture, "step={0}", value)); }
        }

        public double ValueAsNumber
        {
            get
            {
                return GetValue<double>("valueAsNumber");
            }
            set { GetValue<string>(string.Format(CultureInfo.InvariantCulture, "valueAsNumber={0}", value)); }
        }

        /// <summary>
        /// Checks the bound before stepping. A NaN Max makes the comparison false, so stepping goes
        /// ahead. The check adds n times Step (1 when Step is unset); with step 5, value 10, max 12
        /// and n = 1, the check sees 15 and throws.
        /// </summary>
        public void StepUp(int n = 1)
        {
            var delta = StepDelta(n);
            if (ValueAsNumber + delta > Max)
                throw new Exception($"{ValueAsNumber + delta} is out of the range of the input control! Max allowed value is {Max}");

            GetValue<string>(string.Format("stepUp({0})", n));
        }

        /// <summary>
        /// Mirror of StepUp, against Min; a NaN Min also lets the step through.
        /// </summary>
        public void StepDown(int n = 1)
        {
            var delta = StepDelta(n);
            if (ValueAsNumber - delta < Min)
                throw new Exception($"{ValueAsNumber - delta} is out of the range of the input control! Min allowed value is {Min}");

            GetValue<string>(string.Format("stepDown({0})", n));
        }

        /// <summary>
        /// How far n steps move the value: n times Step, or n when Step is unset. Step is read
        /// from the page once.
        /// </summary>
        private double StepDelta(int n)
        {
            double step = Step;
            return n * (double.IsNaN(step) ? 1 : step);
        }
    }
}
