using System.Globalization;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary> A class representing a &lt;meter&gt; control.</summary>
    public class HtmlMeter : HtmlContainerControl
    {
        /// <summary>
        /// Constructor which creates a &lt;meter&gt; control object underlined by <see cref="Element"/>.
        /// </summary>
        /// <param name="e">An <see cref="Element"/>.</param>
        public HtmlMeter(Element e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructor which creates a &lt;meter&gt; control object.
        /// 
        /// To map this control to an existing html element, use the <see cref="AssignElement"/> method.
        /// </summary>
        public HtmlMeter()
        {
        }

        /// <summary>
        /// Maps this instance to <paramref name="e"/> Element object.
        /// Once assigned, any action performed on this control such as 
        /// 'Click' will be performed on the assigned <paramref name="e"/>.
        /// </summary>
        /// <param name="e">An Element object that must be an &lt;meter&gt; element.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Runs after the base assignment so that the tag check sees the new element.
            ValidateTag("meter");
        }

        /// <summary>
        /// Represents the &lt;meter&gt; control 'value' attribute.
        /// </summary>
        public double Value
        {
            get => this.GetValue<double>("value");
            // Under the HTML standard, the browser clamps value into the range from min to max.
            // For example, value 12 with max 10 reads back as 10.
            set => this.GetValue<string>($"value={value.ToString(CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// Represents the &lt;meter&gt; control 'min' attribute.
        /// </summary>
        public double Min
        {
            get => this.GetValue<double>("min");
            // Formatted with the invariant culture. Raising min above max makes the browser treat
            // max as min.
            set => this.GetValue<string>($"min={value.ToString(CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// Represents the &lt;meter&gt; control 'max' attribute.
        /// </summary>
        public double Max
        {
            get => this.GetValue<double>("max");
            set => this.GetValue<string>($"max={value.ToString(CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// Represents the &lt;meter&gt; control 'low' attribute.
        /// </summary>
        public double Low
        {
            // Under the HTML standard, low is clamped between min and high, for example a low of
            // -5 with min 0 reads back as 0.
            get => this.GetValue<double>("low");
            set => this.GetValue<string>($"low={value.ToString(CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// Represents the &lt;meter&gt; control 'high' attribute.
        /// </summary>
        public double High
        {
            // Under the HTML standard, high is clamped between low and max.
            get => this.GetValue<double>("high");
            set => this.GetValue<string>($"high={value.ToString(CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// Represents the &lt;meter&gt; control 'optimum' attribute.
        /// </summary>
        public double Optimum
        {
            // Under the HTML standard, optimum is clamped between min and max. Its position
            // relative to low and high decides which range counts as good.
            get => this.GetValue<double>("optimum");
            set => this.GetValue<string>($"optimum={value.ToString(CultureInfo.InvariantCulture)}");
        }
    }
}
