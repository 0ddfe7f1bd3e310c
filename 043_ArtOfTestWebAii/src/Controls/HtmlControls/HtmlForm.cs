using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Typed wrapper for a form element that exposes its attributes and finds its autofocus input.
    /// </summary>
    public class HtmlForm : HtmlContainerControl
    {
        /// <summary>
        /// Constructor used to create this control using an element.
        /// This constructor is used by the Find object, so users should 
        /// not use this constructor.
        /// </summary>
        /// <param name="element"></param>
        public HtmlForm(Element element)
            : base(element)
        {
        }

        public HtmlForm()
            : base()
        {
        }

        /// <summary>
        /// Initializes this object with an element. This method is used by Find object and
        /// you should never have to use it. This method will also perform validation of the
        /// element before assignment.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // Validate and assign to base.
            base.AssignElement(e);

            // Runs after the base assignment so validation sees the new element's tag.
            ValidateTag("form");
        }

        /// <summary>
        /// Gets how the form data should be encoded when submitting to the server (only for method="post")
        /// </summary>
        /// <returns></returns>
        public string EncType
        {
            get
            {
                return this.GetAttributeAsString("enctype");
            }
        }

        /// <summary>
        /// Gets the number of controls in a form
        /// </summary>
        /// <returns></returns>
        public int Length
        { 
            get
            {
                // An absent or empty length attribute yields -1 instead of letting the conversion
                // throw.
                if (this.GetAttributeAsString("length") == string.Empty)
                    return -1;

                // Any non-numeric text here still throws a FormatException, since only the empty
                // case is guarded.
                return Convert.ToInt32(this.GetAttributeAsString("length"));
            }
        }

        /// <summary>
        /// Gets where to display the response after submitting the form
        /// </summary>
        /// <returns></returns>
        public string Target
        {
            get
            {
                return this.GetAttributeAsString("target");
            }
        }

        /// <summary>
        /// Gets the name of the form
        /// </summary>
        public string Name
        {
            get
            {
                return this.GetAttributeAsString("name");
            }
        }

        /// <summary>
        /// Returns the first input control with the `autofocus` for the form
        /// </summary>
        public HtmlInputControl AutofocusInput 
        { 
            get 
            {
                // Searches only input tags under this form and returns null when none has
                // autofocus set.
                return this.Find.AllByTagName<HtmlInputControl>("input").FirstOrDefault(i => i.Autofocus);
            } 
        }

        /// <summary>
        /// Gets or sets the form validation
        /// </summary>
        public bool NoValidate
        {
            get
            {
                return GetValue<bool>("noValidate");
            }
            set
            {
                // Sets the value by handing an assignment string to GetValue, e.g. true gives
                // "noValidate=true"; the lowercase form is the one script accepts.
                GetValue<string>(string.Format("noValidate={0}", value.ToString().ToLower()));
            }
        }
    }
}
