using System.Globalization;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary> A class representing a &lt;progress&gt; control.</summary>
    public class HtmlProgress : HtmlContainerControl
    {
        /// <summary>
        /// Constructor which creates a &lt;progress&gt; control object underlined by <see cref="Element"/>.
        /// </summary>
        /// <param name="e">An <see cref="Element"/>.</param>
        public HtmlProgress(Element e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructor which creates a &lt;progress&gt; control object.
        /// 
        /// To map this control to an existing html element, use the <see cref="AssignElement"/> method.
        /// </summary>
        public HtmlProgress()
        {
        }

        /// <summary>
        /// Maps this instance to <paramref name="e"/> Element object.
        /// Once assigned, any action performed on this control such as 
        /// 'Click' will be performed on the assigned <paramref name="e"/>.
        /// </summary>
        /// <param name="e">An Element object that must be an &lt;progress&gt; element.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Runs after the base assignment so that the tag check sees the new element.
            ValidateTag("progress");
        }

        /// <summary>
        /// Represents the &lt;progress&gt; control 'value' attribute.
        /// </summary>
        public double Value
        {
            get => this.GetValue<double>("value");
            // The number is written into the string with the invariant culture's format.
            set => this.GetValue<string>($"value={value.ToString(CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// Represents the &lt;progress&gt; control 'max' attribute.
        /// </summary>
        public double Max
        {
            get => this.GetValue<double>("max");
            set => this.GetValue<string>($"max={value.ToString(CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// Represents the &lt;progress&gt; control 'position' property.
        /// </summary>
        public double Position => this.GetValue<double>("position");
    }
}
