using System;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary> A class representing a &lt;time&gt; control.</summary>
    public class HtmlTime : HtmlContainerControl
    {
        /// <summary>
        /// Constructor which creates a &lt;time&gt; control object underlined by <see cref="Element"/>.
        /// </summary>
        /// <param name="e">An <see cref="Element"/>.</param>
        public HtmlTime(Element e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructor which creates a &lt;time&gt; control object.
        /// 
        /// To map this control to an existing html element, use the <see cref="AssignElement"/> method.
        /// </summary>
        public HtmlTime()
        {
        }

        /// <summary>
        /// Maps this instance to <paramref name="e"/> Element object.
        /// Once assigned, any action performed on this control such as 
        /// 'Click' will be performed on the assigned <paramref name="e"/>.
        /// </summary>
        /// <param name="e">An Element object that must be an &lt;time&gt; element.</param>
        public override void AssignElement(Element e)
        {
            // The element is assigned first because ValidateTag checks the element that has just
            // been assigned.
            base.AssignElement(e);
            ValidateTag("time");
        }

        /// <summary>
        /// Represents the &lt;time&gt; control 'dateTime' attribute.
        /// </summary>
        public string DateTime
        {
            get => this.GetValue<string>("dateTime");
            // The value is wrapped in single quotes. For example, "10:00" is sent as
            // dateTime='10:00'.
            set => this.GetValue<string>($"dateTime='{value}'");
        }

        /// <summary>
        /// Represents the &lt;time&gt; control 'pubDate' attribute.
        /// </summary>
        public bool PubDate
        {
            get => this.GetValue<bool>("pubDate");
            // Lowercased to match script booleans. For example, true is sent as pubDate=true.
            set => this.GetValue<string>($"pubDate={value.ToString().ToLower()}");
        }
    }
}
