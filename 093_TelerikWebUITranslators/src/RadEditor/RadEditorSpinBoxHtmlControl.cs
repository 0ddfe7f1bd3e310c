using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Custom HtmlControl for RadEditorSpinBox.
    /// </summary>
    public class RadEditorSpinBoxHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Set by both constructors, so Locator is never read before it is assigned.
        /// </summary>
        private FindParam locator;
        
        /// <summary>
        /// Create a new RadEditorSpinBoxHtmlControl that will be initialized with the associated
        /// elements when this element is found.
        /// </summary>
        public RadEditorSpinBoxHtmlControl()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Create a new RadEditorSpinBoxHtmlControl from the associated Element passed.
        /// </summary>
        public RadEditorSpinBoxHtmlControl(Element element) : base(element)
        {
            InitializeLocator();
        }

        /// <summary>
        /// The FindParam for the RadEditorSpinBox.
        /// </summary>
        public override FindParam Locator
        {
            get { return locator; }
        }

        /// <summary>
        /// Gets or sets the display value of the RadEditorSpinBox control.
        /// </summary>
        public string SpinBoxValue
        {
            get
            {
                // The input is searched inside this spin box on every access, so the value always
                // reflects the current page.
                HtmlInputText inputText = Find.ByAttributes<HtmlInputText>("class=radfd_skipme");
                return inputText.Value;
            }
            set
            {
                // Setting the value writes straight to the inner input text box.
                HtmlInputText inputText = Find.ByAttributes<HtmlInputText>("class=radfd_skipme");
                inputText.Value = value;
            }
        }

        /// <summary>
        /// Assigns an Element object that represents this object and
        /// validates that the element specified is the expected
        /// type for this Control object. If validation fails an exception
        /// is thrown. If no exception is thrown, the element has been validated
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Validation runs after the element is assigned, so an element that does not match the
            // locator throws here.
            base.ValidateControl();
        }

        void InitializeLocator()
        {
            // A table is matched only when its class is exactly "rade_SpinBox", because "=" is an
            // exact match.
            locator = new FindParam("class=rade_SpinBox");
            locator.TagName = "table";
        }
    }
}
