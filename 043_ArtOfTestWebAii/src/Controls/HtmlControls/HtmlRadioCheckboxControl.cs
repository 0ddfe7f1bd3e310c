using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// A class representing a radio button or a checkbox control in an Html page/popup.
    /// 
    /// You can also use this wrapper to represent input 'radio' elements and items in <see cref="ComboBox"/>.
    /// </summary>
    /// <remarks>You can use this wrapper to represent input 'radio' elements and items in combobox.</remarks>
    public class HtmlRadioCheckboxControl : HtmlInputControl
    {
        #region Constructors

        /// <summary>
        /// Constructor which creates an html input radio/checkbox control object underlined by <see cref="Element"/>
        /// </summary>
        public HtmlRadioCheckboxControl(ObjectModel.Element element)
            : base(element)
        {

        }

        /// <summary>
        /// Constructor which creates an html input radio/checkbox control object.
        /// </summary>
        /// <remarks> To map this wrapper to an existing html element, use <see cref="HtmlControl.AssignElement"/> method.</remarks>
        public HtmlRadioCheckboxControl()
        {

        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Set checked to the specified value
        /// </summary>
        /// <param name="isChecked">The value to set</param>
        public void Check(bool isChecked)
        {
            // A click is sent only when the state differs, so calling with the current value
            // leaves the box unchanged instead of toggling it.
            if (Checked != isChecked)
            {
                InvokeEvent(ScriptEventType.OnClick);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Checked attribute
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool Checked
        {
            get
            {
                // The attribute is read as a string and compared to "true" without regard to case.
                return _element.GetValue<string>("checked").ToLower() == "true";
            }
            set
            {
                // Assigning goes through the browser's Check action rather than through
                // Check(bool) above.
                _browser.Actions.Check(_element, value);
            }

        }
        #endregion
    }    
}
