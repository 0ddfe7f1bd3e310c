using System;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary> A class representing a &lt;details&gt; control.</summary>
    public class HtmlDetails : HtmlContainerControl
    {
        /// <summary>
        /// Constructor which creates a &lt;details&gt; control object underlined by <see cref="Element"/>.
        /// </summary>
        /// <param name="e">An <see cref="Element"/>.</param>
        public HtmlDetails(Element e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructor which creates a &lt;details&gt; control object.
        /// 
        /// To map this control to an existing html element, use the <see cref="AssignElement"/> method.
        /// </summary>
        public HtmlDetails()
        {
        }

        /// <summary>
        /// Maps this instance to <paramref name="e"/> Element object.
        /// Once assigned, any action performed on this control such as 
        /// 'Click' will be performed on the assigned <paramref name="e"/>.
        /// </summary>
        /// <param name="e">An Element object that must be an &lt;details&gt; element.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Runs after the base assignment so that the tag check sees the new element.
            ValidateTag("details");
        }

        /// <summary>
        /// Represents the &lt;details&gt; control 'open' attribute.
        /// </summary>
        public bool Open
        {
            get => this.GetValue<bool>("open");
            // Lowercased to match script booleans. For example, false is sent as open=false.
            set => this.GetValue<string>($"open={value.ToString().ToLower()}");
        }
    }
}
