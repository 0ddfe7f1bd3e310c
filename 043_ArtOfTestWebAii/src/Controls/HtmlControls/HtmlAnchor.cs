namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// Typed wrapper for an &lt;a&gt; element. The properties read raw attributes through
    /// GetAttributeAsString.
    /// </summary>
    public class HtmlAnchor : HtmlContainerControl
    {
        /// <summary>
        /// Create an instance of HtmlAnchor using an actual element instance.
        /// </summary>
        public HtmlAnchor(Element element) : base(element)
        {
        }

        /// <summary>
        /// Default contructor for this class.
        /// </summary>
        public HtmlAnchor()
        {
        }

        /// <summary>
        /// Override the the method as it is called when the element gets
        /// assigned to our class.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // Must call the base class AssignElement
            // method to Perform the common logic.
            base.AssignElement(e);

            // Validate that the element we are assigning
            // is <a> tag, otherwise throw an exception.
            ValidateTag("a");
        }

        // <properties>

        /// <summary>
        /// Returns the value of the href attribute.
        /// In IE the actual browser behavior where the href attribute 
        /// represents an actual absolute URL, like "http://myserver.example/mysite.htm"
        /// The same behavior applies to Chrome, Firefox, and Safari
        /// </summary>
        public string HRef
        {
            get
            {
                // The value comes from the browser, so its form (absolute or relative) follows
                // what the browser reports.
                return GetAttributeAsString("href");
            }
        }

        /// <summary>
        /// Returns the value of the name attribute.
        /// </summary>
        public string Name
        {
            get
            {
                return GetAttributeAsString("name");
            }
        }

        /// <summary>
        /// Returns the value of the target attribute.
        /// </summary>
        public string Target
        {
            get
            {
                return GetAttributeAsString("target");
            }
        }

        /// <summary>
        /// Returns the value of the title attribute.
        /// </summary>
        public string Title
        {
            get
            {
                return GetAttributeAsString("title");
            }
        }
        // </properties>
    }
}
