namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    using System.Diagnostics;

    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.Common;

    /// <summary>
    /// Typed wrapper for a &lt;button&gt; element. AssignElement rejects any other tag.
    /// </summary>
    public class HtmlButton : HtmlContainerControl
    {
        /// <summary>
        /// Create an instance of HtmlButton using an actual element instance.
        /// </summary>
        /// <param name="element">An instance of an actual Element.</param>
        public HtmlButton(Element element) : base(element)
        {
        }

        /// <summary>
        /// Default contructor for this class.
        /// </summary>
        public HtmlButton()
        {
        }

        // <properties>

        /// <summary>
        /// The name attribute. Might be null or String.Empty if not set.
        /// </summary>
        public string Name
        {
            get
            {
                return GetAttributeAsString("name");
            }
        }
        
        /// <summary>
        /// Gets a boolean indicating if this button is disabled or not.
        /// </summary>
        public bool Disabled
        {
            get
            {
                // Only the exact string "-1" counts as disabled. Any other value, including
                // "disabled" or "true", gives false.
                if (GetAttributeAsString("disabled") == "-1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The current set value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Value
        {
            // Hidden from the debugger, so inspecting the object does not trigger a read from the
            // page.
            get
            {
                return GetValue<string>("value");
            }
            set
            {
                SetValue<string>("value", value);
            }
        }

        /// <summary>
        /// The tab index, returns -1 if not set.
        /// </summary>
        public int TabIndex
        {
            get
            {
                // An empty attribute gives -1. A non-numeric value makes Convert.ToInt32 throw
                // FormatException.
                if(GetAttributeAsString("tabindex") != string.Empty)
                {
                    return System.Convert.ToInt32(GetAttributeAsString("tabindex"));
                }
                else
                {
                    return -1;
                }
            }
        }
        // </properties>

        /// <summary>
        /// Override the the method as it is called when the element gets
        /// assigned to our class.
        /// </summary>
        /// <param name="e">The element being assigned.</param>
        public override void AssignElement(Element e)
        {
            // Must call the base class AssignElement
            // method to Perform the common logic.
            base.AssignElement(e);

            // Validate that the element we are assigning
            // is of the correct control type otherwise throw.
            ValidateTag("button");
        }
    }
}
