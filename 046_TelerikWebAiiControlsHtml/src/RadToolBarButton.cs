using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Class wrapper for the ASP.NET AJAX RadToolBarButton element.
    /// </summary>
    public class RadToolBarButton : RadToolBarItem
    {
        #region Constructors
        // Constructors
        /// <summary>
        /// Creates an instance of a RadToolBarButton
        /// </summary>
        /// <param name="element">The html element</param>
        public RadToolBarButton(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Creates an instance of a RadToolBarButton
        /// </summary>
        public RadToolBarButton()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the value indicating whether the RadToolBarButton is checked.
        /// This value only makes sense if the CheckOnClick property is true.
        /// </summary>
        public bool Checked
        {
            get
            {
                // The client is asked for the checked state only when CheckOnClick is true;
                // otherwise false is returned without that query.
                if (!this.CheckOnClick)
                {
                    return false;
                }

                return this.CallMethod<bool>("get_checked()");
            }
        }

        /// <summary>
        /// Gets the value indicating whether the RadToolBarButton can switch to a checked state.
        /// </summary>
        public bool CheckOnClick
        {
            get
            {
                return this.CallMethod<bool>("get_checkOnClick()");
            }
        }

        /// <summary>
        /// Gets or sets the name of a group of RadToolBarButton controls,
        /// so that only one of them could be in a checked state simultaneously
        /// (works in conjunction with CheckOnClick = true).
        /// </summary>
        public string Group
        {
            get
            {
                return this.CallMethod<string>("get_group()");
            }

            set            
            {
                // The group name is placed inside single quotes, so a name containing a quote
                // breaks the script.
                this.CallMethod<string>(string.Format("set_group('{0}')", value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether a RadToolBarButton can be
        /// unchecked in a group if it is the only one checked (works only if Group is set).
        /// </summary>
        public bool AllowSelfUNCheck
        {
            get
            {
                return this.CallMethod<bool>("get_allowSelfUnCheck()");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Must be overridden in derived classes and sets the underlying element object.
        /// </summary>
        /// <param name="e">The html element.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            this.ValidateControl();
        }

        /// <summary>
        /// Forces the CheckOnClick toolbar button to change the state to checked if it is not checked.
        /// </summary>
        public void Check()
        {
            // Check() does not test CheckOnClick first; the client method decides what happens on
            // a button that cannot be checked.
            this.CallMethod("check()");
        }

        /// <summary>
        /// Forces the CheckOnClick toolbar button to change the state to unchecked if it is not unchecked.
        /// </summary>
        public void UNCheck()
        {
            this.CallMethod("unCheck()");
        }
        #endregion
    }
}
