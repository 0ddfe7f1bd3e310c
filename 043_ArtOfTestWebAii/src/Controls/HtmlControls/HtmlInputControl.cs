using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using System.Diagnostics;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'input'</c> HTML control 
    /// </summary>
    public class HtmlInputControl : HtmlControl
    {
        public HtmlInputControl(Element element) : base(element) { }

        public HtmlInputControl() { }

        /// <summary>
        /// Assigns the element to this control object.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // The base assignment must run first so the element is in place before the tag is
            // checked.
            base.AssignElement(e);

            // This must always be an Input Element control
            ValidateTag("input");            
        }

        /// <summary>
        /// Gets the input type for this html 'input' element.
        /// </summary>
        /// <seealso cref="ArtOfTest.WebAii.ObjectModel.InputElementType"/>
        public InputElementType Type
        {
            get {return this._element.InputElementType;}            
		}

        /// <summary>
		/// Gets the name of this html 'input' element.
        /// </summary>
        public string Name
        {
            get { return GetAttributeAsString("name"); }
        }    

        /// <summary>
        /// Gets or sets the value of this html 'input' element.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Value
        {
            // Reads the live "value" property through the element, which may differ from the
            // attribute in the markup once the user has typed.
            get { return _element.GetValue<string>("value"); }
            set { _element.SetValue("value", value); }
        }

        /// <summary>
        /// Gets the placeholder attribute value of the element.
        /// </summary>
        public string Placeholder
        {
            get { return this.GetValue<string>("placeholder"); }
        }

        /// <summary>
        /// Gets the autofocus attribute value of the element
        /// </summary>
        public bool Autofocus
        {
            get { return this.GetValue<bool>("autofocus"); }
        }

        /// <summary>
        /// Gets the required attribute value of the element
        /// </summary>
        public bool Required
        {
            get { return this.GetValue<bool>("required"); }
        }

        /// <summary>
        /// Internally validates the input type.
        /// </summary>
        /// <param name="inputElementType"></param>
        protected void ValidateType(InputElementType inputElementType)
        {
            // Compares against the element's reported input type, so a subclass accepts only
            // elements of its own type.
            if (!this._element.InputElementType.Equals(inputElementType))
            {
                if (_throwOnInvalidAssignment)
                    throw new ArgumentException(string.Format("Invalid input type '{0}' for this control. Control was expecting '{1}'", _element.InputElementType, inputElementType));

                // With throwing turned off a mismatch only clears the success flag, so callers
                // have to check it instead of catching an exception.
                _assignmentSucceeded = false;
            }
        }
        /// <summary>
        /// Returns the derived HTML input <see cref="Type"/> from the specified <see cref="InputElementType"/>.
        /// </summary>
        /// <param name="type"></param>
        public static Type GetControlType(InputElementType type)
        {
            // Maps a parsed input type to its wrapper class; any type without a case here falls
            // back to the plain input wrapper.
            switch (type)
            {
                case InputElementType.Button: return typeof(HtmlInputButton);

                case InputElementType.CheckBox: return typeof(HtmlInputCheckBox);

                case InputElementType.Email: return typeof(HtmlInputEmail);

                case InputElementType.File: return typeof(HtmlInputFile);

                case InputElementType.Hidden: return typeof(HtmlInputHidden);

                case InputElementType.Image: return typeof(HtmlInputImage);

                case InputElementType.Number: return typeof(HtmlInputNumber);

                case InputElementType.Password: return typeof(HtmlInputPassword);

                case InputElementType.Radio: return typeof(HtmlInputRadioButton);

                case InputElementType.Range: return typeof(HtmlInputRange);

                case InputElementType.Reset: return typeof(HtmlInputReset);

                case InputElementType.Search: return typeof(HtmlInputSearch);

                case InputElementType.Submit: return typeof(HtmlInputSubmit);

                case InputElementType.Text: return typeof(HtmlInputText);                

                case InputElementType.Url: return typeof(HtmlInputUrl);

                case InputElementType.Tel: return typeof(HtmlInputTel);

                default:
                    // Unlisted input types still get a usable wrapper with the shared name, value
                    // and attribute readers.
                    return typeof(HtmlInputControl);
            }
        }
    }	
}
